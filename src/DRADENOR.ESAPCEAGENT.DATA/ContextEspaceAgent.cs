/*
 * Picks the SQL Server connection for an Entity Framework 6 context from a code and credentials in
 * Variables_Globales, then exposes five entity sets. The static constructor installs a migrations
 * initializer once, and each instance constructor rewrites the shared static Base_a_Utiliser, so
 * the next instance's base call receives the previous instance's choice.
 */
using DRADENOR.ESAPCEAGENT.DATA.Model;
using System.Data.Entity;

namespace DRADENOR.ESAPCEAGENT.DATA
{
    /// <summary>
    /// Entity Framework context for the portal. The base constructor receives the static connection
    /// string before the body runs, and the body then replaces it with one chosen from
    /// Variables_Globales.Developpement, or with the connection string named ContextEspaceAgent
    /// when the calling program's config has one.
    /// </summary>
    public class ContextEspaceAgent : DbContext
    {
        private class Myinitializer : DropCreateDatabaseIfModelChanges<ContextEspaceAgent>
        {
            protected override void Seed(ContextEspaceAgent context)
            {
            }
        }
        /// <summary>
        /// The initial value reaches only the first instance's base constructor, because every
        /// later constructor call has overwritten it, unless Developpement matches none of the
        /// handled codes.
        /// </summary>
        public static string Base_a_Utiliser = "Server=192.168.0.43\\SQLEXPRESS;Database=DRADENOR_EspaceAgent;User Id=<user>;Password = <password>;";
        /// <summary>
        /// Per-instance result of the selection below. The config entry, when present, overrides
        /// whichever branch was taken.
        /// </summary>
        public string str_Connection_String;
        public ContextEspaceAgent()
            : base(ContextEspaceAgent.Base_a_Utiliser)
        {
            // Codes 1, 2, 4 and 0 share this login, while code 3 rebuilds it with
            // PW_Serveur_SQL_Preprod instead.
            string str_login_mdp = "User Id=" + GLOBALS.DATA.Variables_Globales.Us_Serveur_SQL + ";Password=" + GLOBALS.DATA.Variables_Globales.PW_Serveur_SQL + ";";
            if (GLOBALS.DATA.Variables_Globales.Developpement == "1")
            {
                str_Connection_String = "Server=192.168.1.189\\SQLEXPRESS;" + "Database=DRADENOR_EspaceAgent;" + str_login_mdp;
                ContextEspaceAgent.Base_a_Utiliser = "Server=192.168.1.189\\SQLEXPRESS;" + "Database=DRADENOR_EspaceAgent;" + str_login_mdp;
            }
            else if (GLOBALS.DATA.Variables_Globales.Developpement == "2")
            {
                str_Connection_String = "Server=192.168.0.43\\SQLEXPRESS;" + "Database=DRADENOR_EspaceAgent;" + str_login_mdp;
                ContextEspaceAgent.Base_a_Utiliser = "Server=192.168.0.43\\SQLEXPRESS;" + "Database=DRADENOR_EspaceAgent;" + str_login_mdp;
            }
            else if (GLOBALS.DATA.Variables_Globales.Developpement == "4")
            {
                str_Connection_String = "Server=WORKSTATION01\\DEV;" + "Database=DRADENOR_EspaceAgent;" + str_login_mdp;
                ContextEspaceAgent.Base_a_Utiliser = "Server=WORKSTATION01\\DEV;" + "Database=DRADENOR_EspaceAgent;" + str_login_mdp;
            }
            else if (GLOBALS.DATA.Variables_Globales.Developpement == "3")
            {
                str_login_mdp = "User Id=" + GLOBALS.DATA.Variables_Globales.Us_Serveur_SQL + ";Password=" + GLOBALS.DATA.Variables_Globales.PW_Serveur_SQL_Preprod + ";";
                str_Connection_String = "Server=203.0.113.10\\SQLDEV;" + "Database=DRADENOR_EspaceAgent;" + str_login_mdp;
                ContextEspaceAgent.Base_a_Utiliser = "Server=203.0.113.10\\SQLDEV;" + "Database=DRADENOR_EspaceAgent;" + str_login_mdp;
            }
            else if (GLOBALS.DATA.Variables_Globales.Developpement == "0")
            {
                str_Connection_String = "Server=203.0.113.20\\SQLNFI;" + "Database=DRADENOR_EspaceAgent;" + str_login_mdp;
                ContextEspaceAgent.Base_a_Utiliser = "Server=203.0.113.20\\SQLNFI;" + "Database=DRADENOR_EspaceAgent;" + str_login_mdp;
            }

            // A connection string named ContextEspaceAgent in the host's app or web config wins
            // over every code branch, but it is not copied into Base_a_Utiliser.
            var configuree = System.Configuration.ConfigurationManager.ConnectionStrings["ContextEspaceAgent"];
            if (configuree != null) str_Connection_String = configuree.ConnectionString;
            this.Database.Connection.ConnectionString = str_Connection_String;
            // With lazy loading off, related data is loaded only when a query asks for it
            // explicitly, for example with Include.
            Configuration.LazyLoadingEnabled = false;
        }
        static ContextEspaceAgent()
        {
            // Runs once before the first instance is built, and the first use of a context then
            // applies any pending migrations from Migrations.Configuration to the target database.
            Database.SetInitializer<ContextEspaceAgent>(new MigrateDatabaseToLatestVersion<ContextEspaceAgent, DRADENOR.ESAPCEAGENT.DATA.Migrations.Configuration>());
        }
        public DbSet<Categorie> Categories { get; set; }
        public DbSet<Stockage> Stockages { get; set; }
        public DbSet<VersionEA> VersionEAs { get; set; }
        public DbSet<Service> Services { get; set; }
        public DbSet<AgentService> AgentServices { get; set; }
    }
}
