/*
 * Adds a nullable string column EASTO_Reference to dbo.Stockages in Up; Down drops it again,
 * discarding any values stored there.
 */
namespace DRADENOR.ESAPCEAGENT.DATA.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AjoutReference : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Stockages", "EASTO_Reference", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Stockages", "EASTO_Reference");
        }
    }
}
