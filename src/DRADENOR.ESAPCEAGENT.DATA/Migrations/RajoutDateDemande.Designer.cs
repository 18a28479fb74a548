namespace DRADENOR.ESAPCEAGENT.DATA.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class RajoutDateDemande : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(RajoutDateDemande));
        
        string IMigrationMetadata.Id
        {
            get { return "202111221457598_RajoutDateDemande"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
