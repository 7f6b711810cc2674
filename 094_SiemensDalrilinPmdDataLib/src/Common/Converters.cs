/*
 * Defines the shared vocabulary of the PMD data library: a delegate signature for turning one
 * value string into an enum, tags for a value's data type, names for the data items, and product
 * groups whose short codes sit in Description attributes. None of the types hold state or logic.
 * All three enums use implicit numbering, where each member without an explicit value is one more
 * than the member before it. PmdValueType therefore runs from None at 0 through PmdEnum at 5, then
 * restarts at PmdEmpty 10 and PmdNoData 11. Up to four types added after PmdEnum take 6 to 9; a
 * fifth would get 10 and share PmdEmpty's value, which C# allows without warning.
 */
using static Siemens.Dalrilin.PmdDataLib.Common.PmdName;
using static Siemens.Dalrilin.PmdDataLib.Common.PmdValueType;

namespace Siemens.Dalrilin.PmdDataLib.Common;

/// <summary>
/// Any method with one string parameter that returns System.Enum fits this signature. Because the
/// return type is the Enum base type, the result is a boxed value, and the caller must cast or
/// unbox it to the concrete enum it expects, which the signature does not name.
/// </summary>
public delegate Enum ConvertStringToEnumDelegate(string pmdValue);

/// <summary>
/// Enumeration of datatypes
/// </summary>
public enum PmdValueType
{
    /// <summary>
    /// Datatype is not set. 
    /// </summary>
    None = 0,

    /// <summary>
    /// The PMD value is an int. 
    /// </summary>
    PmdInt,

    /// <summary>
    /// The PMD value is a double. 
    /// </summary>
    PmdDouble,

    /// <summary>
    /// The PMD value is a string. 
    /// </summary>
    PmdString,

    /// <summary>
    /// The PMD value is a bool. 
    /// </summary>
    PmdBool,

    /// <summary>
    /// The PMD value is an enum. 
    /// </summary>
    PmdEnum,

    /// <summary>
    /// Value is empty
    /// </summary>
    PmdEmpty = 10,

    /// <summary>
    /// The value does not exist
    /// </summary>
    PmdNoData,
}

/// <summary>
/// Every member after None is numbered implicitly, one above its predecessor, and the blank lines
/// between groups have no effect on this. So AmbientTemperatureMax is 1, MasterTableCommentDE is
/// 216, ASrelatedSINAMICS_1PH_EMC is 360 and VoltageRangeTNNominalMinAC is 389. Inserting or
/// removing a member anywhere shifts the numeric value of every member below it. Any value stored
/// or exchanged as an integer rather than by name would then map to a different member, while
/// members added at the end leave existing values unchanged.
/// </summary>
public enum PmdName
{
    /// <summary>
    /// None is default(PmdName), so an unassigned field or array element of this type reads as
    /// None, and a failed Enum.TryParse leaves its result as None rather than a real data item.
    /// </summary>
    None = 0,
    /// <summary>
    /// AmbientTemperatureMax through MasterTableNegativeRule take the values 1 to 215 in order,
    /// each one above the member before it.
    /// </summary>
    AmbientTemperatureMax,
    AmbientTemperatureMin,
    Application,
    BaseUnitType,
    ColorOfOperator,
    ConnectionType,
    ConnectionTypeControlCircuit,
    ConnectionTypeControlCircuitOld,
    ConnectionTypeMainCircuit,
    ControlSupplyVoltageAtAC50Hz,
    ControlSupplyVoltageAtAC60Hz,
    ControlSupplyVoltageAtDC,
    ControlSupplyVoltageMinAtDC,
    ControlSupplyVoltageMaxAtDC,
    ControlSupplyVoltageMinAtAC50Hz,
    ControlSupplyVoltageMaxAtAC50Hz,
    ControlSupplyVoltageMinAtAC60Hz,
    ControlSupplyVoltageMaxAtAC60Hz,
    ControlSupplyVoltageType,
    DeratingFactor60,
    DeratingFactor70,
    DesignOfHandle,
    FactorI2,
    FasteningMethod,
    FrameSize,
    FrequencyMax,
    FrequencyMin,
    HundertPercentRated,
    IndicatorDesign,
    InstallationAltitudeMax,
    LetThroughCurrentCurveFileName,
    LetThroughCurrentWithFuseAt240V,
    LetThroughCurrentWithFuseAt440V,
    LetThroughCurrentWithFuseAt690V,
    LetThroughEnergyCurveFileName,
    LetThroughEnergyCurveAt240VFileName,
    LetThroughEnergyCurveAt415VFileName,
    LetThroughEnergyCurveAt440VFileName,
    LetThroughEnergyCurveAt500VFileName,
    LetThroughEnergyCurveAt690VFileName,
    LetThroughEnergyWithFuseAt240V,
    LetThroughEnergyWithFuseAt440V,
    LetThroughEnergyWithFuseAt690V,
    MaxI2t,
    MaxI2tAt400V,
    MaxI2tAt500V,
    MaxI2tAt690V,
    MaxIc,
    MaxIcAt400V,
    MaxIcAt500V,
    MaxIcAt690V,
    MaxIq,
    MaxIqAt400Or500V,
    MaxIqAt690V,
    MaximumStartingAmpacity,
    MaxVoltage,
    MinVoltage,
    MountingOfHandle,
    MountingType,
    NConductorProtection,
    NumberOfNOContacts,
    NumberOfNCContacts,
    NumberOfPoles,
    OperationalCurrent,
    OperationalCurrentAt400V,
    OperationalCurrentAt500V,
    OperationalCurrentAt690V,
    OverloadCurrentMax,
    OverloadCurrentMin,
    OperatingClass,
    PhaseConnections,
    PoleDesign,
    ProductDesignation,
    ProductVariantRcbo,
    ProtectionClassIP,
    RatedCurrent,
    RatedCurrent100V,
    RatedCurrent110V,
    RatedCurrent120V,
    RatedCurrent220V,
    RatedCurrent230V,
    RatedCurrent240V,
    RatedCurrent400V,
    RatedCurrent420V,
    RatedCurrent500V,
    RatedCurrentAC1At400V,
    RatedCurrentAC1At690V,
    RatedCurrentAC21At240V,
    RatedCurrentAC21At400V,
    RatedCurrentAC21At440V,
    RatedCurrentAC21At690V,
    RatedCurrentAC23At400V,
    RatedCurrentAt20C,
    RatedCurrentAt30C,
    RatedCurrentAC3At400V,
    RatedCurrentAC3At500V,
    RatedCurrentAC3At690V,
    RatedCurrentAt35C,
    RatedCurrentAt40C,
    RatedCurrentAt45C,
    RatedCurrentAt50C,
    RatedCurrentAt55C,
    RatedCurrentAt60C,
    RatedCurrentAt65C,
    RatedCurrentAt70C,
    RatedCurrentOfUpstreamFuse,
    RatedCurrentOfUpstreamFuseUl,
    RatedCurrentUl,
    RatedCurrentUlAt480V,
    RatedCurrentUlAt600V,
    RatedPowerAC1At400V,
    RatedPowerAC1At690V,
    RatedPowerAC23At240V,
    RatedPowerAC23At400V,
    RatedPowerAC23At440V,
    RatedPowerAC23At690V,
    RatedPowerAC3At240V,
    RatedPowerAC3At400V,
    RatedPowerAC3At440V,
    RatedPowerAC3At500V,
    RatedPowerAC3At690V,
    RatedPowerUlAt240V,
    RatedPowerUlAt480V,
    RatedPowerUlAt600V,
    ResponseFactorSettingIiMax,
    ResponseFactorSettingIiMin,
    ResidualCurrentType,
    SafetyIntegrityLevel,
    ShortCircuitBreakingCapacityIcnEn60898,
    ShortCircuitBreakingCapacityIcu,
    ShortCircuitBreakingCapacityIcuAt240V,
    ShortCircuitBreakingCapacityIcuAt400V,
    ShortCircuitBreakingCapacityIcuAt415V,
    ShortCircuitBreakingCapacityIcuAt440V,
    ShortCircuitBreakingCapacityIcuAt480V,
    ShortCircuitBreakingCapacityIcuAt500V,
    ShortCircuitBreakingCapacityIcuAt690V,
    ShortCircuitBreakingCapacityIcuPlus,
    ShortCircuitBreakingCapacityIcuIec60947,
    ShortCircuitBreakingCapacityIcuIec60269,
    ShortCircuitBreakingCapacityUl,
    ShortCircuitBreakingCapacityUlAt240V,
    ShortCircuitBreakingCapacityUlAt480V,
    ShortCircuitBreakingCapacityUlAt480Y277V,
    ShortCircuitBreakingCapacityUlAt600V,
    ShortCircuitBreakingCapacityUlAt600Y347V,
    ShortCircuitCurrentUl,
    ShortCircuitCurrentWithFuseAt690V,
    ShortTextDe,
    SinamicsRatedPower,
    SinamicsVfdMlfb,
    SinamicsProtDevMlfb,
    SinamicsNorm,
    SinamicsVfdMode,
    SinamicsCountPhase,
    SinamicsSize,
    SinamicsProduct,
    SinamicsCountProtDev,
    TestDataF,
    TestDataG,
    TestDataH,
    TestDataI,
    TestDataJ,
    TripFaultCurrent,
    /// <summary>
    /// MasterTablePreconfiguredBranch starts the first MasterTable run at 165, which continues
    /// through MasterTablePickup3VA at 225.
    /// </summary>
    MasterTablePreconfiguredBranch,
    MasterTableCircuitBreakerMLFB,
    MasterTableSwitchingDevice,
    MasterTableTwoContactors,
    MasterTableYContactor,
    MasterTableLimiter,
    MasterTableOverloadRelay,
    MasterTableMainCircuitVoltage,
    MasterTableShortCircuitBreakingCapacity,
    MasterTableClass,
    MasterTableAllocationType,
    MasterTableStart,
    MasterTableStandardPower,
    MasterTableStandardCurrent,
    MasterTableStandardCurrentB,
    MasterTableMotorCurrentIE2,
    MasterTableMotorCurrentIE3,
    MasterTableMaxMotorCurrentIE2,
    MasterTableMaxMotorCurrentIE3,
    MasterTableMaxMotorCurrentIE4,
    MasterTableOperatingClassFuse,
    MasterTableRatedCurrentFuse,
    MasterTableRatedCurrentFuseIEC,
    MasterTableResponseValueCurrentOverloadRelayStartValue,
    MasterTableResponseValueCurrentOverloadRelayEndValue,
    MasterTableResponseValueInstantaneousShortCircuitReleaseStartValue,
    MasterTableResponseValueInstantaneousShortCircuitReleaseEndValue,
    MasterTableMinimalCurrentOverloadRelayMSP,
    MasterTableMaximumCurrentOverloadRelayMSPIE1AND2,
    MasterTableMaximumCurrentOverloadRelayMSPIE3,
    MasterTableMaximumCurrentOverloadRelayMSPIE4,
    MasterTableMinimalCurrentOverloadRelayUELR,
    MasterTableMaximumCurrentOverloadRelayUELRIE1AND2,
    MasterTableMaximumCurrentOverloadRelayUELRIE3,
    MasterTableMaximumCurrentOverloadRelayUELRIE4,
    MasterTableMaximumESBMSPIE1ANDIE2StartValue,
    MasterTableMaximumESBMSPIE1ANDIE2EndValue,
    MasterTableMaximumESBMSPIE3StartValue,
    MasterTableMaximumESBMSPIE3EndValue,
    MasterTableMaximumESBMSPIE4StartValue,
    MasterTableMaximumESBMSPIE4EndValue,
    MasterTableMaximumESBUELRIE1ANDIE2StartValue,
    MasterTableMaximumESBUELRIE1ANDIE2EndValue,
    MasterTableMaximumESBUELRIE3StartValue,
    MasterTableMaximumESBUELRIE3EndValue,
    MasterTableMaximumESBUELRIE4StartValue,
    MasterTableMaximumESBUELRIE4EndValue,
    MasterTableSize,
    MasterTableCertificateNumber,
    MasterTableSIOSLink,
    MasterTableNegativeRule,

    /// <summary>
    /// The seven comment members, 216 to 222, differ only in their language suffix. Here the suffix
    /// is upper-case, while the MasterTableUl_Comment members use mixed case, and Enum.Parse
    /// matches names case-sensitively unless ignoreCase is requested.
    /// </summary>
    MasterTableCommentDE,
    MasterTableCommentEN,
    MasterTableCommentES,
    MasterTableCommentFR,
    MasterTableCommentIT,
    MasterTableCommentRU,
    MasterTableCommentZH,

    MasterTableCurrentNumber,

    MasterTableFootNote,

    MasterTablePickup3VA,
    SitopProtDevIec_1,
    SitopProtDevIec_2,
    SitopProtDevIec1N3N,
    SitopProtDevIec1Ph230V,
    SitopProtDevUl1Ph,
    SitopProtDevIec123Ph400V_1,
    SitopProtDevIec123Ph400V_2,
    SitopProtDevIec23Ph400V,
    SitopProtDevUl23Ph480Y277V,
    Size,
    SpecialProductFeatures,
    SpecificationGGfuseAt690V,
    SuitableAsMainswitch,
    SupportedFuseSizes,
    SwitchOffCharacteristicRcbo,
    TripClass,
    TripCurrentIi,
    TrippingCharacteristic,
    TrippingCurveLowerToleranceCurveFileName,
    TrippingCurveUpperToleranceCurveFileName,
    TripUnit,
    TripUnitFunction,
    TypeOfFuseLink,
    TypeOfFuseUl,
    TypeOfHandle,
    TypeOfSwitch,
    UtilizationCategory,
    ValuesSettingIi,
    Voltage,
    VoltageAC,
    VoltageACMax0,
    VoltageACMax1,
    VoltageACMax2,
    VoltageACMin0,
    VoltageACMin1,
    VoltageACMin2,
    VoltageAC3,
    VoltageMultiPhaseAC,
    VoltageOnePhaseAC,
    VoltageMin,
    VoltageMax,
    VoltageUl,
    Width,
    WithAdjustingKnob,
    WithCommunication,
    WithDisplay,
    WithMainSwitchWithEMStop,
    WithMetering,
    WithMotorProtection,
    WithOverloadProtection,
    WithShortCircuitProtection,
    WithStarterProtection,
    WithSystemProtection,
    WithTransformerProtection,
    WithSwitchingNeutralConductor,
    WithWithMotorProtectionWithOVRelay,
    PowerSupplyType,
    MaxIqAt240V,
    MaxIcAt240V,
    MaxI2tAt240V,
    MaxI2tClosedSwitch,
    MaxIcClosedSwitch,
    MaxIcHighSpeedActivation,
    /// <summary>
    /// MasterTableUl_Voltage opens the MasterTableUl_ run at value 289; the run ends with
    /// MasterTableUl_UlMainCircuitVoltage at 344.
    /// </summary>
    MasterTableUl_Voltage,
    MasterTableUl_LoadType,
    MasterTableUl_CoordinationType,
    MasterTableUl_StartClass,
    MasterTableUl_ConstructionType,
    MasterTableUl_Installation,
    MasterTableUl_FuseRK1RatedCurrent,
    MasterTableUl_FuseK5RatedCurrent,
    MasterTableUl_FuseRK5RatedCurrent,
    MasterTableUl_FuseJRatedCurrent,
    MasterTableUl_FuseCCRatedCurrent,
    MasterTableUl_Power,
    MasterTableUl_CurrentFlc,
    MasterTableUl_CurrentLRC,
    MasterTableUl_CurrentFla,
    MasterTableUl_FLC_For_1M_2M_577,
    MasterTableUl_LRC_For_1M_2M_577,
    MasterTableUl_FLC_For_1S_333,
    MasterTableUl_LRC_For_1S_333,

    MasterTableUl_CircuitBreakerRegex,
    MasterTableUl_OverloadRangeMCB,
    MasterTableUl_OverloadLowerCurrentMCB,
    MasterTableUl_OverloadUpperCurrentMCB,

    MasterTableUl_ContactorRegex,
    MasterTableUl_LineDeltaContactorRegex,
    MasterTableUl_WyeContactorRegex,

    MasterTableUl_OverloadRelayRegex,
    MasterTableUl_OverloadRangeOLR,
    MasterTableUl_OverloadLowerCurrentOLR,
    MasterTableUl_OverloadUpperCurrentOLR,

    MasterTableUl_StandardShortCircuitRating,
    MasterTableUl_ShortCircuitRating,

    MasterTableUl_AWG,

    MasterTableUl_CertificateContactor,
    MasterTableUl_SIOSLinkContactor,
    MasterTableUl_CertificateBreaker1,
    MasterTableUl_SIOSLinkBreaker1,
    MasterTableUl_CertificateBreaker2,
    MasterTableUl_SIOSLinkBreaker2,
    MasterTableUl_CertificateOverloadRelay,
    MasterTableUl_SIOSLinkOverloadRelay,
    MasterTableUl_CertificateAccessories,
    MasterTableUl_SIOSLinkAccessories,

    MasterTableUl_CommentDe,
    MasterTableUl_CommentEn,
    MasterTableUl_CommentEs,
    MasterTableUl_CommentFr,
    MasterTableUl_CommentIt,
    MasterTableUl_CommentRu,
    MasterTableUl_CommentZh,

    MasterTableUl_RangeMCB_C,
    MasterTableUl_LowerCurrentMCB_C,
    MasterTableUl_UpperCurrentMCB_C,

    MasterTableUl_FuseLRatedCurrent,
    MasterTableUl_ShortCircuitRatingFused,
    MasterTableUl_UlMainCircuitVoltage,
    /// <summary>
    /// Name prefixes do not mark contiguous numeric ranges. After the Sinamics members that follow,
    /// MasterTableCertificateNumberContactor through MasterTableRunupTimeYd take 353 to 359, well
    /// past the main MasterTable run, so a test on a numeric range cannot select every member
    /// sharing one prefix.
    /// </summary>
    ShortTimeWithstandCurrent,
    SinamicsNote,
    SinamicsInputCurrentOnePhase,
    SinamicsInputCurrentThreePhase,
    SinamicsMinEnclosureVolumeM,
    SinamicsMinEnclosureVolumeFt,
    SinamicsProtDeviceSuitableForLineProtection,
    SinamicsProtDeviceRatedCurrent,
    MasterTableCertificateNumberContactor,
    MasterTableSIOSLinkContactor,
    MasterTableCertificateNumberOverloadRelais,
    MasterTableSIOSLinkOverloadRelais,
    MasterTableMaxAllowedStartupCurrent,
    MasterTableMaxAllowedStartupTime,
    MasterTableRunupTimeYd,

    /// <summary>
    /// Names the device selection reads that no other member stands for (sitop protection-device lists,
    /// sitop derating currents, drive infeed currents, feeder table and generic-device columns).
    /// </summary>
    ASrelatedSINAMICS_1PH_EMC,
    /// <summary>
    /// ASrelatedSINAMICS_3PH_EMC through VoltageRangeTNNominalMinAC take 361 to 389. Unlike the
    /// members above, they keep mixed casing, underscores and numeric suffixes in the name itself.
    /// The member name is also its ToString text and what Enum.Parse accepts, so renaming one
    /// changes both.
    /// </summary>
    ASrelatedSINAMICS_3PH_EMC,
    Common_HasInternalFuse,
    Common_IsFuseLess,
    CondCurrentAn400VAC3PhAirS1,
    CondCurrentAn400VAC3PhClimHotS1,
    CondCurrentAn400VAC3PhSBMS1,
    CondCurrentAn690VAC3PhAirS1,
    CondCurrentAn690VAC3PhClimHotS1,
    CondCurrentAn690VAC3PhSBMS1,
    ControlSupplyCurrent,
    DRIVE_RATED_TRANSFORMATION_RATIO,
    Dalrilin_Infeed_SINAMICS_LineSideCurrentWithLineReactorMax_ID2403,
    Dalrilin_Infeed_SINAMICS_LineSideCurrentWithLineReactorMed_ID2402,
    Dalrilin_Infeed_SINAMICS_LineSideCurrentWithLineReactorMin_ID2401,
    IEC_FEEDER_Dalrilin_HeatSink,
    MaxDcOperationalVoltageIec,
    ProtDev_3SY7_Selection_NUD,
    ProtDev_CB_S0,
    ProtDev_CB_S2,
    ProtDev_Fuse_NH,
    ProtDev_Fuse_NH_S00Universal,
    ProtDev_Fuse_S00,
    ProtDev_MCB_S0,
    ProtDev_MCB_S2,
    ProtDev_MCB_S3,
    ProtDev_ThreePhase_MCB_S3,
    STAR_DELTA_RUNNING_Feeder,
    VoltageRangeTNNominalMaxAC,
    VoltageRangeTNNominalMinAC,
}

/// <summary>
/// Each member's Description attribute holds a short code string. Enum.ToString returns the member
/// name, not this text, so reading the code takes reflection over the attribute. In each case but
/// PmdSitop, the code is the member name without its Pmd prefix; PmdSitop's text is upper-case
/// SITOP. None carries no attribute, so a lookup on it finds none.
/// </summary>
public enum PmdProductGroup
{
    /// <summary>
    /// None is 0 and the enum's default. The members after it run from 1 for Pmd3KF to 23 for
    /// Pmd3TF, and the blank lines have no effect on this numbering.
    /// </summary>
    None = 0,

    [System.ComponentModel.Description("3KF")] Pmd3KF,
    [System.ComponentModel.Description("3LD")] Pmd3LD,
    [System.ComponentModel.Description("3NP1")] Pmd3NP1,
    [System.ComponentModel.Description("3NH")] Pmd3NH,
    [System.ComponentModel.Description("3RF")] Pmd3RF,
    [System.ComponentModel.Description("3RT")] Pmd3RT,
    [System.ComponentModel.Description("3RV")] Pmd3RV,
    [System.ComponentModel.Description("3UF")] Pmd3UF,
    [System.ComponentModel.Description("3VA")] Pmd3VA,
    [System.ComponentModel.Description("5SY")] Pmd5SY,
    [System.ComponentModel.Description("3RB")] Pmd3RB,
    [System.ComponentModel.Description("3RU")] Pmd3RU,
    [System.ComponentModel.Description("3NA")] Pmd3NA,
    [System.ComponentModel.Description("3NE")] Pmd3NE,
    [System.ComponentModel.Description("ET200SPStarter")] PmdET200SPStarter,

    /// <summary>
    /// PmdSitop and PmdSitopProtDev are separate groups, with values 16 and 20, and only the first
    /// has its code text upper-cased.
    /// </summary>
    [System.ComponentModel.Description("SITOP")] PmdSitop,

    [System.ComponentModel.Description("SinamicsProtDev")] PmdSinamicsProtDev,

    [System.ComponentModel.Description("MasterTable")] PmdMasterTable,

    [System.ComponentModel.Description("MasterTableUl")] PmdMasterTableUl,
    [System.ComponentModel.Description("SitopProtDev")] PmdSitopProtDev,
    [System.ComponentModel.Description("TestData")] PmdTestData,
    [System.ComponentModel.Description("5SU")] Pmd5SU,
    [System.ComponentModel.Description("3TF")] Pmd3TF,
};
