/*
 * Migration shapes carrying a user-defined load's location; LoadLocation is nullable, so it may be
 * absent.
 */
namespace Siemens.Dalrilin.CPD.Product.Project.Migrator.Models;

public class UserDefinedLoadLocationMigrationModel
{
    public LoadLoacationMigrationModel UserDefinedLoad { get; set; }
}

public class LoadLoacationMigrationModel
{
    public Siemens.Dalrilin.CPD.Common.LoadLocation? LoadLocation { get; set; }
}
