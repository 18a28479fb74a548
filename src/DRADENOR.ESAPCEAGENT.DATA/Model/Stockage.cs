/*
 * Entity for one stored file record, with its content kept as bytes in the row and nullable
 * EASTO_DateDepot and EASTO_DateFirstTelechargement.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DRADENOR.ESAPCEAGENT.DATA.Model
{
    public class Stockage
    {
        [Key]
        public int EASTO_Id { get; set; }
        public int EASTO_Entite { get; set; }
        public string EASTO_Mail { get; set; }
        public byte[] EASTO_Fichier { get; set; }
        /// <summary>
        /// Category id kept as a plain int, with no navigation property tying it to Categorie here.
        /// </summary>
        public int EASTO_IdCategorie { get; set; }
        public string EASTO_Reference { get; set; }
        public string EASTO_Libelle { get; set; }
        public string EASTO_IdUser { get; set; }
        public DateTime? EASTO_DateDepot { get; set; }
        public DateTime? EASTO_DateFirstTelechargement { get; set; }
    }
}
