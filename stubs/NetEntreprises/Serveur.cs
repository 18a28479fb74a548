// Stand-in for the DSN web services (authentication, deposit, consultation and download hosts),
// which can't be reached here. It plays them on 127.0.0.1 for one account, in memory: it signs in,
// keeps each deposited DSN as a flow, and lists and serves those flows and the fiches of its file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace NetEntreprises
{
    public class Serveur : IDisposable
    {
        private class Flux
        {
            public int Id;
            public DateTime Date;
            public string Siret;
            public int Taille, Lignes;
        }

        private readonly HttpListener ecoute = new HttpListener();
        private readonly Dictionary<string, string> compte = new Dictionary<string, string>();
        private readonly XElement fiches;
        private readonly List<Flux> flux = new List<Flux>();
        private readonly HashSet<string> jetons = new HashSet<string>();
        public readonly string Adresse;

        /// <summary>
        /// Reads the account (siret, nom, prenom, mdp from an APIDSN parameter file) and the fiches
        /// file, then listens on http://127.0.0.1:port/.
        /// </summary>
        public Serveur(int port, string fichierCompte, string fichierFiches)
        {
            foreach (var ligne in File.ReadAllLines(fichierCompte))
            {
                var paire = ligne.Split('=', 2);
                if (paire.Length == 2) compte[paire[0]] = paire[1];
            }
            fiches = XElement.Load(fichierFiches);
            Adresse = "http://127.0.0.1:" + port + "/";
            ecoute.Prefixes.Add(Adresse);
            ecoute.Start();
            Task.Run(Ecouter);
        }

        public void Dispose()
        {
            ecoute.Close();
        }

        private void Ecouter()
        {
            while (true)
            {
                HttpListenerContext contexte;
                try { contexte = ecoute.GetContext(); }
                catch (Exception) { return; }
                (int, string) reponse;
                try { reponse = Repondre(contexte.Request); }
                catch (Exception) { reponse = (400, ""); }
                var (statut, corps) = reponse;
                contexte.Response.StatusCode = statut;
                var octets = Encoding.UTF8.GetBytes(corps);
                contexte.Response.OutputStream.Write(octets, 0, octets.Length);
                contexte.Response.Close();
            }
        }

        private (int, string) Repondre(HttpListenerRequest requete)
        {
            var chemin = requete.Url.AbsolutePath;
            Match m;
            if (requete.HttpMethod == "POST" && chemin.EndsWith("/authentifier/1.0/"))
            {
                return Authentifier(XElement.Parse(new StreamReader(requete.InputStream).ReadToEnd()));
            }
            var autorisation = requete.Headers["Authorization"] ?? "";
            if (!autorisation.StartsWith("DSNLogin jeton=") || !jetons.Contains(autorisation.Substring(15)))
            {
                return (401, "");
            }
            if (requete.HttpMethod == "POST" && Regex.IsMatch(chemin, "^/deposer-dsn/[^/]+/?$"))
            {
                return (200, Deposer(requete.InputStream));
            }
            if ((m = Regex.Match(chemin, "/lister-retours-declarant/1.0/([^/]+)(?:/([^/]+))?$")).Success)
            {
                var debut = Date(m.Groups[1].Value);
                var fin = m.Groups[2].Success ? Date(m.Groups[2].Value) : DateTime.MaxValue;
                return (200, Retours(flux.Where(f => f.Date >= debut && f.Date <= fin)));
            }
            if ((m = Regex.Match(chemin, "/lister-retours-flux/1.0/([^/]+)$")).Success)
            {
                return (200, Retours(flux.Where(f => f.Id.ToString() == m.Groups[1].Value)));
            }
            if ((m = Regex.Match(chemin, "/lister-fiches-siren/1.0/([^/]+)$")).Success)
            {
                return (200, Fiches(d => ((string)d.Element("siret")).StartsWith(m.Groups[1].Value)));
            }
            if ((m = Regex.Match(chemin, "/lister-fiches-declarant/1.0/([^/]+)$")).Success)
            {
                var debut = Date(m.Groups[1].Value);
                return (200, Fiches(d => (string)d.Element("siret") == compte["siret"] && Date((string)d.Element("fiche").Element("publication")) >= debut));
            }
            if ((m = Regex.Match(chemin, "/telecharger/retour/(\\d+)$")).Success)
            {
                var retour = flux.FirstOrDefault(f => f.Id.ToString() == m.Groups[1].Value);
                if (retour != null) return (200, Retour(retour).ToString());
            }
            if ((m = Regex.Match(chemin, "/telecharger/fiche/([^/]+)$")).Success)
            {
                var declarant = Declarants().FirstOrDefault(d => (string)d.Element("fiche").Element("Id") == m.Groups[1].Value);
                if (declarant != null) return (200, declarant.ToString());
            }
            return (404, "");
        }

        /// <summary>
        /// Accepts either form of identifiants: siret, nom, prenom and motdepasse (the service code
        /// is not checked), or identifiant (the account's nom) and motdepasse.
        /// </summary>
        private (int, string) Authentifier(XElement identifiants)
        {
            string Valeur(string nom) => (string)identifiants.Element(nom);
            var bon = Valeur("motdepasse") == compte["mdp"] && (Valeur("identifiant") != null
                ? Valeur("identifiant") == compte["nom"]
                : Valeur("siret") == compte["siret"] && Valeur("nom") == compte["nom"] && Valeur("prenom") == compte["prenom"]);
            if (!bon) return (401, "");
            var jeton = Guid.NewGuid().ToString("N");
            jetons.Add(jeton);
            return (200, jeton);
        }

        /// <summary>
        /// Gunzips the body and keeps it as a new flow; the reply is JSON with one root object.
        /// </summary>
        private string Deposer(Stream corps)
        {
            var dsn = new StreamReader(new GZipStream(corps, CompressionMode.Decompress), Encoding.UTF8).ReadToEnd();
            var nouveau = new Flux
            {
                Id = flux.Count + 1,
                Date = DateTime.Today,
                Siret = compte["siret"],
                Taille = Encoding.UTF8.GetByteCount(dsn),
                Lignes = dsn.Split('\n').Count(l => l.Trim().Length > 0),
            };
            flux.Add(nouveau);
            return "{\"depot\":{\"id\":" + nouveau.Id + ",\"date\":\"" + nouveau.Date.ToString("yyyy-MM-dd") + "\",\"siret\":\""
                + nouveau.Siret + "\",\"taille\":" + nouveau.Taille + ",\"lignes\":" + nouveau.Lignes + "}}";
        }

        private XElement Retour(Flux f)
        {
            return new XElement("retour", new XElement("id", f.Id), new XElement("date", f.Date.ToString("yyyy-MM-dd")), new XElement("siret", f.Siret),
                new XElement("taille", f.Taille), new XElement("lignes", f.Lignes), new XElement("url", Adresse + "telecharger/retour/" + f.Id));
        }

        private string Retours(IEnumerable<Flux> liste)
        {
            return new XElement("retours", liste.Select(Retour)).ToString();
        }

        private IEnumerable<XElement> Declarants()
        {
            return fiches.Elements("Declarant").Select(d => new XElement(d)).Select(d =>
            {
                var fiche = d.Element("fiche");
                fiche.SetElementValue("UrlXml", Adresse + "telecharger/fiche/" + (string)fiche.Element("Id"));
                return d;
            });
        }

        private string Fiches(Func<XElement, bool> filtre)
        {
            return new XElement("fiches", Declarants().Where(filtre)).ToString();
        }

        private static DateTime Date(string texte)
        {
            return DateTime.ParseExact(texte, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }
}
