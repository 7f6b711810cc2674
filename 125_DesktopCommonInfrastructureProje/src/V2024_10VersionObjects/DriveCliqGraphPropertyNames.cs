/*
 * Internal subset of four DriveCliq keys, each value identical to its counterpart in the V2022_12
 * and V2023_02 DriveCliq classes.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2024_10VersionObjects
{
    internal static class DriveCliqGraphPropertyNames
    {
        public const string ArticleAtConnectionType = "ArticleAtConnectionType";

        public const string DQLength = "DQLength";
        public const string DQFirstExtensionConnector = "DQFirstExtensionConnector";
        public const string DQSecondExtensionConnector = "DQSecondExtensionConnector";
    }
}
