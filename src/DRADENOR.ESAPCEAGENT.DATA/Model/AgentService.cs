/*
 * Entity row pairing a string EAASE_IdUSer with an int EAASE_IdService, which no navigation
 * property ties to Service; the start date is required and the end date nullable.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DRADENOR.ESAPCEAGENT.DATA.Model
{
    public class AgentService
    {
        [Key]
        public int EAASE_Id { get; set; }
        public int EAASE_IdService { get; set; }
        public string EAASE_IdUSer { get; set; }
        public DateTime EAASE_DateDebut { get; set; }
        public DateTime? EASE_DateFin { get; set; }
        public bool EASE_VuService { get; set; }
    }
}
