namespace DRADENOR.ESAPCEAGENT.DATA.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class DateAjouter : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DateAjouter));
        
        string IMigrationMetadata.Id
        {
            get { return "202009111339538_DateAjouter"; }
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
