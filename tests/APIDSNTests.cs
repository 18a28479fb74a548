using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// APIDSN run as its users run it, through Main and a parameter file, against the DSN web
    /// services stand-in started on a free loopback port for each test.
    /// </summary>
    public class APIDSNTests : IDisposable
    {
        private readonly string dossier = Directory.CreateTempSubdirectory("apidsn").FullName;
        private readonly string[] compte = { "siret=12345678900011", "nom=MARTIN", "prenom=Claire", "mdp=S&cret=<2024>" };
        private readonly NetEntreprises.Serveur serveur;

        public APIDSNTests()
        {
            File.WriteAllLines(Path.Combine(dossier, "compte.txt"), compte);
            // fiches.xml is a relative path, so it is read from the test's working directory, and
            // the siren and FPOC expectations below depend on what it contains.
            serveur = new NetEntreprises.Serveur(PortLibre(), Path.Combine(dossier, "compte.txt"), "fiches.xml");
        }

        /// <summary>A loopback port that nothing listens on.</summary>
        private static int PortLibre()
        {
            // Binding to port 0 makes the OS choose an unused port, which is then read back from
            // LocalEndpoint. Stopping the listener releases the port for the caller.
            var libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            var port = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            return port;
        }

        public void Dispose()
        {
            serveur.Dispose();
            // The recursive delete also removes the parameter file, the DSN file and the retours
            // folder that the runs wrote.
            Directory.Delete(dossier, true);
        }

        /// <summary>
        /// Runs Main on the account's parameters followed by these lines (a later line wins) and
        /// returns what it printed and the XML it saved, or null.
        /// </summary>
        private (string sortie, XElement xml) Lancer(params string[] lignes)
        {
            var parametres = Path.Combine(dossier, "parametres.txt");
            var cheminRetour = Path.Combine(dossier, "retours");
            // Passing service=94 in lignes leaves the file with service=25 followed by service=94,
            // and APIDSN then runs as service 94.
            File.WriteAllLines(parametres, compte.Concat(new[] { "service=25", "serveur=" + serveur.Adresse, "cheminretour=" + cheminRetour, "nomfichier=retour" }).Concat(lignes));
            var retour = cheminRetour + "\\retour.xml";
            // Deleting the previous retour.xml stops a file from an earlier run in the same test
            // from being taken as this run's output.
            File.Delete(retour);
            var console = Console.Out;
            var sortie = new StringWriter();
            // Redirecting the console lets the test search what Main printed. The finally block
            // restores the console even when Main throws.
            Console.SetOut(sortie);
            try
            {
                // The entry point takes a single string array, so the argument array wraps the
                // parameter path as Main's args.
                typeof(APIDSN.Declarant).Assembly.EntryPoint.Invoke(null, new object[] { new[] { parametres } });
            }
            finally
            {
                Console.SetOut(console);
            }
            return (sortie.ToString(), File.Exists(retour) ? XElement.Load(retour) : null);
        }

        private XElement Deposer(string service, params string[] lignesDsn)
        {
            var dsn = Path.Combine(dossier, "dsn.txt");
            File.WriteAllLines(dsn, lignesDsn);
            var xml = Lancer("fonction=Depot", "service=" + service, "chemindepot=" + dsn).xml;
            // No dsn.txt.gz may be left beside the source file after a deposit.
            Assert.False(File.Exists(dsn + ".gz"));
            return xml;
        }

        private static string[] Valeurs(XElement xml, string nom)
        {
            // Descendants matches at any depth, so values come back in document order whether they
            // sit in a single depot or in a list of retours.
            return xml.Descendants(nom).Select(e => e.Value).ToArray();
        }

        [Fact]
        public void AuthentifierSignsIn()
        {
            var (sortie, xml) = Lancer("fonction=Authentifier");
            Assert.Contains("Response Status Code is OK", sortie);
            Assert.DoesNotContain("Error", sortie);
            Assert.Null(xml);
        }

        [Fact]
        public void NetworkFailureIsReportedNotThrown()
        {
            // This overrides serveur= with a port nothing listens on, so the connection fails, and
            // Main has to print an error code instead of throwing out of Invoke.
            var (sortie, xml) = Lancer("fonction=ListeDepot", "debutplage=2000-01-01", "serveur=http://127.0.0.1:" + PortLibre());
            Assert.Contains("Error code: ", sortie);
            Assert.Null(xml);
        }

        [Fact]
        public void WrongPasswordIsUnauthorizedAndSavesNothing()
        {
            var (sortie, xml) = Lancer("fonction=ListeDepot", "debutplage=2000-01-01", "mdp=Secret");
            Assert.Contains("Error code: Unauthorized", sortie);
            Assert.Null(xml);
        }

        /// <summary>
        /// 25 signs in with SIRET, name and first name; 94 with the name as identifiant, and its
        /// deposit URI has no trailing slash.
        /// </summary>
        [Theory]
        [InlineData("25")]
        [InlineData("94")]
        public void DepotPostsTheGzippedFileAndSavesTheReply(string service)
        {
            Deposer(service, "S10.G00.00.001,'A'");
            var xml = Deposer(service, "S10.G00.00.001,'Logiciel'", "S10.G00.01.001,'123456789'", "S90.G00.90.001,'3'");
            Assert.Equal("depot", xml.Name.LocalName);
            Assert.Equal(new[] { "2" }, Valeurs(xml, "id"));
            Assert.Equal(new[] { "12345678900011" }, Valeurs(xml, "siret"));
            // lignes counts only non-blank lines, which gives 3 for these three lines.
            Assert.Equal(new[] { "3" }, Valeurs(xml, "lignes"));
            // 72 bytes: the three lines hold 25, 26 and 18 characters (69), plus 3 bytes of line
            // endings.
            Assert.Equal(new[] { "72" }, Valeurs(xml, "taille"));
        }

        [Fact]
        public void ListeDepotListsFromOneDateOrWithinARange()
        {
            Deposer("25", "S10.G00.00.001,'A'");
            Deposer("25", "S10.G00.00.001,'B'");
            var aujourdhui = DateTime.Today.ToString("yyyy-MM-dd");
            Assert.Equal(new[] { "1", "2" }, Valeurs(Lancer("fonction=ListeDepot", "debutplage=2000-01-01").xml, "id"));
            Assert.Equal(new[] { "1", "2" }, Valeurs(Lancer("fonction=ListeDepot", "debutplage=" + aujourdhui, "finplage=" + aujourdhui).xml, "id"));
            Assert.Empty(Valeurs(Lancer("fonction=ListeDepot", "debutplage=2000-01-01", "finplage=2000-12-31").xml, "id"));
        }

        [Fact]
        public void ListeDepotFluxListsOneFlowAndTelechargementSavesItsReturn()
        {
            Deposer("25", "S10.G00.00.001,'A'");
            Deposer("25", "S10.G00.00.001,'B'", "S90.G00.90.001,'2'");
            var liste = Lancer("fonction=ListeDepotFlux", "identifiant=2").xml;
            Assert.Equal(new[] { "2" }, Valeurs(liste, "id"));
            var retour = Lancer("fonction=Telechargement", "url=" + Valeurs(liste, "url").Single()).xml;
            Assert.Equal("retour", retour.Name.LocalName);
            // lignes is 2 because the second deposit had two non-blank lines.
            Assert.Equal(new[] { "2" }, Valeurs(retour, "lignes"));
        }

        [Fact]
        public void ListeDepotSirenListsTheFichesOfTheSiren()
        {
            var xml = Lancer("fonction=ListeDepotSiren", "siren=123456789").xml;
            Assert.Equal(new[] { "FPOC-0001", "FPOC-0002", "FPOC-0004", "FPOC-0005" }, Valeurs(xml, "Id"));
            // Index 1 is the UrlXml of FPOC-0002, whose declarant carries siret 12345678900029.
            var fiche = Lancer("fonction=Telechargement", "url=" + Valeurs(xml, "UrlXml")[1]).xml;
            Assert.Equal(new[] { "12345678900029" }, Valeurs(fiche, "siret"));
        }

        [Fact]
        public void ListeFPOCListsTheDeclarantsFichesFromADate()
        {
            // Only fiches with the account's own siret (12345678900011) that were published on or
            // after 2024-02-01 are kept.
            var xml = Lancer("fonction=ListeFPOC", "debutplage=2024-02-01").xml;
            Assert.Equal(new[] { "FPOC-0004", "FPOC-0005" }, Valeurs(xml, "Id"));
        }
    }
}
