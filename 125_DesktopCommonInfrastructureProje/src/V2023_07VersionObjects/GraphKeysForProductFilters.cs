/*
 * Holds a single key, PureTextFilterCriteriaCount, whose value matches its identifier.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_07VersionObjects
{
    public static class GraphKeysForProductFilters
    {
        public const string PureTextFilterCriteriaCount = "PureTextFilterCriteriaCount";
    }
}
