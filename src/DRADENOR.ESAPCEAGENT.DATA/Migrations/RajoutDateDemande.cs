/*
 * Adds a required request date and a nullable return date to dbo.Demandes, which
 * AjoutDesDemandeCompta creates under an Id that sorts earlier.
 */
namespace DRADENOR.ESAPCEAGENT.DATA.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class RajoutDateDemande : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Demandes", "EADEM_DateDemande", c => c.DateTime(nullable: false));
            AddColumn("dbo.Demandes", "EADEM_DateRetour", c => c.DateTime());
        }
        
        public override void Down()
        {
            // Drops run in the reverse order of Up.
            DropColumn("dbo.Demandes", "EADEM_DateRetour");
            DropColumn("dbo.Demandes", "EADEM_DateDemande");
        }
    }
}
