/*
 * Entity with an integer key and a single Version string column.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DRADENOR.ESAPCEAGENT.DATA.Model
{
    public class VersionEA
    {
        [Key]
        public int Id { get; set; }
        public string Version { get; set; }
    }
}
