/*
 * Completes IMotor with the members that store validation outcomes: validation states, deletes of
 * earlier results, and result setters. There is one SetValidationResults overload each for rotary,
 * geared, adapter geared and drive system validation, plus SetLinearMotorValidationResults. Each
 * takes every status and result of one run, so a whole outcome is written in one call. The
 * overloads share a block of dimensioning statuses. Geared motors add gearbox data, and adapter
 * geared motors add an adapter status and a second ConfigurationEngineServiceResult. Drive systems
 * add an inverter result and a braking resistor status.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainServices.Interfaces.DomainClasses;

namespace Shared.Motor.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read and write access to the motor of an axis.
/// </summary>
public partial interface IMotor : IReadOnlyMotor
{
    // Written by the motor validation brokers (175); the plug-in motor (180) implements them.
    void SetValidateMotorValidationState(ValidationState validationState);

    /// <summary>
    /// GetValidateDriveSystemValidationState on IMotor returns the same ValidationState type. Among
    /// the SetValidationResults overloads, the drive system one is the only one without
    /// MotorCurrentsForLoads and without a DefaultVPM.
    /// </summary>
    void SetValidateDriveSystemValidationState(ValidationState validationState);

    /// <summary>
    /// General motor validation results and linear motor results each have their own delete. The
    /// geared overload requires a GearboxCategory, while the adapter geared and drive system
    /// overloads take GearboxCategory?.
    /// </summary>
    void DeleteValidateMotorValidationResult();

    /// <summary>
    /// The linear setter takes LinearMotorStatusDimSpecs and
    /// LinearMotorElectricalBrakingChecksResult in place of the rotary types and has no
    /// sumOfMotorInertia or mechanical brake status. IMotor returns these linear types from
    /// GetLinearMotorStatusDimSpecs and GetLinearMotorElectricalBrakingChecksResult.
    /// </summary>
    void DeleteLinearMotorValidationResult();

    /// <summary>Results of a rotary motor validation.</summary>
    void SetValidationResults(MotorCurrentsForLoads motorCurrentsForLoads, double? sumOfMotorInertia, double? requiredOutputFrequency,
        MotorDimensioningStatusConstraints dimensioningStatusConstraints, MotorOrGearboxDimensioningStatusEnvironment dimensioningStatusEnvironment,
        MotorDimensioningStatusLoadMotor dimensioningStatusLoadMotor, MotorDimensioningStatusMains dimensioningStatusMains,
        MotorDimensioningStatusPortfolioSettings dimensioningStatusPortfolioSettings, MotorDimensioningStatusDimensioningSpecs dimensioningStatusDimensioningSpecs,
        ValidationResult? dimensioningStatusProductAvailableInDataBase, ValidationResult? dimensioningStatusOperatingConditions,
        ConfigurationEngineServiceResult configServiceResult, ElectricalBrakingChecksResult electricalBrakingChecksResult,
        MechanicalBrakeCheckStatus mechanicalBrakeCheckStatus, DefaultVPM defaultVpm, ValidationResult? dimensioningStatusSelectedFreqConv);

    /// <summary>Results of a geared motor validation.</summary>
    void SetValidationResults(MotorCurrentsForLoads motorCurrentsForLoads, double? sumOfMotorInertia, double? requiredOutputFrequency,
        MotorDimensioningStatusConstraints dimensioningStatusConstraints, MotorOrGearboxDimensioningStatusEnvironment dimensioningStatusEnvironment,
        MotorDimensioningStatusLoadMotor dimensioningStatusLoadMotor, MotorDimensioningStatusMains dimensioningStatusMains,
        MotorDimensioningStatusPortfolioSettings dimensioningStatusPortfolioSettings, MotorDimensioningStatusDimensioningSpecs dimensioningStatusDimensioningSpecs,
        ValidationResult? dimensioningStatusProductAvailableInDataBase, ValidationResult? dimensioningStatusOperatingConditions,
        GearBoxDimensioningStatus dimensioningStatusGearBox, PlanetaryGearboxDetailsResults planetaryGearboxDetailsResults,
        ValidationResult? dimensioningStatusGearBoxFitsMotor, ValidationResult? dimensioningStatusServiceFactor, GearboxCategory gearboxCategory,
        ConfigurationEngineServiceResult configServiceResult, ElectricalBrakingChecksResult electricalBrakingChecksResult,
        MechanicalBrakeCheckStatus mechanicalBrakeCheckStatus, DefaultVPM defaultVpm, ValidationResult? dimensioningStatusSelectedFreqConv);

    /// <summary>Results of an adapter geared motor validation.</summary>
    void SetValidationResults(MotorCurrentsForLoads motorCurrentsForLoads, double? sumOfMotorInertia, double? requiredOutputFrequency,
        bool showHintThermalBehaviour, MotorDimensioningStatusConstraints dimensioningStatusConstraints,
        MotorOrGearboxDimensioningStatusEnvironment dimensioningStatusEnvironment, MotorDimensioningStatusLoadMotor dimensioningStatusLoadMotor,
        MotorDimensioningStatusMains dimensioningStatusMains, MotorDimensioningStatusPortfolioSettings dimensioningStatusPortfolioSettings,
        MotorDimensioningStatusDimensioningSpecs dimensioningStatusDimensioningSpecs, ValidationResult? dimensioningStatusProductAvailableInDataBase,
        ValidationResult? dimensioningStatusOperatingConditions, GearBoxDimensioningStatus dimensioningStatusGearBox,
        GearBoxAdapterDimensioningStatus dimensioningStatusAdapter, PlanetaryGearboxDetailsResults planetaryGearboxDetailsResults,
        ValidationResult? dimensioningStatusGearBoxFitsMotor, ValidationResult? dimensioningStatusServiceFactor, GearboxCategory? gearboxCategory,
        ConfigurationEngineServiceResult configServiceResultMotor, ConfigurationEngineServiceResult configServiceResultAdapterGearbox,
        ElectricalBrakingChecksResult electricalBrakingChecksResult, MechanicalBrakeCheckStatus mechanicalBrakeCheckStatus, DefaultVPM defaultVpm,
        ValidationResult? dimensioningStatusSelectedFreqConv);

    /// <summary>Results of a drive system validation.</summary>
    void SetValidationResults(double? sumOfMotorInertia, double? requiredOutputFrequency,
        MotorDimensioningStatusConstraints dimensioningStatusConstraints, MotorOrGearboxDimensioningStatusEnvironment dimensioningStatusEnvironment,
        MotorDimensioningStatusLoadMotor dimensioningStatusLoadMotor, MotorDimensioningStatusMains dimensioningStatusMains,
        MotorDimensioningStatusPortfolioSettings dimensioningStatusPortfolioSettings, MotorDimensioningStatusDimensioningSpecs dimensioningStatusDimensioningSpecs,
        ValidationResult? dimensioningStatusProductAvailableInDataBase, ValidationResult? dimensioningStatusOperatingConditions,
        GearBoxDimensioningStatus dimensioningStatusGearBox, ValidationResult? dimensioningStatusGearBoxFitsMotor,
        ValidationResult? dimensioningStatusServiceFactor, GearboxCategory? gearboxCategory, ConfigurationEngineServiceResult configServiceResultMotor,
        ConfigurationEngineServiceResult configServiceResultInverter, ElectricalBrakingChecksResult electricalBrakingChecksResult,
        MechanicalBrakeCheckStatus mechanicalBrakeCheckStatus, DriveSystemBrakingResistorDimensioningStatus brakingResistorCheckStatus);

    /// <summary>Results of a linear motor validation.</summary>
    void SetLinearMotorValidationResults(MotorCurrentsForLoads motorCurrentsForLoads, double? requiredOutputFrequency,
        MotorDimensioningStatusConstraints statusConstraints, MotorOrGearboxDimensioningStatusEnvironment statusEnvironment,
        MotorDimensioningStatusLoadMotor statusLoadMotor, MotorDimensioningStatusMains statusMains,
        MotorDimensioningStatusPortfolioSettings statusPortfolioSettings, LinearMotorStatusDimSpecs statusDimSpecs,
        ValidationResult? statusProductAvailableInDataBase, ValidationResult? statusOperatingConditions,
        ConfigurationEngineServiceResult configServiceResult, LinearMotorElectricalBrakingChecksResult electricalBrakingChecksResult,
        ValidationResult? statusSelectedFreqConv);
}
