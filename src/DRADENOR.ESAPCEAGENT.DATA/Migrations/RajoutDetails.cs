/*
 * Moves the per-item fields of a request out of dbo.Demandes into a new dbo.DetailDemandes table.
 * Up creates that table and drops the six old columns. Down adds the columns back and drops the
 * table.
 */
namespace DRADENOR.ESAPCEAGENT.DATA.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class RajoutDetails : DbMigration
    {
        public override void Up()
        {
            // Each row gets an identity key, EADDM_Id, plus six columns that match the dropped
            // Demandes columns in type. No foreign key to Demandes is declared here.
            CreateTable(
                "dbo.DetailDemandes",
                c => new
                    {
                        EADDM_Id = c.Int(nullable: false, identity: true),
                        EADDM_Objet = c.String(),
                        EADDM_Prix = c.Double(nullable: false),
                        EADDM_Quantite = c.Int(nullable: false),
                        EADDM_TVA = c.Single(nullable: false),
                        EADDM_CoutTTC = c.Double(nullable: false),
                        EADDM_IdFournisseur = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.EADDM_Id);
            
            // Dropping these columns discards their data, because Up copies nothing into the new
            // table.
            DropColumn("dbo.Demandes", "EADEM_Objet");
            DropColumn("dbo.Demandes", "EADEM_Prix");
            DropColumn("dbo.Demandes", "EADEM_Quantite");
            DropColumn("dbo.Demandes", "EADEM_TVA");
            DropColumn("dbo.Demandes", "EADEM_CoutTTC");
            DropColumn("dbo.Demandes", "EADEM_IdFournisseur");
        }
        
        public override void Down()
        {
            // Down recreates the columns in the reverse order of Up, but it does not bring back
            // any of the values that Up dropped.
            AddColumn("dbo.Demandes", "EADEM_IdFournisseur", c => c.Int(nullable: false));
            AddColumn("dbo.Demandes", "EADEM_CoutTTC", c => c.Double(nullable: false));
            AddColumn("dbo.Demandes", "EADEM_TVA", c => c.Single(nullable: false));
            AddColumn("dbo.Demandes", "EADEM_Quantite", c => c.Int(nullable: false));
            AddColumn("dbo.Demandes", "EADEM_Prix", c => c.Double(nullable: false));
            AddColumn("dbo.Demandes", "EADEM_Objet", c => c.String());
            DropTable("dbo.DetailDemandes");
        }
    }
}
