/*
 * Compared with the V2022_12 DriveCliq keys, this set lacks DQEndpoint, DQDescription, DQCustom
 * and DQPort. Every key it shares with that set keeps the same value, so either class can read
 * those entries.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_02VersionObjects
{
    public static class DriveCliqGraphPropertyNames
    {
        public const string DQLength = "DQLength";
        public const string DQComment = "DQComment";
        public const string DQConfigurationOption = "DQConfigurationOption";
        public const string DQCabinetWallCrossingConnector = "DQCabinetWallCrossingConnector";
        public const string DQFirstExtensionConnector = "DQFirstExtensionConnector";
        public const string DQSecondExtensionConnector = "DQSecondExtensionConnector";
        public const string DQBasicBundledCableOrderNumber = "DQBasicBundledCableOrderNumber";
        public const string DQBasicBundledCableLength = "DQBasicBundledCableLength";
        /// <summary>
        /// This is the one key here that is absent from the V2022_12 DriveCliq set.
        /// </summary>
        public const string DQBasicBundledCableProviderEndpointId = "DQBasicBundledCableProviderEndpointId";
        public const string ArticleAtConnectionType = "ArticleAtConnectionType";
        public const string IsGenerated = "IsGenerated";
    }
}
