/*
 * Holds the ControlMethod key, whose stored text matches its identifier.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2021_02VersionObjects
{
    public static class ObsoleteMotorGraphPropertyNames
    {
        public const string ControlMethod = "ControlMethod";
    }
}
