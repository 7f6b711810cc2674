/*
 * Key strings for motor and drive system validation state, per-area dimensioning statuses, brake
 * and braking resistor checks, gearbox results and linear motor results. Most literals equal their
 * constant names, but the validation state keys are abbreviated. The two defaults share their text
 * with Motor.Alien.MotorStoragePropertyNames.
 */
namespace Shared.Common.Infrastructure.PropertyNames.Motor;

public static class MotorStoragePropertyNames
{
    /// <summary>
    /// ValMotor_VS matches the pattern of ValDriveSystem_VS below and AlienValMotor_VS in the Alien
    /// class, all ending in _VS.
    /// </summary>
    public const string ValidateMotorValidationState = "ValMotor_VS";
    public const string MotorCurrentsForLoads = "MotorCurrentsForLoads";
    public const string SumOfMotorInertia = "SumOfMotorInertia";

    public const string RequiredOutputFrequency = "RequiredOutputFrequency";
    public const string ShowHint4MotorThermalBehaviour = "ShowHint4MotorThermalBehaviour";
    /// <summary>
    /// Each DimensioningStatus key is a separate entry per area, so a new area needs its own key
    /// here.
    /// </summary>
    public const string DimensioningStatusConstraints = "DimensioningStatusConstraints";
    public const string DimensioningStatusEnvironment = "DimensioningStatusEnvironment";
    public const string DimensioningStatusLoadMotor = "DimensioningStatusLoadMotor";
    public const string DimensioningStatusMains = "DimensioningStatusMains";
    public const string DimensioningStatusPortfolioSettings = "DimensioningStatusPortfolioSettings";
    public const string DimensioningStatusGearBox = "DimensioningStatusGearBox";
    public const string DimensioningStatusAdapter = "DimensioningStatusAdapter";
    public const string PlanetaryGearboxDetailsResults = "PlanetaryGearboxDetailsResults";
    /// <summary>
    /// Has the same text as MotorGraphPropertyNames.GearboxCategoryDeprecated.
    /// </summary>
    public const string GearboxCategory = "GearboxCategory";
    public const string DimensioningStatusDimensioningSpecs = "DimensioningStatusDimensioningSpecs";
    public const string DimensioningStatusProductAvailableInDataBase = "DimensioningStatusProductAvailableInDataBase";
    public const string DimensioningStatusOperatingConditions = "DimensioningStatusOperatingConditions";
    public const string DimensioningStatusSelectedFreqConv = "DimensioningStatusSelectedFreqConv";
    public const string DimensioningStatusGearBoxFitsMotor = "DimensioningStatusGearBoxFitsMotor";
    public const string DimensionStatusServiceFactor = "DimensionStatusServiceFactor";
    public const string ElectricalBrakingChecksResult = "ElectricalBrakingChecksResult";
    public const string MechanicalBrakeCheckStatus = "MechanicalBrakeCheckStatus";
    public const string ValidateDriveSystemValidationState = "ValDriveSystem_VS";
    public const string BrakingResistorCheckStatus = "BrakingResistorCheckStatus";
    public const string IsLinearMotor = "IsLinearMotor";
    
    // Linear
    public const string DimensioningStatusLinearDimSpecs = "DimensioningStatusLinearDimSpecs";
    public const string LinearMotorElectricalBrakingChecksResult = "LinearMotorElectricalBrakingChecksResult";
    
    #region Default Files

    /// <summary>
    /// These are the same values as DefaultVPM820 and DefaultVPM410 in
    /// Motor.Alien.MotorStoragePropertyNames.
    /// </summary>
    public const string DefaultVPM820 = "Default_VPM820";
    public const string DefaultVPM410 = "Default_VPM410";

    #endregion
}
