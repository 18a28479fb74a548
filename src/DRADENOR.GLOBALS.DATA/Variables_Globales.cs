/*
 * Holds fixed read-only strings for two mode flags and SQL server login values, each property
 * returning a constant literal.
 */
namespace DRADENOR.GLOBALS.DATA
{
    public static class Variables_Globales
    {
        /// <summary>
        /// The two flags are strings, so callers compare text, not numbers.
        /// </summary>
        public static string Developpement { get { return "0"; }   }
        public static string Prod { get { return "1"; } }
        public static string PW_Serveur_SQL { get { return "<SQL_PASSWORD>"; } }
        public static string PW_Serveur_SQL_Preprod { get { return "<SQL_PASSWORD>"; } }
        public static string Us_Serveur_SQL { get { return "app_user"; } }
    }
}
