namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// These are the article container types. They are used inside an enum to filter cable types.
    /// </summary>
    public enum ArticleAtConnectionType
    {
        /// <summary>
        /// BasicCable - Article Type
        /// </summary>
        BasicCable = 1,

        /// <summary>
        /// Cable extensions
        /// </summary>
        FirstExtensionCable = 2,

        /// <summary>
        /// NA
        /// </summary>
        SecondExtensionCable = 3,

        /// <summary>
        /// NA
        /// </summary>
        ThirdExtensionCable = 4,

        /// <summary>
        /// Cable extensions
        /// </summary>
        BasicDriveCliQCable = 5,

        /// <summary>
        /// NA
        /// </summary>
        FirstExtensionDriveCliQCable = 6,

        /// <summary>
        /// NA
        /// </summary>
        SecondExtensionDriveCliQCable = 7,

        /// <summary>
        /// NA
        /// </summary>
        ThirdExtensionDriveCliQCable = 8,

        /// <summary>
        /// Sensor module
        /// </summary>
        SensorModule = 9,

        /// <summary>
        /// Mounting components
        /// </summary>
        MountingComponent = 10,

        /// <summary>
        /// NA
        /// </summary>
        MountingComponentDriveCLiQ = 11,

        /// <summary>
        /// Cabinet bushings
        /// </summary>
        CabinetBushing = 12,

        /// <summary>
        /// NA
        /// </summary>
        CabinetBushingDriveCliQ = 13,

        /// <summary>
        /// Additional article (VSM10 combi)
        /// </summary>
        AdditionalArticle = 14,

        /// <summary>
        /// Encoders
        /// </summary>
        Encoder = 15,

        /// <summary>
        /// NA
        /// </summary>
        AdditionalArticleForBasicCable = 16,

        /// <summary>
        ///  NA, actually AAs by connection type
        /// </summary>
        AdditionalArticlePerExtension = 17,  // actually AAs by connection type

        /// <summary>
        /// NA
        /// </summary>
        FourthExtensionCable_deprecated = 18,   // not in use anymore

        /// <summary>
        /// NA
        /// </summary>
        CouplerDriveCliQ = 19,   // not in use anymore

        /// <summary>
        /// NA
        /// </summary>
        AdditionalArticleForConnectionType = 20,
        /// <summary>
        /// Adapter cable; 21 directly follows 20, and the values are explicit and stored, so they
        /// must not change.
        /// </summary>
        AdapterCable = 21,

        /// <summary>
        /// NA
        /// </summary>
        PowerConnector = 22,

        // DriveCliQ cables that are not part of the DriveCliQ topology (see IsDriveCliqCable).
        DriveCliQ = 23,
        IntegratedDriveCliQCable = 24,
        DriveCliQ14Pin12Pin = 25,
        // No article type: a DRIVE-CLiQ cable query without input (SS_GetDriveCliqCableByConfig).
        NotPresent = 26,

        // An article left at no connection: 125's migration from 2023_06 re-tags surplus extension cables with it.
        NoConnection = 27,

        // DRIVE-CLiQ articles of the central DriveCliqConnection container in older projects (125's V2024_10 DriveCliqMigrationHelper moves them).
        NipFirstExtensionConnector = 28,
        NipSecondExtensionConnector = 29,
        NipFirstMachineEncoder = 30,
        NipSecondMachineEncoder = 31,
        NipFirstMachineEncoderExtensionModule = 32,
        NipTemperaturSensorConnectionKty84 = 33,
        NipIncrementalEncoderConnectionTTL = 34,

        // Accessory cables that carry only their stored description (190's SizerArticleDataProvider names them); this
        // release's connections create no such article.
        ExternalPowerCable_Accessory = 35,
        DffePrecabled_Accessory_Cable = 36,
    }
}
