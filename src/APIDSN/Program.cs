/*
 * Command-line client that reads key=value settings from a file, picks four base URIs from a
 * service code and runs the single operation named by the "fonction" setting. Main fills its local
 * settings and the shared static URI fields, then dispatches. Every operation calls
 * Authentification, which posts an XML credential document and returns the response body, and
 * sends that string after "DSNLogin jeton=" in the Authorization header of its own request. Depot
 * gzips a local file, posts it and converts the JSON reply to XML. The listing and download
 * operations issue a GET and save the XML reply as <cheminretour>\<nomfichier>.xml. WebExceptions
 * are caught and their status is printed, while other exceptions propagate.
 */
using System;
using System.Net;
using System.Security;
using System.Text;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO.Compression;

namespace APIDSN
{
    /// <summary>
    /// Main and the operations share nothing but the static fields below, so each operation
    /// authenticates on its own and the URIs must be set before any operation runs.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Main assigns these four base URIs together from the service code, and the operations
        /// only read them. They keep their empty initial value when the code matches none of the
        /// four branches.
        /// </summary>
        public static string Uri_Auth = "";
        public static string Uri_Depot = "";
        public static string Uri_Consultation = "";
        public static string Uri_Telechargement = "";
        /// <summary>
        /// Set by either the "version" or the "versionLogiciel" key, with the later line in the
        /// file winning. Main passes it to every operation, where it fills the User-Agent header.
        /// </summary>
        public static string VersionLogiciel = "";
        /// <summary>
        /// The parameter file path must be in args[0]; with no argument, indexing args throws
        /// IndexOutOfRangeException before anything else runs.
        /// </summary>
        static void Main(string[] args)
        {
            // Every setting defaults to an empty string, and later tests compare against "" rather
            // than null to tell whether a value was given.
            string Siret = "", Nom = "", Prenom = "", Mdp = "";
            string Service = "", Fonction = "", CheminRetour = "", DebutPlage = "", FinPlage = "";
            string CheminDepot = "", NomFichier = "", url = "";
            string Siren = "", id = "", Serveur = "";

            // The parameter file path is the first command-line argument. Encoding.Default reads
            // it as UTF-8 on .NET, so the file must be saved in that encoding for accented names
            // to survive.
            string[] lignes = System.IO.File.ReadAllLines(args[0], System.Text.Encoding.Default);
            // Lines are handled in file order, so a key given twice keeps its last value. The URIs
            // are chosen only after the whole file is read, so key order otherwise does not
            // matter.
            foreach (var v in lignes)
            {
                // Each line is split on its first '=' only, so a value may itself contain '=': for
                // a=b=c, "b=c" is kept. Lines whose key matches no case are ignored, even if they
                // hold no '='.
                string[] split = v.Split(new[] { '=' }, 2);
                // Keys are matched exactly and case-sensitively, with no trimming, so "Siret=1" or
                // "siret =1" is ignored and values keep any trailing spaces. A line that is a
                // known key with no '=' gives a one-element array, so reading split[1] in its case
                // throws IndexOutOfRangeException.
                switch (split[0])
                {
                    case "siret":
                        Siret = split[1];
                        break;
                    case "nom":
                        Nom = split[1];
                        break;
                    case "prenom":
                        Prenom = split[1];
                        break;
                    case "mdp":
                        Mdp = split[1];
                        break;
                    case "version":
                        VersionLogiciel = split[1];
                        break;
                    case "service":
                        Service = split[1];
                        break;
                    case "fonction":
                        Fonction = split[1];
                        break;
                    case "versionLogiciel":
                        VersionLogiciel = split[1];
                        break;
                    // The key is accepted and discarded; tokens always come from a fresh
                    // Authentification call.
                    case "token":
                        break;
                    case "identifiant":
                        id = split[1];
                        break;
                    case "debutplage":
                        DebutPlage = split[1];
                        break;
                    case "finplage":
                        FinPlage = split[1];
                        break;
                    case "cheminretour":
                        CheminRetour = split[1];
                        break;
                    case "chemindepot":
                        CheminDepot = split[1];
                        break;
                    case "nomfichier":
                        NomFichier = split[1];
                        break;
                    case "url":
                        url = split[1];
                        break;
                    case "siren":
                        Siren = split[1];
                        break;
                    case "serveur":
                        Serveur = split[1];
                        break;
                }
            }
            //Redefinition de l URL
            if (Service == "25")
            {
                // Each recognised code sets all four URIs at once. With any other code they stay
                // empty, and both new Uri and WebRequest.Create throw UriFormatException on an
                // empty string, so the rewrite below or the first request fails.
                Uri_Auth = "https://services.net-entreprises.fr/authentifier/1.0/";
                Uri_Depot = "https://depot.dsnrg.net-entreprises.fr/deposer-dsn/2.0/";
                Uri_Consultation = "https://consultation.dsnrg.net-entreprises.fr/";
                Uri_Telechargement = "https://telechargement.dsnrg.net-entreprises.fr/";
            }
            else if (Service == "97")
            {
                Uri_Auth = "https://test-services.net-entreprises.fr/authentifier/1.0/";
                Uri_Depot = "https://depot-edit.dsnrg.net-entreprises.fr/deposer-dsn/2.0/";
                Uri_Consultation = "https://consultation-edit.dsnrg.net-entreprises.fr/";
                Uri_Telechargement = "https://telechargement-edit.dsnrg.net-entreprises.fr/";
            }
            else if (Service == "26")
            {
                Uri_Auth = "https://logindsn.dsnra.net-entreprises.fr/dsn/authentifier/1.0/";
                Uri_Depot = "https://depot.dsnra.net-entreprises.fr/deposer-dsn/2.0/";
                Uri_Consultation = "https://consultation.dsnra.net-entreprises.fr/";
                Uri_Telechargement = "https://fpoc.net-entreprises.fr/";
            }
            else if(Service == "94")
            {
                Uri_Auth = "https://logindsn-formation.dsnra.net-entreprises.fr/authentifier/1.0/";
                // Depot posts to Uri_Depot unchanged, so the lack of a trailing slash here does
                // not alter its request path.
                Uri_Depot = "https://depot-formation.dsnra.net-entreprises.fr/deposer-dsn/1.0";
                Uri_Consultation = "https://consultation-formation.dsnra.net-entreprises.fr/";
                Uri_Telechargement = "https://test-fpoc.net-entreprises.fr/";
            }
            // "serveur" (for example http://127.0.0.1:8080) sends every request elsewhere: each URI
            // keeps its path and takes the scheme, host and port of that value.
            if (Serveur != "")
            {
                // GetLeftPart(Authority) keeps the scheme, user info, host and port, so any path,
                // query or fragment given in serveur is dropped.
                string hote = new Uri(Serveur).GetLeftPart(UriPartial.Authority);
                // AbsolutePath keeps the trailing slash of each base path, which the operations
                // rely on when they append segments such as lister-retours-declarant/1.0/.
                Uri_Auth = hote + new Uri(Uri_Auth).AbsolutePath;
                Uri_Depot = hote + new Uri(Uri_Depot).AbsolutePath;
                Uri_Consultation = hote + new Uri(Uri_Consultation).AbsolutePath;
                Uri_Telechargement = hote + new Uri(Uri_Telechargement).AbsolutePath;
            }
            // Names are matched exactly, and any other value, including none, makes Main return
            // without a request. ListeDepotFlux runs ListeDepotIdentifiant, and Authentifier only
            // prints the status, discarding the returned token.
            switch (Fonction)
            {
                case "Authentifier":
                    Authentification(Siret, Nom, Prenom, Mdp, Service, VersionLogiciel);
                    break;
                case "Depot":
                    Depot(Siret, Nom, Prenom, Mdp, Service, VersionLogiciel, CheminRetour, CheminDepot, NomFichier);
                    break;
                case "ListeDepot":
                    ListeDepot(Siret, Nom, Prenom, Mdp, Service, VersionLogiciel, DebutPlage, FinPlage, CheminRetour, NomFichier);
                    break;
                case "ListeDepotSiren":
                    ListeDepotSiren(Siret, Nom, Prenom, Mdp, Service, VersionLogiciel, Siren, CheminRetour, NomFichier);
                    break;
                case "ListeDepotFlux":
                    ListeDepotIdentifiant(Siret, Nom, Prenom, Mdp, Service, VersionLogiciel, id, CheminRetour, NomFichier);
                    break;
                case "Telechargement":
                    Telechargement(Siret, Nom, Prenom, Mdp, Service, VersionLogiciel, url, CheminRetour, NomFichier);
                    break;
                case "ListeFPOC":
                    ConsultationFPOC(Siret, Nom, Prenom, Mdp, Service, VersionLogiciel, DebutPlage, CheminRetour, NomFichier);
                    break;
            }
        }
        /// <summary>
        /// GetRequestStream starts sending the request, so Method and all headers must already be
        /// set when this is called, as Authentification does.
        /// </summary>
        private static void InsertXmlIntoWebRequest(string xml, HttpWebRequest webRequest)
        {
            // The body is written in Encoding.Default, UTF-8 on .NET, XML's default and the encoding
            // the parameter file was read with, so the credentials go out as they were read.
            using (StreamWriter stmw = new StreamWriter(webRequest.GetRequestStream(), Encoding.Default))
            {
                stmw.Write(xml);
                stmw.Flush();
                stmw.Close();
            }
        }
        /// <summary>
        /// Returns the raw response body, which callers use as the token. On a WebException it
        /// returns the exception's message instead, and callers send that string the same way.
        /// Exceptions of other types reach the caller.
        /// </summary>
        public static string Authentification(string Siret, string Nom, string Prenom, string Mdp, string Service, string VersionLogiciel)
        {
            string Flux_Retour = "";
            // Uses Uri_Auth, so Main must have assigned it before any operation runs.
            HttpWebRequest newReq = (HttpWebRequest)WebRequest.Create(Uri_Auth);
            // Use the POST method
            newReq.Method = "POST";
            // Set Content-type header
            newReq.ContentType = "application/xml";
            // Every request uses the same "Client-DSN (<version>)" User-Agent built from the
            // version parameter.
            newReq.UserAgent = "Client-DSN (" + VersionLogiciel + ")";
            // For a service code other than the four handled below, str stays empty and an empty
            // body is posted.
            string str = "";
            if (Service == "25" || Service=="97") //Déclarant
            {
                // The values are escaped into the XML, so a parameter containing '<' or '&' is sent
                // as it is written.
                str = "<identifiants><siret>" + SecurityElement.Escape(Siret) + "</siret><nom>" + SecurityElement.Escape(Nom) + "</nom><prenom>" + SecurityElement.Escape(Prenom) + "</prenom><motdepasse>" + SecurityElement.Escape(Mdp) + "</motdepasse><service>" + Service + "</service></identifiants>";
            }
            // These two codes send only a login identifier, taken from the nom setting, and the
            // password. Siret, prenom and the service code are not sent.
            if(Service == "26" || Service=="94")
            {
                str = "<identifiants><identifiant>"+SecurityElement.Escape(Nom)+"</identifiant><motdepasse>"+SecurityElement.Escape(Mdp)+"</motdepasse></identifiants>";
            }
            InsertXmlIntoWebRequest(str, newReq);
            try
            {
                HttpWebResponse response = (HttpWebResponse)newReq.GetResponse();
                // Only a 200 prints a message. Other success codes are read and returned silently,
                // while error statuses make GetResponse throw the WebException handled below.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    Console.WriteLine(@"
Response Status Code is OK and StatusDescription is: {0}",
                    response.StatusDescription);
                }
                // The whole body becomes the token. StreamReader decodes it as UTF-8 unless a byte
                // order mark says otherwise.
                Flux_Retour = new StreamReader(response.GetResponseStream()).ReadToEnd();
                response.Close();
            }
            catch (WebException exc)
            {
                // exc.Response is null when no HTTP response arrived, for example on a connection
                // failure. The null-conditional calls then fall back to Stream.Null.
                using (WebResponse resp = exc.Response)
                {
                    Flux_Retour = exc.Message;
                    HttpWebResponse httpResp = (HttpWebResponse)resp;
                    // The cast to object lets ?? choose between a boxed nullable HttpStatusCode
                    // and a WebExceptionStatus. It prints NotFound for an HTTP 404, or
                    // ConnectFailure when nothing answered.
                    Console.WriteLine("Error code: {0}", (object)httpResp?.StatusCode ?? exc.Status);
                    // The error body is read and discarded, so only the status reaches the
                    // console. Disposing resp releases the connection.
                    using (Stream stream = resp?.GetResponseStream() ?? Stream.Null)
                    using (StreamReader sr = new StreamReader(stream))
                        sr.ReadToEnd();
                }
            }
            return Flux_Retour;
        }
        public static void Depot(string Siret, string Nom, string Prenom, string Mdp, string Service, string VersionLogiciel, string CheminRetour, string CheminDepot, string NomFichier)
        {
            string url = Uri_Depot;
            // The source is read once as text before authenticating, so a missing or unreadable
            // file throws before any network call.
            string Fichier_Cheminlocal = File.ReadAllText(CheminDepot);
            string Token = Authentification(Siret, Nom, Prenom, Mdp, Service, VersionLogiciel);

            // The compressed body is posted to the deposit URI as configured for the service.
            HttpWebRequest newReq = (HttpWebRequest)WebRequest.Create(url);
            // Use the POST method
            newReq.Method = "POST";
            //Add l entête d authentification
            newReq.Headers.Add("Content-Encoding", "gzip");
            newReq.Headers.Add("Accept-Encoding", "gzip,deflate");
            newReq.Headers.Add("Authorization", "DSNLogin jeton=" + Token);
            // With SendChunked the body goes out with chunked transfer encoding, so no
            // Content-Length is needed before writing. Content-Encoding tells the server the body
            // is gzip.
            newReq.SendChunked = true;
            newReq.UserAgent = "Client-DSN (" + VersionLogiciel + ")";
            // Replies compressed with gzip or deflate are decompressed before reading, matching
            // the Accept-Encoding header added above.
            newReq.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            //Read fichier binary pour posté sur le serveur

            FileInfo sourceFile = new FileInfo(CheminDepot);
            // The archive is written next to the source under its full path plus ".gz", so
            // depot.dsn becomes depot.dsn.gz. FileInfo.Create overwrites an existing file of that
            // name.
            FileInfo targetFile = new FileInfo(sourceFile.FullName + ".gz");

            // The three streams must be disposed before the archive is read back below. Closing
            // the GZipStream writes the gzip footer and flushes outStream, so an earlier read
            // would get an incomplete archive.
            using (FileStream inStream = sourceFile.OpenRead())
            using (FileStream outStream = targetFile.Create())
            using (GZipStream Compress = new GZipStream(outStream, CompressionMode.Compress))
            {
                // Only the copy is guarded. A copy failure prints its message and abandons the
                // deposit, after authentication but before any upload, leaving the partial .gz on
                // disk. Errors opening either file propagate.
                try
                {
                    inStream.CopyTo(Compress);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    return;
                }
            }
            
            // The whole archive is loaded into memory and written to the request stream in one
            // call.
            byte[] arrayByte = System.IO.File.ReadAllBytes(CheminDepot + ".gz");
            //Post le flux
            Stream stream = newReq.GetRequestStream();
            stream.Write(arrayByte, 0, arrayByte.Length);
            // Closing the request stream ends the chunked body, and GetResponse then waits for the
            // server's reply.
            stream.Close();

            try
            {
                HttpWebResponse response = (HttpWebResponse)newReq.GetResponse();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    Console.WriteLine(@"
Response Status Code is OK and StatusDescription is: {0}",
                    response.StatusDescription);
                }
                // This reply is treated as JSON, unlike the listing operations, which load their
                // replies as XML directly.
                string Flux_Retour = new StreamReader(response.GetResponseStream()).ReadToEnd();
                //Génère le chemin pour enregistrer le flux retour
                XmlDocument doc = JsonConvert.DeserializeXmlNode(Flux_Retour);
                // With cheminretour C:\retours and nomfichier depot1 the result is
                // C:\retours\depot1.xml. The separator is always a backslash, and the directory
                // must already exist.
                doc.Save(CheminRetour + "\\" + NomFichier + ".xml");
                response.Close();
                //Supprime le fichier compressé envoyé sur le serveur
                if (System.IO.File.Exists(CheminDepot + ".gz"))
                {
                    // The archive is removed only after the reply has been saved. On a
                    // WebException or a conversion failure it stays beside the source.
                    System.IO.File.Delete(CheminDepot + ".gz");
                }
            }
            catch (WebException exc)
            {
                using (WebResponse resp = exc.Response)
                {
                    Token = exc.Message;
                    HttpWebResponse httpResp = (HttpWebResponse)resp;
                    Console.WriteLine("Error code: {0}", (object)httpResp?.StatusCode ?? exc.Status);
                    using (Stream stm = resp?.GetResponseStream() ?? Stream.Null)
                    using (StreamReader sr = new StreamReader(stm))
                        sr.ReadToEnd();
                }
            }

        }
        /// <summary>
        /// Lists the declarant's returns from the consultation base for the range given by
        /// debutplage and finplage, and saves the reply.
        /// </summary>
        public static void ListeDepot(string Siret, string Nom, string Prenom, string Mdp, string Service, string VersionLogiciel, string DebutPlage, string FinPlage, string CheminRetour, string NomFichier)
        {
            string url = Uri_Consultation;
            string Token = Authentification(Siret, Nom, Prenom, Mdp, Service, VersionLogiciel);

            HttpWebRequest newReq;
            // Both bounds must be non-empty to be sent; otherwise only DebutPlage is appended and
            // a lone finplage is ignored. Debut D and fin F give lister-retours-declarant/1.0/D/F,
            // while an empty debut gives a path ending in 1.0/.
            if (DebutPlage != "" && FinPlage != "")
            {
                newReq = (HttpWebRequest)WebRequest.Create(url + "lister-retours-declarant/1.0/" + DebutPlage + "/" + FinPlage);
            }
            else
            {
                newReq = (HttpWebRequest)WebRequest.Create(url + "lister-retours-declarant/1.0/" + DebutPlage);
            }
            newReq.Method = "GET";
            newReq.UserAgent = "Client-DSN (" + VersionLogiciel + ")";
            newReq.Headers.Add("Authorization", "DSNLogin jeton=" + Token);
            // Setting AutomaticDecompression also makes the request advertise gzip in
            // Accept-Encoding. Only gzip is accepted here, while Depot accepts deflate as well.
            newReq.AutomaticDecompression = DecompressionMethods.GZip;
            try
            {
                HttpWebResponse response = (HttpWebResponse)newReq.GetResponse();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    Console.WriteLine(@"
Response Status Code is OK and StatusDescription is: {0}",
                    response.StatusDescription);
                }
                string Flux_Retour = new StreamReader(response.GetResponseStream()).ReadToEnd();
                response.Close();
                XmlDocument doc = new XmlDocument();
                // LoadXml throws XmlException on a reply that is not well-formed XML. That
                // exception is not caught, so it ends the program and no file is written.
                doc.LoadXml(Flux_Retour);
                doc.Save(CheminRetour + "\\" + NomFichier + ".xml");
            }
            catch (WebException exc)
            {
                using (WebResponse resp = exc.Response)
                {
                    Token = exc.Message;
                    HttpWebResponse httpResp = (HttpWebResponse)resp;
                    Console.WriteLine("Error code: {0}", (object)httpResp?.StatusCode ?? exc.Status);
                    using (Stream stream = resp?.GetResponseStream() ?? Stream.Null)
                    using (StreamReader sr = new StreamReader(stream))
                        sr.ReadToEnd();
                }
            }

        }
        /// <summary>
        /// Reached through fonction ListeDepotFlux; the identifiant setting follows
        /// lister-retours-flux/1.0/ on the consultation base, so identifiant X gives
        /// lister-retours-flux/1.0/X.
        /// </summary>
        public static void ListeDepotIdentifiant(string Siret, string Nom, string Prenom, string Mdp, string Service, string VersionLogiciel, string Identifiant, string CheminRetour, string NomFichier)
        {
            string url = Uri_Consultation;
            string Token = Authentification(Siret, Nom, Prenom, Mdp, Service, VersionLogiciel);

            HttpWebRequest newReq = (HttpWebRequest)WebRequest.Create(url + "lister-retours-flux/1.0/" + Identifiant);

            newReq.Method = "GET";
            newReq.UserAgent = "Client-DSN (" + VersionLogiciel + ")";
            newReq.Headers.Add("Authorization", "DSNLogin jeton=" + Token);
            newReq.AutomaticDecompression = DecompressionMethods.GZip;
            try
            {
                HttpWebResponse response = (HttpWebResponse)newReq.GetResponse();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    Console.WriteLine(@"
Response Status Code is OK and StatusDescription is: {0}",
                    response.StatusDescription);
                }
                string Flux_Retour = new StreamReader(response.GetResponseStream()).ReadToEnd();
                response.Close();
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(Flux_Retour);
                doc.Save(CheminRetour + "\\" + NomFichier + ".xml");

            }
            catch (WebException exc)
            {
                using (WebResponse resp = exc.Response)
                {
                    Token = exc.Message;
                    HttpWebResponse httpResp = (HttpWebResponse)resp;
                    Console.WriteLine("Error code: {0}", (object)httpResp?.StatusCode ?? exc.Status);
                    using (Stream stream = resp?.GetResponseStream() ?? Stream.Null)
                    using (StreamReader sr = new StreamReader(stream))
                        sr.ReadToEnd();
                }
            }

        }
        public static void ListeDepotSiren(string Siret, string Nom, string Prenom, string Mdp, string Service, string VersionLogiciel, string Siren, string CheminRetour, string NomFichier)
        {
            // Unlike the other listing calls, this one builds its path on the download base and
            // appends the siren setting after lister-fiches-siren/1.0/.
            string url = Uri_Telechargement;
            string Token = Authentification(Siret, Nom, Prenom, Mdp, Service, VersionLogiciel);
  
            HttpWebRequest newReq = (HttpWebRequest)WebRequest.Create(url + "lister-fiches-siren/1.0/" + Siren);
            newReq.Method = "GET";
            newReq.UserAgent = "Client-DSN (" + VersionLogiciel + ")";
            newReq.Headers.Add("Authorization", "DSNLogin jeton=" + Token);
            newReq.AutomaticDecompression = DecompressionMethods.GZip;
            try
            {
                HttpWebResponse response = (HttpWebResponse)newReq.GetResponse();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    Console.WriteLine(@"
Response Status Code is OK and StatusDescription is: {0}",
                    response.StatusDescription);
                }
                string Flux_Retour = new StreamReader(response.GetResponseStream()).ReadToEnd();
                response.Close();
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(Flux_Retour);
                doc.Save(CheminRetour + "\\" + NomFichier + ".xml");
            }
            catch (WebException exc)
            {
                using (WebResponse resp = exc.Response)
                {
                    Token = exc.Message;
                    HttpWebResponse httpResp = (HttpWebResponse)resp;
                    Console.WriteLine("Error code: {0}", (object)httpResp?.StatusCode ?? exc.Status);
                    using (Stream stream = resp?.GetResponseStream() ?? Stream.Null)
                    using (StreamReader sr = new StreamReader(stream))
                        sr.ReadToEnd();
                }
            }
        }
        /// <summary>
        /// Downloads one document and saves it through LoadXml, so the reply must be well-formed
        /// XML.
        /// </summary>
        public static void Telechargement(string Siret, string Nom, string Prenom, string Mdp, string Service, string VersionLogiciel, string url, string CheminRetour, string NomFichier)
        {
            string Flux_Retour;
            string Token = Authentification(Siret, Nom, Prenom, Mdp, Service, VersionLogiciel);

            // The url setting is used exactly as given. It is not built from the service URIs and
            // not rewritten by serveur, although authentication still goes through Uri_Auth.
            HttpWebRequest newReq = (HttpWebRequest)WebRequest.Create(url);
            newReq.Method = "GET";
            newReq.UserAgent = "Client-DSN (" + VersionLogiciel + ")";
            newReq.Headers.Add("Authorization", "DSNLogin jeton=" + Token);
            newReq.AutomaticDecompression = DecompressionMethods.GZip;
            try
            {
                HttpWebResponse response = (HttpWebResponse)newReq.GetResponse();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    Console.WriteLine(@"
Response Status Code is OK and StatusDescription is: {0}",
                    response.StatusDescription);
                }
                Flux_Retour = new StreamReader(response.GetResponseStream()).ReadToEnd();
                response.Close();
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(Flux_Retour);
                doc.Save(CheminRetour + "\\" + NomFichier + ".xml");



            }
            catch (WebException exc)
            {
                using (WebResponse resp = exc.Response)
                {
                    Token = exc.Message;
                    HttpWebResponse httpResp = (HttpWebResponse)resp;
                    Console.WriteLine("Error code: {0}", (object)httpResp?.StatusCode ?? exc.Status);
                    using (Stream stream = resp?.GetResponseStream() ?? Stream.Null)
                    using (StreamReader sr = new StreamReader(stream))
                        sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Lists records from the download base, starting from the debutplage setting passed in as
        /// DateDebut; finplage is not used here.
        /// </summary>
        public static void ConsultationFPOC(string Siret, string Nom, string Prenom, string Mdp, string Service, string VersionLogiciel, string DateDebut, string CheminRetour, string NomFichier)
        {
            string url = Uri_Telechargement;
            string Token = Authentification(Siret, Nom, Prenom, Mdp, Service, VersionLogiciel);
            // These ServicePointManager settings are process-wide and take effect after
            // Authentification has returned. They apply to this request but not the authentication
            // before it: TLS 1.2 only, Expect 100-continue on, and up to 9999 connections per
            // endpoint.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            ServicePointManager.DefaultConnectionLimit = 9999;
            HttpWebRequest newReq = (HttpWebRequest)WebRequest.Create(url + "lister-fiches-declarant/1.0/" + DateDebut);

            newReq.Method = "GET";
            newReq.UserAgent = "Client-DSN (" + VersionLogiciel + ")";
            newReq.Headers.Add("Authorization", "DSNLogin jeton=" + Token);
            newReq.AutomaticDecompression = DecompressionMethods.GZip;
            try
            {
                HttpWebResponse response = (HttpWebResponse)newReq.GetResponse();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    Console.WriteLine(@"
Response Status Code is OK and StatusDescription is: {0}",
                    response.StatusDescription);
                }
                string Flux_Retour = new StreamReader(response.GetResponseStream()).ReadToEnd();
                response.Close();
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(Flux_Retour);
                doc.Save(CheminRetour + "\\" + NomFichier + ".xml");

            }
            catch (WebException exc)
            {
                using (WebResponse resp = exc.Response)
                {
                    Token = exc.Message;
                    HttpWebResponse httpResp = (HttpWebResponse)resp;
                    Console.WriteLine("Error code: {0}", (object)httpResp?.StatusCode ?? exc.Status);
                    using (Stream stream = resp?.GetResponseStream() ?? Stream.Null)
                    using (StreamReader sr = new StreamReader(stream))
                        sr.ReadToEnd();
                }
            }

        }
    }
    /// <summary>
    /// Pairs one siret string with a single Fiche, whose reference stays null until assigned.
    /// </summary>
    public class Declarant
    {
        public string siret { get; set; }
        public Fiche fiche { get; set; }
    }
    /// <summary>
    /// Nine string properties with no logic, so every value is kept exactly as assigned, null
    /// included.
    /// </summary>
    public class Fiche
    {
        public string Id { get; set; }
        public string siren { get; set; }
        public string Nic { get; set; }
        public string publication { get; set; }
        public string production { get; set; }
        public string producteur { get; set; }
        public string porteur { get; set; }
        public string UrlXml { get; set; }
        public string UrlPdf { get; set; }
    }
}
