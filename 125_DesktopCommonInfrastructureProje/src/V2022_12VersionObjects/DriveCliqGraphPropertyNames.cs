/*
 * Names DriveCliq connection properties as string keys, each value equal to its identifier. All
 * but the last two carry a DQ prefix in both identifier and value, so a filter on that prefix
 * would miss ArticleAtConnectionType and IsGenerated.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2022_12VersionObjects
{
    public static class DriveCliqGraphPropertyNames
    {
        public const string DQEndpoint = "DQEndpoint";
        public const string DQLength = "DQLength";
        public const string DQDescription = "DQDescription";
        public const string DQCustom = "DQCustom";
        public const string DQComment = "DQComment";
        public const string DQPort = "DQPort";
        public const string DQConfigurationOption = "DQConfigurationOption";
        public const string DQCabinetWallCrossingConnector = "DQCabinetWallCrossingConnector";
        public const string DQFirstExtensionConnector = "DQFirstExtensionConnector";
        public const string DQSecondExtensionConnector = "DQSecondExtensionConnector";
        public const string DQBasicBundledCableOrderNumber = "DQBasicBundledCableOrderNumber";
        public const string DQBasicBundledCableLength = "DQBasicBundledCableLength";
        /// <summary>
        /// This is the same text as the ArticleAtConnectionType key in CableGraphNamesRedesign, so
        /// the two classes yield identical keys.
        /// </summary>
        public const string ArticleAtConnectionType = "ArticleAtConnectionType";
        public const string IsGenerated = "IsGenerated";
    }
}
