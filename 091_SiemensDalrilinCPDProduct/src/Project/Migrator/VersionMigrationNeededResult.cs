/*
 * One migrator's verdict: whether to run, whether confirmation is needed, and an optional message,
 * where null or empty counts as none.
 */
namespace Siemens.Dalrilin.CPD.Product.Project.Migrator;

public class VersionMigrationNeededResult
{
    public bool RequiresConfirmation { get; set; }
    
    public bool NeedsMigration { get; set; }
    
    public bool HasMigrationMessage => !string.IsNullOrEmpty(MigrationMessage);

    public string MigrationMessage { get; set; }
}
