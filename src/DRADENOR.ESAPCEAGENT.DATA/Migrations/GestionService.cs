/*
 * Creates the dbo.AgentServices and dbo.Services tables, each keyed by an identity int, with no
 * foreign key between them, and Down drops both. The agent link in AgentServices is a plain int,
 * and EAASE_AgentServiceId is a text column.
 */
namespace DRADENOR.ESAPCEAGENT.DATA.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class GestionService : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.AgentServices",
                c => new
                    {
                        EAASE_Id = c.Int(nullable: false, identity: true),
                        EAASE_AgentId = c.Int(nullable: false),
                        EAASE_AgentServiceId = c.String(),
                        EAASE_CreationDate = c.DateTime(nullable: false),
                        EAASE_ModificationDate = c.DateTime(),
                    })
                .PrimaryKey(t => t.EAASE_Id);
            
            // EASER_CreationDate is stored here as text, unlike the DateTime creation date in
            // AgentServices.
            CreateTable(
                "dbo.Services",
                c => new
                    {
                        EASER_Id = c.Int(nullable: false, identity: true),
                        EASER_Titre = c.String(),
                        EASER_CreationDate = c.String(),
                        EASER_arborescence = c.String(),
                    })
                .PrimaryKey(t => t.EASER_Id);
            
        }
        
        public override void Down()
        {
            // Tables are dropped in the reverse of their creation order.
            DropTable("dbo.Services");
            DropTable("dbo.AgentServices");
        }
    }
}
