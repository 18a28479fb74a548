/*
 * Creates the dbo.VersionEAs table in Up and drops it, along with its rows, in Down.
 */
namespace DRADENOR.ESAPCEAGENT.DATA.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class GereVersionning : DbMigration
    {
        public override void Up()
        {
            // Id is an identity primary key filled by the database; Version is a nullable string
            // column.
            CreateTable(
                "dbo.VersionEAs",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Version = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.VersionEAs");
        }
    }
}
