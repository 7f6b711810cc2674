/*
 * Central table of shared values: limits for cable length, rated power and current, fixed Guids
 * for storage and status entries, provider and device type names, order number patterns and
 * prefixes, and many string keys for properties, flags, additional data and expander states. Every
 * member is static. Only the square root of three and the accessory container keys are computed;
 * each container key is built by appending a dot and a suffix to CpdAccessoriesContainerKey,
 * giving for example CPD_Accessories.MountingKit. Static readonly initializers run in textual
 * order, so that container key must stay declared above the keys built from it, or they would
 * begin with only the dot.
 */
using System;

namespace Siemens.Dalrilin.CPD.Common
{
    public static class Constants
    {
        /// <summary>
        /// Limits of an entered cable length, the same for both standards (IecConstants holds the IEC copies).
        /// </summary>
        public static readonly int CableLengthMin = 4;

        /// <summary>
        /// Together with CableLengthMin this allows lengths from 4 to 65535. 65535 is
        /// ushort.MaxValue, so the upper limit also fits an unsigned 16-bit value.
        /// </summary>
        public static readonly int CableLengthMax = 65535;

        /// <summary>
        /// These Guids identify stored data and status entries by value, so changing a literal
        /// separates it from anything saved under the old Guid. Each is a get-only auto property
        /// initialized once, so every read returns the same value.
        /// </summary>
        public static Guid CableDimensioningStorageGuid { get; } = new("70760FCF-5CCC-4CA5-9AC9-4757A24509DD");
        public static Guid DevicesNotFittingFeederConfigurationStatusGuid { get; } = new("84F100FF-122F-455D-B3E4-75FAF8E3A3A5");
        public static Guid DevicesNotFittingLoadConfigurationStatusGuid { get; } = new("819B324A-2B5B-4AB1-9B1B-CAC102D9B1EA");
        public static Guid DevicesNotFittingInfeedConfigurationStatusGuid { get; } = new("3A99081D-88A8-419A-BDEA-155F1BC1B8E1");
        /// <summary>
        /// This Guid and the three after it differ only in the last digit, C2 to C5. A new entry
        /// copied from them must change more than that range to stay distinct.
        /// </summary>
        public static Guid FuseHolderNotFittingLoadFeederStatusGuid { get; } = new("6E03DCF1-6205-412D-B2B7-FB92081A9BC2");
        public static Guid FuseHolderNotFittingFuseStatusGuid { get; } = new("6E03DCF1-6205-412D-B2B7-FB92081A9BC3");
        public static Guid FuseHolderAccessoryRemovedInMigration { get; } = new("6E03DCF1-6205-412D-B2B7-FB92081A9BC4");
        public static Guid OrderCountResettedInMigration { get; } = new("6E03DCF1-6205-412D-B2B7-FB92081A9BC5");
        public static Guid DevicesArticleChangedGuid { get; } = new("8D9FAEF1-EBCD-4E11-9EC4-B4FDEE0067B1");
        public static Guid InvalidConfigurationGuid { get; } = new("5895731A-0464-43F7-B439-C11FF3DDEABD");
        public static Guid InfeedGroupsStorageGuid { get; } = new("C5E49C8D-C478-4A9A-ADA7-CBC16C33A650");
        public static Guid SoftStarterBetaStatusGuid { get; } = new("6E46522F-9A1F-403A-BFEE-A6C95D4F0B02");
        public static Guid LoadGroupNotValidStatusGuid { get; } = new("D7618BCF-0E90-4487-A4E0-18C88EFA5010");
        public static Guid ProtectedByDriveConfiguratorStatusGuid { get; } = new("363CCA1F-4917-47C0-AB7D-5BBEFE2B9825");
        public static Guid FuseIecDeviceTypeGuid { get; } = new("B33A0C96-1F28-42C7-99F5-425126D3A31F");
        public static Guid HybridStarterNavigationDeviceTypeId { get; } = new("3F5BFB35-DCBA-44A7-9471-914601FF3C22");
        public static Guid StsIkmaxNotIncludedGuid { get; } = new("F839D726-55B6-4A5E-BAAA-E7B8E668ED55");
        public static Guid CableDimensioningStatusGuid { get; } = new("A54255FF-232A-4FB0-ADD5-91F5D7BAA1F0");


        /// <summary>
        /// Declared const, unlike most members here, so the value is copied into each compiled
        /// caller, and a change takes effect only in callers that are rebuilt. The same holds for
        /// Kilo, ContactorCounts and the other const members further down.
        /// </summary>
        public const string SizerProviderName = "Sizer";
        public const string DTDriveConfiguratorProviderName = "DTConfigurator";
        public const string ManualDefinedVfdConfiguratorProviderName = "Manual";
        public const string CableDimensioningChangeTriggerByMigration = "CableDimensioningChangeTriggerByMigration";
        public const string DtDrivesDeviceTypeId = "Drives";
        /// <summary>
        /// Square root of three, about 1.7320508. It is computed at type initialization, which is
        /// why it cannot be a const.
        /// </summary>
        public static readonly double ChainingFactor = Math.Sqrt(3);

        /// <summary>
        /// MlfbRegex
        /// </summary>
        public static readonly string CircuitBreaker3VARegex = "3VA[^9].*";
        /// <summary>
        /// These patterns have no anchors, so they match anywhere in the input. The 3VA pattern
        /// excludes a 9 right after 3VA. This 3RV pattern and the 3RT one allow any single
        /// character first and exclude a 9 in the position after it, so 3RV2011 matches and 3RV1929
        /// does not.
        /// </summary>
        public static readonly string CircuitBreaker3RVRegex = "3RV.[^9].*";
        public static readonly string CircuitBreaker5SYRegex = "5SY.*";
        public static readonly string Contactor3RTRegex = "3RT.[^9].*";
        /// <summary>
        /// For a number that contains 3RW once, this pattern and the accessory pattern below split
        /// on the second character after 3RW. A 9 there matches only the accessory pattern; any
        /// other character matches only this one.
        /// </summary>
        public static readonly string SoftStarter3RWRegex = "3RW.[^9]";
        public static readonly string SoftStarterAccessory3RWRegex = "3RW.9";
        public static readonly string SoftStarterAccessory3ZYRegex = "3ZY1311";
        public static readonly string SoftStarterAccessory3UFRegex = "3UF793.";
        /// <summary>
        /// Anchored at both ends, with each dot standing for exactly one character, so the length
        /// is fixed. 3UF7011-ABCDE-0 matches; the same text with one more character in the middle
        /// group does not.
        /// </summary>
        public static readonly string SimocodeProVBaseUnitRegex = "^3UF7011-.....-0$";
        public static readonly string SimocodeProSBaseUnitRegex = "^3UF7020-.....-.$";
        /// <summary>
        /// The character after 3UF71 may be 0, 1 or 2. Every string the IM pattern below matches
        /// also matches this one. The old and new patterns split it by the last character of the
        /// middle group, 0 or 1.
        /// </summary>
        public static readonly string SimocodeProCurrentMeasureRegex = "^3UF71[012].-.....-.$";
        public static readonly string SimocodeProIMRegex = "^3UF710.-.....-.$";
        public static readonly string SimocodeProOldCurrentMeasureRegex = "^3UF71[012].-....0-.$";
        public static readonly string SimocodeProNewCurrentMeasureRegex = "^3UF71[012].-....1-.$";
        /// <summary>
        /// Anchored only at the start, so these patterns test a prefix: 3RK13 followed by anything
        /// matches.
        /// </summary>
        public static readonly string MotorStarter3RKRegex = "^3RK13";
        public static readonly string MotorStarterBaseUnitAccessory3RKRegex = "^3RK1908-0";
        public static readonly string MotorStarterFanAccesoryRegex = "^3RW4928";
        /// <summary>
        /// Character classes pick single digits here: 6EP followed by 1, 3, 4 or 7, and 6AG
        /// followed by 1 or 2.
        /// </summary>
        public static readonly string Sitop6EPRegex = "^6EP[1347]";
        public static readonly string Sitop6ES7Regex = "^6ES7";
        public static readonly string Sitop6AGRegex = "^6AG[12]";

        /// <summary>
        /// Starter MlfbStarts
        /// </summary>
        public static readonly string SimocodeProMlfbStart = "3UF";
        /// <summary>
        /// Several prefixes nest: 3UF70 starts with 3UF, 3RB29 starts with 3RB, and 3RT1 and 3RT2
        /// start with 3RT. A check against the short prefix therefore also accepts every longer
        /// one.
        /// </summary>
        public static readonly string SimocodeProBaseUnitStart = "3UF70";
        public static readonly string ThermalOverloadRelayMlfbStart = "3RU";
        public static readonly string ElectronicOverloadRelayMlfbStart = "3RB";
        public static readonly string ElectronicOverloadRelayTransformerMlfbStart = "3RB29";
        /// <summary>
        /// Unlike its neighbours, this is a pattern: 3RB29, then 0, 6 or 5, then 6, anchored at the
        /// start.
        /// </summary>
        public static readonly string ElectronicOverloadRelayTransformerRegex = "^3RB29[065]6";
        public static readonly string ContactorMlfbStart = "3RT";
        public static readonly string VacuumContactorMlfb = "3TF";
        public static readonly string ContactorGen1MlfbStart = "3RT1";
        public static readonly string ContactorGen2MlfbStart = "3RT2";
        public static readonly string SemiconductorContactorMlfbStart = "3RF";
        public static readonly string CircuitBreaker3VAMlfbStart = "3VA";
        public static readonly string CircuitBreaker5SYMlfbStart = "5SY";
        public static readonly string CircuitBreaker3RVMlfbStart = "3RV";
        /// <summary>
        /// A pattern, not a prefix: 5S followed by U or V.
        /// </summary>
        public static readonly string CircuitBreaker5SU5SVMlfbRegex = "5S[UV]";

        /// <summary>
        /// IoBase Properties
        /// </summary>
        public static readonly string ET200SPDeviceTypeId = "ET200_SP";
        public static readonly string TrackingId = "TrackingId";

        /// <summary>
        /// Cable Dimensioning
        /// </summary>
        public static readonly double RatedPowerMinIec = 0.12;
        /// <summary>
        /// Power limits are set per standard. With these values an IEC entry may range from 0.12 to
        /// 1565.97 and a UL entry from 0.5 to 2100.
        /// </summary>
        public static readonly double RatedPowerMaxIec = 1565.97;
        public static readonly double RatedPowerMinUl = 0.5;
        public static readonly double RatedPowerMaxUl = 2100.0;
        public static readonly double RatedCurrentMinIec = 0.25;
        public static readonly double RatedCurrentMinUl = 0.5;
        /// <summary>
        /// RatedCurrentMax is shared by both standards. It is written as an integer literal but
        /// stored as the double 2217.0.
        /// </summary>
        public static readonly double RatedCurrentMax = 2217;


        /// <summary>
        /// Reusable
        /// </summary>
        public static readonly int Const_Zero = 0;
        /// <summary>
        /// Each of these holds the number its name spells out. Because they are static readonly
        /// rather than const, they cannot be used where C# requires a constant, such as case labels
        /// or attribute arguments.
        /// </summary>
        public static readonly int Const_One = 1;
        public static readonly int Const_Two = 2;
        public static readonly int Const_Three = 3;
        public static readonly int Const_Four = 4;
        public static readonly int Const_Five = 5;
        public static readonly double Const_Half = 0.5;
        public static readonly double Const_OneAndHalf = 1.5;
        public static readonly double Const_TwoAndHalf = 2.5;
        public const int Kilo = 1000;

        /// <summary>
        /// Nested static class of const counts, referenced as
        /// Constants.ContactorCounts.TwoContactors.
        /// </summary>
        public static class ContactorCounts
        {
            public const int SingleContactor = 1;
            public const int TwoContactors = 2;
            public const int ThreeContactors = 3;
        }
        public static readonly int Const_Eight = 8;
        public static readonly int Const_Ten = 10;

        // Values that the single-line diagram (092) uses.
        public static readonly int Const_Seventeen = 17;
        /// <summary>
        /// The Index_ members hold the same 0, 1 and 2 as Const_Zero to Const_Two, under separate
        /// names.
        /// </summary>
        public static readonly int Index_Zero = 0;
        public static readonly int Index_One = 1;
        public static readonly int Index_Two = 2;

        /// <summary>
        /// Cloud
        /// </summary>
        public static readonly string TstCloudUrl = "https://www.vendor.example/tstcloud";

        /// <summary>
        /// General settings
        /// </summary>
        public static readonly string SoftStarter_ElementId_RealStartingTime = "GraphTab.RealStartingTime";

        /// <summary>
        /// CPD FlagNames
        /// </summary>
        public static readonly string IsUserDefinedControlDevice = "IsUserDefinedControlDevice";
        public static readonly string IsLoadgroupProtectionDevice = "IsLoadgroupProtectionDevice";

        /// <summary>
        /// StsFeederRole
        /// </summary>
        public static readonly string SoftStarterFeederRole = "SoftStarter";

        /// <summary>
        /// The device property that holds the feeder role of a control device.
        /// </summary>
        public static readonly string FeederRoleKey = "FeederRole";
        public static readonly string IsStsSimulationInvalid = "IsStsSimulationInvalid";

        /// <summary>
        /// Plugin version info
        /// </summary>
        public static readonly string CpdPluginVersionNumberKey = "CPD_Versionnumber";
        public static readonly string CpdPluginVersionNameKey = "CPD_Versionname";
        public static readonly string CpdIsCloudProjectMarker = "CPD_IsCloudProject";
        public static readonly string CpdPluginBuildConfigurationKey = "CPD_Buildconfiguration";

        /// <summary>
        /// Settings of the Cpd plugin
        /// </summary>
        public static readonly string GlobalSettingsId = "MainCircuit.GlobalSettings";

        /// <summary>
        /// Property Ids
        /// </summary>
        public static readonly string ElectricalLoadPropertyId = "ElectricalLoad";
        /// <summary>
        /// Property ids are bare names without dots, unlike GlobalSettingsId, which is a dotted
        /// path.
        /// </summary>
        public static readonly string InfeedSettingsPropertyId = "InfeedSettings";
        public static readonly string MainSwitchPropertyId = "MainSwitch";
        public static readonly string LoadGroupCbPropertyId = "LoadGroupCb";
        public static readonly string FeederPropertyId = "Feeder";

        /// <summary>
        /// Pre Configured Statuses
        /// </summary>
        public static readonly string InfeedSettingsVoltageChangedStatusId = "FFCDC728-B02E-4B55-9C02-B3DC7C3885CC";
        /// <summary>
        /// These status ids are Guid text held as strings, not Guid values like the properties near
        /// the top. Ordinary string equality on them is case-sensitive; Guid equality is not.
        /// </summary>
        public static readonly string DevicesNotMatchingStatusId = "E423480F-719B-4974-8E9C-61A7CD82A012";

        /// <summary>
        /// Propertynames of the Cable object
        /// </summary>
        public static readonly string CrossSection = "CrossSection";

        public static readonly string VersionPropertyId = "Version";

        public static readonly string ShowHelpStorageKey = "ShowHelpText";
        /// <summary>
        /// Each key here is used as text. A field can be renamed freely, but changing its string
        /// literal changes the key itself, and text written under the old literal will no longer
        /// match it.
        /// </summary>
        public static readonly string LoadFeederGroupIdKey = "LoadFeederGroupId";
        /// <summary>
        /// Key for the additional data which stores info about the calculated cable cross sections.
        /// </summary>
        public static readonly string CableDimensioningResultKey = "CableDimensioningResult";
        /// <summary>
        /// Key for the additional data
        /// </summary> 
        public static readonly string LoadGroupCableDimensioningResultKey = "LoadGroupCableDimensioningResult";

        public static readonly string InfeedPositionKey = "InfeedPosition";

        /// <summary>
        /// The ID for the additional data of the DT Accessories
        /// </summary>
        public static readonly string CpdAccessoriesContainerKey = "CPD_Accessories";

        /// <summary>
        /// The ID for the additional data of the DT Accessories
        /// </summary>
        public static readonly string BusBarAdapterContainerKey = CpdAccessoriesContainerKey + ".BusBarAdapter";

        /// <summary>
        /// The ID for the additional data of the DT Accessories
        /// </summary>
        public static readonly string MountingKitContainerKey = CpdAccessoriesContainerKey + ".MountingKit";

        /// <summary>
        /// The ID for the additional data of the DT Accessories
        /// </summary>
        public static readonly string WiringKitsAccessoryContainerKey = CpdAccessoriesContainerKey + ".WiringKit";

        /// <summary>
        /// The ID for the additional data of the DT Accessories
        /// </summary>
        public static readonly string TerminalBlockAccessoryContainerKey = CpdAccessoriesContainerKey + ".TerminalBlock";

        /// <summary>
        /// The ID for the additional data of the DT Accessories
        /// </summary>
        public static readonly string FuseHolderAccessoryContainerKey = CpdAccessoriesContainerKey + ".FuseHolder";

        public const int MaxPowerSupportedForUserDefinedLoadInKW = 500; // 500kw = 500000 w
        /// <summary>
        /// MaxCurrentSupportedForLoad (10000) is a separate, larger bound than RatedCurrentMax
        /// (2217); neither is derived from the other.
        /// </summary>
        public const int MaxCurrentSupportedForLoad = 10000;
        public const int MinValElectronicTU = 100;
        public const string SummationSymbolAutomationId = "SummationSymbol";
        public const string IqAutomationId = "IqProperty";
        public const string PhaseAutomationId = "PhaseProperty";
        /// <summary>
        /// U+00A0, a space at which text layout does not break a line.
        /// </summary>
        public const char NonBreakingSpace = '\u00A0';


        /// <summary>
        /// Key for the additional data
        /// </summary>
        public static readonly string RequiredAccessories = "RequiredAccessories";
        public static readonly string CpdMigration = "CpdMigration";
        /// <summary>
        /// Key for the additional data
        /// </summary>
        public static readonly string InitialMlfbKey = "InitialMlfb";
        /// <summary>
        /// Key for the additional data
        /// </summary>
        public static readonly string MlfbValidationRegexKey = "MlfbValidationRegex";
        /// <summary>
        /// Key for the additional data
        /// </summary>
        public static readonly string MlfbResults = "MlfbResults";
        /// <summary>
        /// Article Id key for the base device
        /// </summary>
        public static readonly string ArticleMainModuleKey = "MainModule";

        /// <summary>
        /// Key to identify the connection to the feeder.
        /// </summary>
        public static readonly string FeederConfigHashKey = "FeederConfigHash";

        /// <summary>
        /// Key to identify the load.
        /// </summary>
        public static readonly string LoadConfigHashKey = "LoadConfigHash";

        /// <summary>
        /// Key to identify the infeed.
        /// </summary>
        public static readonly string InfeedConfigHashKey = "InfeedConfigHash";
        public static readonly string MainSwichtConfigHashKey = "MainSwitchConfigHash";

        /// <summary>
        /// Key for the additional data to indentify the selected starters across plugins and dlls.
        /// </summary>
        public static readonly string SelectedStarterMlfbsKey = "SelectedStarter";

        /// <summary>
        /// Navigation Sorting Key
        /// </summary>
        public static readonly string NavigationSortingKey = "NavigationSorting";

        /// <summary>
        /// GenericDeviceSortingKey
        /// </summary>
        public static readonly string GenericDeviceSortingKey = "GenericDeviceSorting";
        public static readonly string ET200SPStationIdKey = "ET200SPStationId";

        public static readonly string HybridStarterArticleId = "HybridStarterArticleId";
        public static readonly string HybridStarterInitialMlfb = "HybridStarterInitialMlfb";
        public static readonly string HybridStarterSlot = "HybridStarterSlot";
        public static readonly string HybridStarterName = "HybridStarterName";
        public static readonly string HybridStarterBaseUnitInitialMlfb = "HybridStarterBaseUnitInitialMlfb";

        /// <summary>
        /// Used to determine the required load group CB type.
        /// </summary>
        public static readonly string StarterLoadGroupInfo = "StarterLoadGroupInfo";
        public static readonly string AssociatedSitopIdKey = "AssociatedSitop";
        public static readonly string UsedByCpdKey = "UsedByCPD";
        public static readonly string SerializedCertificateContactor = "SerializedCertificateContactor";
        public static readonly string SerializedContactorCertificateSios = "SerializedContactorCertificateSios";
        public static readonly string SerializedCertificateBreaker1 = "SerializedCertificateBreaker1";
        public static readonly string SerializedCertificateOverloadRelay = "SerializedCertificateOverloadRelay";
        public static readonly string SerializedSiosLinkOverloadRelay = "SerializedSiosLinkOverloadRelay";
        public static readonly string SerializedSiosLinkBreaker1 = "SerializedSiosLinkBreaker1";
        /// <summary>
        /// Each comment key is SerializedComment followed by a lowercase two-letter language code,
        /// one key per language: en, es, de, fr, it, ru and zh.
        /// </summary>
        public static readonly string SerializedCommentEn = "SerializedCommenten";
        public static readonly string SerializedCommentEs = "SerializedCommentes";
        public static readonly string SerializedCommentDe = "SerializedCommentde";
        public static readonly string SerializedCommentFr = "SerializedCommentfr";
        public static readonly string SerializedCommentIt = "SerializedCommentit";
        public static readonly string SerializedCommentRu = "SerializedCommentru";
        public static readonly string SerializedCommentZh = "SerializedCommentzh";

        /// <summary>
        /// Keys for different connection types
        /// </summary>
        public static readonly string DifferentContactorConnectionTypeControlCircuitKey = "DifferentContactorConnectiontypeControlCircuit";
        public static readonly string DifferentContactorConnectionTypeMainCircuitKey = "DifferentContactorConnectiontypeMainCircuit";

        public static readonly string ProposedOrderQuantityKey = "ProposedOrderQuantity";

        /// <summary>
        /// General
        /// </summary>
        public static readonly double MaxResultCurrentOfAllIecFeeders = 1600; // A
        /// <summary>
        /// Result current caps are set per standard, with IEC above UL, unlike RatedCurrentMax,
        /// which both share.
        /// </summary>
        public static readonly double MaxResultCurrentOfAllUlFeeders = 1000; // A
        public static readonly double VfdPowerLossFactor = 0.7;

        // The relations to expand in the res studio.
        public static readonly string ExpandInfeedSettings = "ExpandInfeedSettings";
        /// <summary>
        /// In every expander key the text equals the field name, so a search for either finds all
        /// uses.
        /// </summary>
        public static readonly string ExpandBasicConfiguration = "ExpandBasicConfiguration";
        public static readonly string ExpandControlDevicesConfig = "ExpandControlDevicesConfig";
        public static readonly string ExpandShortCircuitConfig = "ExpandShortCircuitConfig";
        public static readonly string ExpandAdvancedConfigration = "ExpandAdvancedConfigration";
        public static readonly string ExpandCableCharacteristics = "ExpandCableCharacteristics";
        public static readonly string ExpandTypeOfSwitch = "ExpandTypeOfSwitch";
        public static readonly string ExpandMainSwitchCurrents = "ExpandMainSwitchCurrents";
        public static readonly string ExpandFeederSpecificProperties = "ExpandFeederSpecificProperties";
        public static readonly string ExpandMainModule = "ExpandMainModule";
        public static readonly string ExpandFuseAccessories = "ExpandFuseAccessories";
        // Drives Settings
        public static readonly string ExpandStsMotorConfiguration = "ExpandStsMotorConfiguration";
        public static readonly string ExpandStsLoadConfiguration = "ExpandStsLoadConfiguration";
        public static readonly string ExpandStsApplicationParametersConfiguration = "ExpandStsApplicationParametersConfiguration";
        public static readonly string ExpandPeriodicConfiguration = "ExpandPeriodicConfiguration";
        public static readonly string ExpandSitopConfiguration = "ExpandSitopConfiguration";
        // Infrastructure Settings
        public static readonly string ExpandSitopProperties = "ExpandSitopProperties";
        public static readonly string ExpandSinamicsSelection = "ExpandSinamicsSelection";
        public static readonly string ExpandPowerSocket = "ExpandPowerSocket"; 
        public static readonly string ExpandRCBOConfig = "ExpandRCBOConfig"; 

        /// <summary>
        /// LastChanged
        /// </summary>
        public static readonly string LastChanged = "Last Changed";

        /// <summary>
        /// MessageBoxText
        /// </summary>
        public static readonly string NoMotorSelected = "No motor selected!";

        /// <summary>
        /// Additional Data
        /// </summary>
        public static readonly string ExpandAdditionalConfiguration = "ExpandAdditionalConfiguration";
        public static readonly string ExpandProtectionDeviceConfig = "ExpandProtectionDeviceConfig";
        public static readonly string ExpandControlDeviceOptions = "ExpandControlDeviceOptions";
        public static readonly string ExpandLoadGroupSettings = "ExpandLoadGroupSettings";
        public static readonly string MigrationObjectStatuses = "MigrationObjectStatuses";
        public static readonly string PersistedStatuses = "PersistedStatuses";

        /// <summary>
        /// AdditionalAttributes
        /// </summary>
        public static readonly string DeviceSize = "DeviceSize";
        public static readonly string FilterValues = "FilterValues";

        /// <summary>
        /// FuseProperties
        /// </summary>
        public static readonly string FuseCurrent = "FuseCurrent";
        public static readonly string FuseOperatingClass = "FuseOperatingClass";

        /// <summary>
        /// SitopSmart AdditionalDataIds
        /// </summary>
        public static readonly string PowerSupplyIdKey = "PowerSupplyId";
        public static readonly string SitopDeviceTypeId = "SitopSmart";
        public static readonly string ConnectionBackupKey = "ConnectionBackup";
        /// <summary>
        /// MaximumLoadfeedersInPage is a count, 6, not a key like the strings above it.
        /// </summary>
        public static readonly int MaximumLoadfeedersInPage = 6;
    }
}
