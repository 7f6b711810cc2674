/*
 * Implicit values are None 0, LinearByJerk 1 and LinearByTime 2.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects
{
    public enum RoundingType
    {
        None, LinearByJerk, LinearByTime
    }
}
