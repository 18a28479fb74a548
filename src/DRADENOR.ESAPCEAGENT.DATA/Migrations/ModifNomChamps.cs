/*
 * Moves dbo.Stockages from unprefixed columns to EASTO_-prefixed ones: Up adds the new columns and
 * drops the old, and Down does the reverse in mirrored order. No values are copied across, so each
 * direction leaves the newly added columns empty.
 */
namespace DRADENOR.ESAPCEAGENT.DATA.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ModifNomChamps : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Stockages", "EASTO_Fichier", c => c.Binary());
            // This is the only added column declared non-nullable; every other column added here
            // allows nulls.
            AddColumn("dbo.Stockages", "EASTO_IdCategorie", c => c.Int(nullable: false));
            AddColumn("dbo.Stockages", "EASTO_Libelle", c => c.String());
            AddColumn("dbo.Stockages", "EASTO_IdUser", c => c.String());
            AddColumn("dbo.Stockages", "EASTO_DateDepot", c => c.DateTime());
            AddColumn("dbo.Stockages", "EASTO_DateFirstTelechargement", c => c.DateTime());
            DropColumn("dbo.Stockages", "Fichier");
            // Reference has no EASTO_ counterpart in this Up; the AjoutReference migration adds
            // EASTO_Reference.
            DropColumn("dbo.Stockages", "Reference");
            DropColumn("dbo.Stockages", "Libelle");
            DropColumn("dbo.Stockages", "IdUser");
            DropColumn("dbo.Stockages", "DateDepot");
            DropColumn("dbo.Stockages", "DateFirstTelechargement");
        }
        
        public override void Down()
        {
            AddColumn("dbo.Stockages", "DateFirstTelechargement", c => c.DateTime());
            AddColumn("dbo.Stockages", "DateDepot", c => c.DateTime());
            AddColumn("dbo.Stockages", "IdUser", c => c.String());
            AddColumn("dbo.Stockages", "Libelle", c => c.String());
            // Re-adding Reference keeps Down symmetric with Up, which dropped it;
            // EASTO_IdCategorie is only dropped, since no old column maps to it.
            AddColumn("dbo.Stockages", "Reference", c => c.String());
            AddColumn("dbo.Stockages", "Fichier", c => c.Binary());
            DropColumn("dbo.Stockages", "EASTO_DateFirstTelechargement");
            DropColumn("dbo.Stockages", "EASTO_DateDepot");
            DropColumn("dbo.Stockages", "EASTO_IdUser");
            DropColumn("dbo.Stockages", "EASTO_Libelle");
            DropColumn("dbo.Stockages", "EASTO_IdCategorie");
            DropColumn("dbo.Stockages", "EASTO_Fichier");
        }
    }
}
