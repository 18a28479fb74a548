/*
 * Adds a required integer column EADDM_IdDemande to dbo.DetailDemandes in Up, and drops that
 * column again in Down.
 */
namespace DRADENOR.ESAPCEAGENT.DATA.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class RajoutChampsPrDemandeDansDetails : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DetailDemandes", "EADDM_IdDemande", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DetailDemandes", "EADDM_IdDemande");
        }
    }
}
