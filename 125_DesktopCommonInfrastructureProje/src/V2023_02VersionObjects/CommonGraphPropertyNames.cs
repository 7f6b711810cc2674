/*
 * Carries only the CreationTime key, with the same text as in the V2022_12
 * CommonGraphPropertyNames.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_02VersionObjects
{
    public static class CommonGraphPropertyNames
    {
        public const string CreationTime = "CreationTime";
    }
}
