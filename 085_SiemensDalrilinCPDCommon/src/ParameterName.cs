/*
 * Names the parameters of infeed, load, device, cable and result data. Members have no explicit
 * numbers, so each value is its position: None is 0, Manufacturer 1, ArticleNumber 2, and so on.
 * Inserting or reordering members shifts every later value, which matters wherever these numbers
 * are stored or compared.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    using System.ComponentModel;

    public enum ParameterName
    {
        /// <summary>
        /// None is 0, the default value of an unset ParameterName.
        /// </summary>
        None,
        Manufacturer,
        ArticleNumber,
        ElectricalStandard,
        InfeedVoltage,
        InfeedFrequency,
        InfeedDefinitonType,
        InfeedIk3max,
        InfeedIk1max,
        InfeedIk3min,
        InfeedIk1min,
        IecSystemConfiguration,
        IecInstallationAltitude,
        TemperatureInside,
        ControlSupplyVoltageType,
        ControlSupplyVoltage,
        ConnectionType,
        LoadType,
        PartOfResultCurrent,
        TemperatureOutside,
        CableLength,
        LoadLocation,
        IecPoles,
        Phase,
        ElectricalPower,
        NumberOfMotorPoles,
        AllowedVoltageDrop,
        MotorOperatingMode,
        StartingCurrentFactor,
        ServiceFactor,
        ActualCurrentInApp,
        SwitchingCyclePerHour,
        StartUpTime,
        OverloadClass,
        MotorOnPerCycle,
        IecLoadMechanicalPower,
        IecLoadCurrent,
        IecUtilizationCategory,
        IecMotorEfficiency,
        IecMinimumCrossSection,
        RatedVoltage,
        VoltageType,
        SelectedDevice,
        DoConfirm,
        ConfirmedDevice,
        SelectableProductGroup,
        IecProtectionType,
        BreakingCapacity,
        ShortCircuitTripCurrent,
        LetThroughEnergy,
        MinimumLoadCurrent,
        MaximumLoadCurrent,
        CurrentI2FactorIec60947,
        TripUnitClass3VA,
        TripUnit3VA,
        NumberOfFuses,
        RatedCurrent,
        OperatingClass,
        FuseIndicatorDesign,
        FuseMountingType,
        FuseSize,
        
        /// <summary>
        /// The blank line above only groups members and does not restart numbering, so this member
        /// directly follows FuseSize in value.
        /// </summary>
        IecCableCircuitCount,
        IecCableInstallationMethod,
        IecCableType,
        IecCableConductor,
        IecCableInsulation,
        /// <summary>
        /// The Description is StarType, not the member name, so code that reads Description
        /// attributes sees a different text for IecStartType.
        /// </summary>
        [Description("StarType")]
        IecStartType,
        IecOverloadProtection,
        IecCoordinationType,
        ShortCircuitProtectionDeviceType,
        TrippingCharacteristic,
        DeviceResult,
        MainSwitchDeviceResult,
        LimiterDeviceResult,
        ProtectionDeviceResult,
        OverloadDeviceResult,
        SwitchingDeviceResult,
        GenericDeviceType,
        ProtectionDeviceType,
        GenericLoadType,
        SwitchingDeviceType,
        IsMainSwitch,
        HasShortCircuitProtection,
        HasOverloadProtection,
        CrossSectionInside,
        CrossSectionOutside,
        CrossSectionStarDelta,
        CrossSectionLoadGroup,
        CrossSectionMainswitch,
        Ik1MinAtLoad,
        Ik1MaxAtLoad,
        Ik3MinAtLoad,
        Ik3MaxAtLoad,
        UsedCurrentForCableDim,
        MaximumCableLengthForVoltageDrop,
        SldPosition,
        MethodDetermineRatedCurrent,
        MinimumRatedCurrent,
    }

}
