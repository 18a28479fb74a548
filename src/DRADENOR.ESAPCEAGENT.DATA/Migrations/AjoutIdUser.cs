/*
 * Adds a nullable IdUser text column to the Stockages table on upgrade and drops it again on
 * downgrade.
 */
namespace DRADENOR.ESAPCEAGENT.DATA.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AjoutIdUser : DbMigration
    {
        public override void Up()
        {
            // With no nullable argument the column accepts NULL, so existing rows get NULL.
            AddColumn("dbo.Stockages", "IdUser", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Stockages", "IdUser");
        }
    }
}
