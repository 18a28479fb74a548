/*
 * Entity for a service with two code strings and a date range, where EASER_DateDebut is
 * non-nullable, so an unset value is DateTime.MinValue rather than null.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DRADENOR.ESAPCEAGENT.DATA.Model
{
    public class Service
    {
        [Key]
        public int EASER_Id { get; set; }
        public string EASER_Designation { get; set; }
        public string EASER_CodeCollectivite { get; set; }
        public string EASER_CodeBudget { get; set; }
        public DateTime EASER_DateDebut { get; set; }
        public DateTime? EASER_DateFin { get; set; }
    }
}
