/*
 * Entity Framework 6 code-first migration in which Up creates the dbo.Demandes table and Down
 * drops it, so applying and then reverting it leaves the schema as it was before. Any later
 * migration that adds columns to dbo.Demandes depends on this one having run first.
 */
namespace DRADENOR.ESAPCEAGENT.DATA.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AjoutDesDemandeCompta : DbMigration
    {
        /// <summary>
        /// EADEM_Id is an identity key that the database fills in, the text columns are left
        /// nullable, and every numeric column is required.
        /// </summary>
        public override void Up()
        {
            // Amounts and prices are stored as double, Destination and TVA as single-precision
            // floats. The agent, service-department and supplier ids are plain ints with no foreign
            // key constraint.
            CreateTable(
                "dbo.Demandes",
                c => new
                    {
                        EADEM_Id = c.Int(nullable: false, identity: true),
                        EADEM_Numero = c.String(),
                        EADEM_Somme = c.Double(nullable: false),
                        EADEM_statut = c.Int(nullable: false),
                        EADEM_Destination = c.Single(nullable: false),
                        EADEM_Montant = c.Double(nullable: false),
                        EADEM_AgentId = c.Int(nullable: false),
                        EADEM_ReferenceDemandeId = c.String(),
                        EADEM_ServiceDepartementId = c.Int(nullable: false),
                        EADEM_Raison = c.String(),
                        EADEM_Objet = c.String(),
                        EADEM_Prix = c.Double(nullable: false),
                        EADEM_Quantite = c.Int(nullable: false),
                        EADEM_TVA = c.Single(nullable: false),
                        EADEM_CoutTTC = c.Double(nullable: false),
                        EADEM_IdFournisseur = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.EADEM_Id);
            
        }
        
        public override void Down()
        {
            // Dropping the table removes every stored demand row along with its schema.
            DropTable("dbo.Demandes");
        }
    }
}
