/*
 * Checks ContextEspaceAgent against a real SQLite file. xUnit builds the fixture once for the
 * class, before any of its tests run, so that file is deleted first, and whichever test opens the
 * first context migrates a fresh database. Later tests reuse that database. The history test
 * checks only the list of applied migrations, so it passes in any test order.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using DRADENOR.ESAPCEAGENT.DATA;
using DRADENOR.ESAPCEAGENT.DATA.Model;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// ContextEspaceAgent on the SQLite file that tests/App.config names; the file is removed first,
    /// so the first context migrates a fresh database.
    /// </summary>
    public class EspaceAgentFixture
    {
        public EspaceAgentFixture()
        {
            // File.Delete does nothing when the file is missing, so a first run needs no existing
            // database.
            File.Delete("EspaceAgent.tests.db");
        }
    }

    public class EspaceAgentTests : IClassFixture<EspaceAgentFixture>
    {
        [Fact]
        public void FirstContextMigratesFreshDatabaseToLatest()
        {
            using (var context = new ContextEspaceAgent())
            {
                // MigrationId sorts by its timestamp prefix, so the list reads in the order EF
                // applies the migrations.
                var history = context.Database.SqlQuery<string>("SELECT MigrationId FROM __MigrationHistory ORDER BY MigrationId").ToList();
                Assert.Equal(new[]
                {
                    "202009101045449_initial", "202009111304179_AjoutIdUser", "202009111339538_DateAjouter",
                    "202009141307274_ModifNomChamps", "202009161501472_AjoutReference", "202009301253283_GereVersionning",
                    "202111101428032_GestionService", "202111151338014_DateService", "202111221411524_AjoutDesDemandeCompta",
                    "202111221457598_RajoutDateDemande", "202111230830236_RajoutDetails",
                    "202111240846258_RajoutChampsPrDemandeDansDetails", "202612131930000_AlignementModele",
                }, history);
                // With true, missing model metadata throws instead of giving a result. A false
                // result would mean the last migration's model snapshot differs from the current
                // classes.
                Assert.True(context.Database.CompatibleWithModel(true));
            }
        }

        [Fact]
        public void EverySetIsStoredAndReadBack()
        {
            var fichier = new byte[] { 0x25, 0x50, 0x44, 0x46, 0x00, 0xFF, 0x27 };
            int stockage;
            using (var context = new ContextEspaceAgent())
            {
                context.Categories.Add(new Categorie { EACAT_Libelle = "Paie", EACAT_Obsolete = true });
                // Add returns the tracked entity, so after SaveChanges its EASTO_Id holds the key
                // the database generated.
                var s = context.Stockages.Add(new Stockage { EASTO_Entite = 3, EASTO_Mail = "a@b.fr", EASTO_Fichier = fichier, EASTO_IdCategorie = 1, EASTO_Reference = "R'1" });
                context.VersionEAs.Add(new VersionEA { Version = "2.0" });
                context.Services.Add(new Service { EASER_Designation = "RH", EASER_CodeBudget = "B1", EASER_DateDebut = new DateTime(2024, 1, 2) });
                context.AgentServices.Add(new AgentService { EAASE_IdService = 7, EAASE_IdUSer = "u1", EAASE_DateDebut = new DateTime(2024, 3, 4), EASE_VuService = true });
                context.SaveChanges();
                // The key is read only after SaveChanges, once the database has assigned it.
                stockage = s.EASTO_Id;
            }
            // A second context starts with nothing tracked, so the assertions read what the
            // database returns and not the objects just added.
            using (var context = new ContextEspaceAgent())
            {
                var s = context.Stockages.Single(x => x.EASTO_Id == stockage);
                // The blob must come back byte for byte equal to the array that was written.
                Assert.Equal(fichier, s.EASTO_Fichier);
                Assert.Equal(("a@b.fr", 3, "R'1"), (s.EASTO_Mail, s.EASTO_Entite, s.EASTO_Reference));
                Assert.Contains(context.Categories.ToList(), c => c.EACAT_Libelle == "Paie" && c.EACAT_Obsolete);
                Assert.Contains(context.VersionEAs.ToList(), v => v.Version == "2.0");
                Assert.Contains(context.Services.ToList(), x => x.EASER_Designation == "RH" && x.EASER_CodeBudget == "B1" && x.EASER_DateDebut == new DateTime(2024, 1, 2));
                // EASE_DateFin was never set, so it reads back as null from the nullable column
                // that AlignementModele added.
                Assert.Contains(context.AgentServices.ToList(), a => a.EAASE_IdService == 7 && a.EAASE_IdUSer == "u1" && a.EASE_VuService && a.EASE_DateFin == null);
            }
        }

        [Fact]
        public void ConfiguredConnectionStringWinsOverTheFixedServer()
        {
            using (var context = new ContextEspaceAgent())
            {
                Assert.Equal(ConfigurationManager.ConnectionStrings["ContextEspaceAgent"].ConnectionString, context.Database.Connection.ConnectionString);
                // The fixed server string stays in Base_a_Utiliser, while the connection uses the
                // ContextEspaceAgent entry from App.config.
                Assert.StartsWith("Server=203.0.113.20\\SQLNFI;Database=DRADENOR_EspaceAgent;", ContextEspaceAgent.Base_a_Utiliser);
            }
        }
    }
}
