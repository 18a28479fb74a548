/*
 * Creates the first schema: a Categories table and a Stockages table, each keyed by an identity
 * integer. Down drops both tables.
 */
namespace DRADENOR.ESAPCEAGENT.DATA.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class initial : DbMigration
    {
        public override void Up()
        {
            // EACAT_Actif is non-nullable, so every category row needs an explicit true or false
            // value.
            CreateTable(
                "dbo.Categories",
                c => new
                    {
                        EACAT_Id = c.Int(nullable: false, identity: true),
                        EACAT_Nom = c.String(),
                        EACAT_Actif = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.EACAT_Id);
            
            // Only the identity key and EASTO_EACAT_Id are non-nullable here. Every other column,
            // including both binary columns, accepts NULL.
            CreateTable(
                "dbo.Stockages",
                c => new
                    {
                        EASTO_Id = c.Int(nullable: false, identity: true),
                        EASTO_EACAT_Id = c.Int(nullable: false),
                        EASTO_Nom = c.String(),
                        EASTO_Donnee = c.Binary(),
                        EASTO_NomQR = c.String(),
                        EASTO_StckBlb = c.String(),
                        Fichier = c.Binary(),
                        Reference = c.String(),
                        Libelle = c.String(),
                    })
                .PrimaryKey(t => t.EASTO_Id);
            
        }
        
        public override void Down()
        {
            // Stockages is dropped before Categories, the reverse of the order they were created
            // in.
            DropTable("dbo.Stockages");
            DropTable("dbo.Categories");
        }
    }
}
