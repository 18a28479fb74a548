/*
 * Adds nullable DateDepot and DateFirstTelechargement columns to Stockages, and Down drops them in
 * reverse order.
 */
namespace DRADENOR.ESAPCEAGENT.DATA.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DateAjouter : DbMigration
    {
        public override void Up()
        {
            // Without nullable: false, existing rows simply hold NULL in both new columns.
            AddColumn("dbo.Stockages", "DateDepot", c => c.DateTime());
            AddColumn("dbo.Stockages", "DateFirstTelechargement", c => c.DateTime());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Stockages", "DateFirstTelechargement");
            DropColumn("dbo.Stockages", "DateDepot");
        }
    }
}
