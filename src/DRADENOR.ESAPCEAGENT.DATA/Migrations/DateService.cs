/*
 * Adds a required start date and an optional end date to dbo.Services, and Down removes both
 * columns.
 */
namespace DRADENOR.ESAPCEAGENT.DATA.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DateService : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Services", "EASER_DateDebut", c => c.DateTime(nullable: false));
            AddColumn("dbo.Services", "EASER_DateFin", c => c.DateTime());
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse of the order in which Up added them.
            DropColumn("dbo.Services", "EASER_DateFin");
            DropColumn("dbo.Services", "EASER_DateDebut");
        }
    }
}
