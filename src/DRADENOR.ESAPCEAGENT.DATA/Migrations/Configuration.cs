/*
 * Sets up ContextEspaceAgent migrations with automatic migrations off, so only explicit migration
 * classes change the schema.
 */
namespace DRADENOR.ESAPCEAGENT.DATA.Migrations
{
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<DRADENOR.ESAPCEAGENT.DATA.ContextEspaceAgent>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
        }
    }
}
