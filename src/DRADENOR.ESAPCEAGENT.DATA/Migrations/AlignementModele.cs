/*
 * Reshapes four existing tables of the EF6 schema. Up adds the new columns first and then drops
 * the old ones, and Down undoes it in mirror order. Its Id and its Target model snapshot come from
 * the generated metadata half of this partial class, and Configuration turns automatic migrations
 * off, so this explicit step is what moves the schema.
 */
namespace DRADENOR.ESAPCEAGENT.DATA.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlignementModele : DbMigration
    {
        /// <summary>
        /// Brings Categories, Stockages, Services and AgentServices to the model classes. No values
        /// are copied from the dropped columns to the added ones.
        /// </summary>
        public override void Up()
        {
            // Every add comes before any drop, so for a moment each table holds both its old and
            // its new columns.
            AddColumn("dbo.Categories", "EACAT_Libelle", c => c.String());
            // Existing rows need a default for this and the other non-nullable columns added here
            // (EASTO_Entite, EAASE_IdService, EAASE_DateDebut, EASE_VuService), and that default
            // has to come from the SQL generator.
            AddColumn("dbo.Categories", "EACAT_Obsolete", c => c.Boolean(nullable: false));
            AddColumn("dbo.Stockages", "EASTO_Entite", c => c.Int(nullable: false));
            AddColumn("dbo.Stockages", "EASTO_Mail", c => c.String());
            AddColumn("dbo.Services", "EASER_Designation", c => c.String());
            AddColumn("dbo.Services", "EASER_CodeCollectivite", c => c.String());
            AddColumn("dbo.Services", "EASER_CodeBudget", c => c.String());
            AddColumn("dbo.AgentServices", "EAASE_IdService", c => c.Int(nullable: false));
            AddColumn("dbo.AgentServices", "EAASE_IdUSer", c => c.String());
            AddColumn("dbo.AgentServices", "EAASE_DateDebut", c => c.DateTime(nullable: false));
            // EASE_DateFin is the only nullable date added, so a row saved without it reads back
            // as null.
            AddColumn("dbo.AgentServices", "EASE_DateFin", c => c.DateTime());
            AddColumn("dbo.AgentServices", "EASE_VuService", c => c.Boolean(nullable: false));
            // The drops run last, and the data they remove cannot be restored by Down.
            DropColumn("dbo.Categories", "EACAT_Nom");
            DropColumn("dbo.Categories", "EACAT_Actif");
            DropColumn("dbo.Stockages", "EASTO_EACAT_Id");
            DropColumn("dbo.Stockages", "EASTO_Nom");
            DropColumn("dbo.Stockages", "EASTO_Donnee");
            DropColumn("dbo.Stockages", "EASTO_NomQR");
            DropColumn("dbo.Stockages", "EASTO_StckBlb");
            DropColumn("dbo.Services", "EASER_Titre");
            DropColumn("dbo.Services", "EASER_CreationDate");
            DropColumn("dbo.Services", "EASER_arborescence");
            DropColumn("dbo.AgentServices", "EAASE_AgentId");
            DropColumn("dbo.AgentServices", "EAASE_AgentServiceId");
            DropColumn("dbo.AgentServices", "EAASE_CreationDate");
            DropColumn("dbo.AgentServices", "EAASE_ModificationDate");
        }
        
        /// <summary>
        /// Re-adds each dropped column with its former type, such as EASTO_Donnee as binary and
        /// EASER_CreationDate as string, then drops the columns that Up added.
        /// </summary>
        public override void Down()
        {
            // Existing rows get only defaults in the re-added non-nullable columns (EAASE_AgentId,
            // EASTO_EACAT_Id, EACAT_Actif), not the values that Up discarded.
            AddColumn("dbo.AgentServices", "EAASE_ModificationDate", c => c.DateTime());
            AddColumn("dbo.AgentServices", "EAASE_CreationDate", c => c.DateTime(nullable: false));
            AddColumn("dbo.AgentServices", "EAASE_AgentServiceId", c => c.String());
            AddColumn("dbo.AgentServices", "EAASE_AgentId", c => c.Int(nullable: false));
            AddColumn("dbo.Services", "EASER_arborescence", c => c.String());
            AddColumn("dbo.Services", "EASER_CreationDate", c => c.String());
            AddColumn("dbo.Services", "EASER_Titre", c => c.String());
            AddColumn("dbo.Stockages", "EASTO_StckBlb", c => c.String());
            AddColumn("dbo.Stockages", "EASTO_NomQR", c => c.String());
            AddColumn("dbo.Stockages", "EASTO_Donnee", c => c.Binary());
            AddColumn("dbo.Stockages", "EASTO_Nom", c => c.String());
            AddColumn("dbo.Stockages", "EASTO_EACAT_Id", c => c.Int(nullable: false));
            AddColumn("dbo.Categories", "EACAT_Actif", c => c.Boolean(nullable: false));
            AddColumn("dbo.Categories", "EACAT_Nom", c => c.String());
            // Dropping the added columns discards whatever was stored in them after Up ran.
            DropColumn("dbo.AgentServices", "EASE_VuService");
            DropColumn("dbo.AgentServices", "EASE_DateFin");
            DropColumn("dbo.AgentServices", "EAASE_DateDebut");
            DropColumn("dbo.AgentServices", "EAASE_IdUSer");
            DropColumn("dbo.AgentServices", "EAASE_IdService");
            DropColumn("dbo.Services", "EASER_CodeBudget");
            DropColumn("dbo.Services", "EASER_CodeCollectivite");
            DropColumn("dbo.Services", "EASER_Designation");
            DropColumn("dbo.Stockages", "EASTO_Mail");
            DropColumn("dbo.Stockages", "EASTO_Entite");
            DropColumn("dbo.Categories", "EACAT_Obsolete");
            DropColumn("dbo.Categories", "EACAT_Libelle");
        }
    }
}
