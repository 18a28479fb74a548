/*
 * Entity for a labelled category, whose EACAT_Obsolete is a non-nullable flag that defaults to
 * false.
 */
using System.ComponentModel.DataAnnotations;

namespace DRADENOR.ESAPCEAGENT.DATA.Model
{
    public class Categorie
    {
        [Key]
        public int EACAT_Id { get; set; }
        public string EACAT_Libelle { get; set; }
        public bool EACAT_Obsolete { get; set; }
    }
}
