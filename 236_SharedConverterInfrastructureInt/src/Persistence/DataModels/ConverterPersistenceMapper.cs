using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Siemens.Sizer.UnitHandling.Ids;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Converter.DomainModel.Common;
namespace Shared.Converter.Infrastructure.Interfaces.Persistence.DataModels;

/// <summary>
/// Mapper between domain and persisted models.
/// </summary>
public static class ConverterPersistenceMapper
{
    /// <summary>
    /// Converts persisted model to domain model.
    /// </summary>
    public static ConverterDimSpecs ToDomain(this PersistedConverterDimSpecs source)
    {
        // A null source fails at once with ArgumentNullException rather than producing a domain
        // object with default flag values.
        ArgumentNullException.ThrowIfNull(source);

        // Only the two IGBT flags exist on both sides, so the mapping is a plain field-by-field
        // copy. A flag added to either model has to be added here and in the matching ToPersisted,
        // or it is dropped on load or save without any error.
        return new ConverterDimSpecs
        {
            ConsiderIGBTLowOutputFrequency = source.ConsiderIGBTLowOutputFrequency,
            ConsiderIGBTServiceLife = source.ConsiderIGBTServiceLife
        };
    }

    /// <summary>
    /// Converts domain model to persisted model.
    /// </summary>
    public static PersistedConverterDimSpecs ToPersisted(this ConverterDimSpecs source)
    {
        // Same null guard as the loading direction, so a missing domain object never turns into a
        // persisted record holding default flags.
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedConverterDimSpecs
        {
            ConsiderIGBTLowOutputFrequency = source.ConsiderIGBTLowOutputFrequency,
            ConsiderIGBTServiceLife = source.ConsiderIGBTServiceLife
        };
    }

    // The unit IDs here are ordered and grouped to match the new unit ID structure
    private static readonly Dictionary<UnitId, PersistedUnitId> unitToPersisted = new()
    {
        { UnitId.Undefined, PersistedUnitId.Undefined },
        { UnitId.DomainFactorMass, PersistedUnitId.DomainFactorMass },
        { UnitId.DomainFactorForce, PersistedUnitId.DomainFactorForce },
        { UnitId.DomainFactorMomentOfForce, PersistedUnitId.DomainFactorMomentOfForce },
        { UnitId.DomainFactorJoltInLinearMotion, PersistedUnitId.DomainFactorJoltInLinearMotion },
        { UnitId.DomainFactorLinearSingleMass, PersistedUnitId.DomainFactorLinearSingleMass },
        { UnitId.DomainFactorAngularSingleMass, PersistedUnitId.DomainFactorAngularSingleMass },
        { UnitId.DomainFactorLinearStiffness, PersistedUnitId.DomainFactorLinearStiffness },
        { UnitId.DomainFactorAngularStiffness, PersistedUnitId.DomainFactorAngularStiffness },
        { UnitId.DomainFactorLinearDamping, PersistedUnitId.DomainFactorLinearDamping },
        { UnitId.DomainFactorAngularDamping, PersistedUnitId.DomainFactorAngularDamping },
        { UnitId.DomainFactorLength, PersistedUnitId.DomainFactorLength },
        { UnitId.DomainFactorLengthInMicrometer, PersistedUnitId.DomainFactorLengthInMicrometer },
        { UnitId.DomainFactorPressure, PersistedUnitId.DomainFactorPressure },
        { UnitId.DomainFactorAngle, PersistedUnitId.DomainFactorAngle },
        { UnitId.DomainFactorAngularMomentum, PersistedUnitId.DomainFactorAngularMomentum },
        { UnitId.DomainFactorAngularVelocity, PersistedUnitId.DomainFactorAngularVelocity },
        { UnitId.DomainFactorAngularAcceleration, PersistedUnitId.DomainFactorAngularAcceleration },
        { UnitId.DomainFactorTorqueThermalLimit, PersistedUnitId.DomainFactorTorqueThermalLimit },
        { UnitId.DomainFactorTorqueAverage, PersistedUnitId.DomainFactorTorqueAverage },
        { UnitId.DomainFactorTorqueMax, PersistedUnitId.DomainFactorTorqueMax },
        { UnitId.DomainFactorEfficientInertia, PersistedUnitId.DomainFactorEfficientInertia },
        { UnitId.DomainFactorEquivalentAccTorqLoad, PersistedUnitId.DomainFactorEquivalentAccTorqLoad },
        { UnitId.DomainFactorEquivalentAccTorqMotor, PersistedUnitId.DomainFactorEquivalentAccTorqMotor },
        { UnitId.DomainFactorMotorMoment, PersistedUnitId.DomainFactorMotorMoment },
        { UnitId.DomainFactorTemperature, PersistedUnitId.DomainFactorTemperature },
        { UnitId.DomainFactorPositiveTemperature, PersistedUnitId.DomainFactorPositiveTemperature },
        { UnitId.DomainFactorArea, PersistedUnitId.DomainFactorArea },
        { UnitId.DomainFactorDistLenInRotMotion, PersistedUnitId.DomainFactorDistLenInRotMotion },
        { UnitId.DomainFactorAcceleration, PersistedUnitId.DomainFactorAcceleration },
        { UnitId.DomainFactorDensityMass, PersistedUnitId.DomainFactorDensityMass },
        { UnitId.DomainFactorArbTForce, PersistedUnitId.DomainFactorArbTForce },
        { UnitId.DomainFactorMicroG, PersistedUnitId.DomainFactorMicroG },
        { UnitId.DomainFactorMilliG, PersistedUnitId.DomainFactorMilliG },
        { UnitId.DomainFactorTorque, PersistedUnitId.DomainFactorTorque },
        { UnitId.DomainFactorEnergy, PersistedUnitId.DomainFactorEnergy },
        { UnitId.DomainFactorPower, PersistedUnitId.DomainFactorPower },
        { UnitId.DomainFactorVelocity, PersistedUnitId.DomainFactorVelocity },
        { UnitId.DomainFactorCutTime, PersistedUnitId.DomainFactorCutTime },
        { UnitId.DomainFactorRampUpTime, PersistedUnitId.DomainFactorRampUpTime },
        { UnitId.DomainFactorTechLifeTimeInMinute, PersistedUnitId.DomainFactorTechLifeTimeInMinute },
        { UnitId.DomainFactorTechLifeTimeInHour, PersistedUnitId.DomainFactorTechLifeTimeInHour },
        { UnitId.DomainFactorTechLifeTimeInDay, PersistedUnitId.DomainFactorTechLifeTimeInDay },
        { UnitId.DomainFactorTechLifeTimeInYear, PersistedUnitId.DomainFactorTechLifeTimeInYear },
        { UnitId.DomainFactorCondition, PersistedUnitId.DomainFactorCondition },
        { UnitId.DomainFactorConditionDuration, PersistedUnitId.DomainFactorConditionDuration },
        { UnitId.DomainFactorConditionFraction, PersistedUnitId.DomainFactorConditionFraction },
        { UnitId.DomainFactorNumberCut, PersistedUnitId.DomainFactorNumberCut },
        { UnitId.DomainFactorOperatingTime, PersistedUnitId.DomainFactorOperatingTime },
        { UnitId.DomainFactorOperatingTimeFraction, PersistedUnitId.DomainFactorOperatingTimeFraction },
        { UnitId.DomainFactorOutputPower, PersistedUnitId.DomainFactorOutputPower },
        { UnitId.DomainFactorMaxOutputPower, PersistedUnitId.DomainFactorMaxOutputPower },
        { UnitId.DomainFactorOutputPowerRatioPeak, PersistedUnitId.DomainFactorOutputPowerRatioPeak },
        { UnitId.DomainFactorEnergyPerTime, PersistedUnitId.DomainFactorEnergyPerTime },
        { UnitId.DomainFactorTimePerRevolution, PersistedUnitId.DomainFactorTimePerRevolution },
        { UnitId.DomainFactorTimeOnCoefficient, PersistedUnitId.DomainFactorTimeOnCoefficient },
        { UnitId.DomainFactorTotalTime, PersistedUnitId.DomainFactorTotalTime },
        { UnitId.DomainFactorTotalTimeFraction, PersistedUnitId.DomainFactorTotalTimeFraction },
        { UnitId.DomainFactorCostMass, PersistedUnitId.DomainFactorCostMass },
        { UnitId.DomainFactorCostRate, PersistedUnitId.DomainFactorCostRate },
        { UnitId.DomainFactorCostPerEnergy, PersistedUnitId.DomainFactorCostPerEnergy },
        { UnitId.DomainFactorCostInCurrency, PersistedUnitId.DomainFactorCostInCurrency },
        { UnitId.DomainFactorTotalCostPerTime, PersistedUnitId.DomainFactorTotalCostPerTime },
        { UnitId.DomainFactorTotalCostPerMass, PersistedUnitId.DomainFactorTotalCostPerMass },
        { UnitId.DomainFactorCostRatePerMass, PersistedUnitId.DomainFactorCostRatePerMass },
        { UnitId.DomainFactorCO2EmissionMass, PersistedUnitId.DomainFactorCO2EmissionMass },
        { UnitId.DomainFactorCO2EmissionRate, PersistedUnitId.DomainFactorCO2EmissionRate },
        { UnitId.DomainFactorCO2EmissionPerEnergy, PersistedUnitId.DomainFactorCO2EmissionPerEnergy },
        { UnitId.DomainFactorCO2EmissionRatePerMass, PersistedUnitId.DomainFactorCO2EmissionRatePerMass },
        { UnitId.DomainFactorCurrent, PersistedUnitId.DomainFactorCurrent },
        { UnitId.DomainFactorVoltage, PersistedUnitId.DomainFactorVoltage },
        { UnitId.DomainFactorRatio, PersistedUnitId.DomainFactorRatio },
        { UnitId.DomainFactorFrequency, PersistedUnitId.DomainFactorFrequency },
        { UnitId.DomainFactorAbsoluteFhgFrequencyUnit, PersistedUnitId.DomainFactorAbsoluteFhgFrequencyUnit },
        { UnitId.DomainFactorRelativeFhgFrequencyUnit, PersistedUnitId.DomainFactorRelativeFhgFrequencyUnit },
        { UnitId.DomainFactorOperationsPerTime, PersistedUnitId.DomainFactorOperationsPerTime },
        { UnitId.DomainFactorInverseLength, PersistedUnitId.DomainFactorInverseLength },
        { UnitId.DomainFactorInverseMass, PersistedUnitId.DomainFactorInverseMass },
        { UnitId.DomainFactorTimeRate, PersistedUnitId.DomainFactorTimeRate },
        { UnitId.DomainFactorFrequencyRate, PersistedUnitId.DomainFactorFrequencyRate },
        { UnitId.DomainFactorVibrationVelocity, PersistedUnitId.DomainFactorVibrationVelocity },
        { UnitId.DomainFactorGeneralDimensionless, PersistedUnitId.DomainFactorGeneralDimensionless },
        { UnitId.PowerOfMetric, PersistedUnitId.PowerOfMetric },
        { UnitId.PowerOfImperial, PersistedUnitId.PowerOfImperial },
        { UnitId.PowerOfMillimeterInImperial, PersistedUnitId.PowerOfMillimeterInImperial },
        { UnitId.PowerOfResolver, PersistedUnitId.PowerOfResolver },
        { UnitId.PowerOfEncoderLine, PersistedUnitId.PowerOfEncoderLine },
        { UnitId.PowerOfFrequency, PersistedUnitId.PowerOfFrequency },
        { UnitId.PowerOfMomentOfInertia, PersistedUnitId.PowerOfMomentOfInertia },
        { UnitId.PowerOfPole, PersistedUnitId.PowerOfPole },
        { UnitId.PowerOfLength, PersistedUnitId.PowerOfLength },
        { UnitId.PowerOfMicroG, PersistedUnitId.PowerOfMicroG },
        { UnitId.PowerOfPressure, PersistedUnitId.PowerOfPressure },
        { UnitId.PowerOfTorque, PersistedUnitId.PowerOfTorque },
        { UnitId.PowerOfVelocity, PersistedUnitId.PowerOfVelocity },
        { UnitId.PowerOfAcceleration, PersistedUnitId.PowerOfAcceleration },
        { UnitId.PowerOfVelocityFieldbusPZD, PersistedUnitId.PowerOfVelocityFieldbusPZD },
        { UnitId.PowerOfVelocityFieldbusPROFIdrive, PersistedUnitId.PowerOfVelocityFieldbusPROFIdrive },
        { UnitId.PowerOfAccelerationFieldbusPZD, PersistedUnitId.PowerOfAccelerationFieldbusPZD },
        { UnitId.PowerOfAccelerationFieldbusPROFIdrive, PersistedUnitId.PowerOfAccelerationFieldbusPROFIdrive },
        { UnitId.PowerOfFreqFieldbusPZD, PersistedUnitId.PowerOfFreqFieldbusPZD },
        { UnitId.PowerOfFreqFieldbusPROFIdrive, PersistedUnitId.PowerOfFreqFieldbusPROFIdrive },
        { UnitId.PowerOfTimeFieldbusPROFIdrive, PersistedUnitId.PowerOfTimeFieldbusPROFIdrive },
        { UnitId.EncoderLineCount, PersistedUnitId.EncoderLineCount },
        { UnitId.DistanceLenInRotR, PersistedUnitId.DistanceLenInRotR },
        { UnitId.DistanceLenInMetric, PersistedUnitId.DistanceLenInMetric },
        { UnitId.DistanceLenInMicroMetric, PersistedUnitId.DistanceLenInMicroMetric },
        { UnitId.DistanceLenInImperial, PersistedUnitId.DistanceLenInImperial },
        { UnitId.DistanceLenInMillimeter, PersistedUnitId.DistanceLenInMillimeter },
        { UnitId.DistanceLenInInch, PersistedUnitId.DistanceLenInInch },
        { UnitId.DistanceLenInRevolution, PersistedUnitId.DistanceLenInRevolution },
        { UnitId.Mass, PersistedUnitId.Mass },
        { UnitId.MassInKg, PersistedUnitId.MassInKg },
        { UnitId.MassInG, PersistedUnitId.MassInG },
        { UnitId.MassInMg, PersistedUnitId.MassInMg },
        { UnitId.MassInUg, PersistedUnitId.MassInUg },
        { UnitId.MassInLb, PersistedUnitId.MassInLb },
        { UnitId.MassInOz, PersistedUnitId.MassInOz },
        { UnitId.MassInTon, PersistedUnitId.MassInTon },
        { UnitId.MassInShortTon, PersistedUnitId.MassInShortTon },
        { UnitId.Time, PersistedUnitId.Time },
        { UnitId.TimeInS, PersistedUnitId.TimeInS },
        { UnitId.TimeInMS, PersistedUnitId.TimeInMS },
        { UnitId.TimeInUS, PersistedUnitId.TimeInUS },
        { UnitId.TimeInH, PersistedUnitId.TimeInH },
        { UnitId.TimeInD, PersistedUnitId.TimeInD },
        { UnitId.TimeInY, PersistedUnitId.TimeInY },
        { UnitId.AngleRad, PersistedUnitId.AngleRad },
        { UnitId.AngleMilliRad, PersistedUnitId.AngleMilliRad },
        { UnitId.AngleDeg, PersistedUnitId.AngleDeg },
        { UnitId.MomentOfInertia, PersistedUnitId.MomentOfInertia },
        { UnitId.MomentOfInertiaInKgM2, PersistedUnitId.MomentOfInertiaInKgM2 },
        { UnitId.MomentOfInertiaInKgCm2, PersistedUnitId.MomentOfInertiaInKgCm2 },
        { UnitId.MomentOfInertiaInLbFt2, PersistedUnitId.MomentOfInertiaInLbFt2 },
        { UnitId.CurrentAMPS, PersistedUnitId.CurrentAMPS },
        { UnitId.Voltage, PersistedUnitId.Voltage },
        { UnitId.VoltageInV, PersistedUnitId.VoltageInV },
        { UnitId.VoltageInMV, PersistedUnitId.VoltageInMV },
        { UnitId.VoltageInLN, PersistedUnitId.VoltageInLN },
        { UnitId.TemperatureInCelsius, PersistedUnitId.TemperatureInCelsius },
        { UnitId.Torque, PersistedUnitId.Torque },
        { UnitId.TorqueNM, PersistedUnitId.TorqueNM },
        { UnitId.TorqueInOz, PersistedUnitId.TorqueInOz },
        { UnitId.TorqueInFtLb, PersistedUnitId.TorqueInFtLb },
        { UnitId.TorqueInNMM, PersistedUnitId.TorqueInNMM },
        { UnitId.TorqueInIpo, PersistedUnitId.TorqueInIpo },
        { UnitId.TorqueInPpo, PersistedUnitId.TorqueInPpo },
        { UnitId.Force, PersistedUnitId.Force },
        { UnitId.ForceInKN, PersistedUnitId.ForceInKN },
        { UnitId.ForceInN, PersistedUnitId.ForceInN },
        { UnitId.ForceInLbForce, PersistedUnitId.ForceInLbForce },
        { UnitId.VelocityRPM, PersistedUnitId.VelocityRPM },
        { UnitId.VelocityMPS, PersistedUnitId.VelocityMPS },
        { UnitId.VelocityFPS, PersistedUnitId.VelocityFPS },
        { UnitId.VelocityFPM, PersistedUnitId.VelocityFPM },
        { UnitId.Acceleration, PersistedUnitId.Acceleration },
        { UnitId.AccelerationMPS2, PersistedUnitId.AccelerationMPS2 },
        { UnitId.AccelerationFPS2, PersistedUnitId.AccelerationFPS2 },
        { UnitId.SingleMassLinear, PersistedUnitId.SingleMassLinear },
        { UnitId.SingleMassLinearInKg, PersistedUnitId.SingleMassLinearInKg },
        { UnitId.SingleMassLinearInG, PersistedUnitId.SingleMassLinearInG },
        { UnitId.SingleMassLinearInMg, PersistedUnitId.SingleMassLinearInMg },
        { UnitId.SingleMassLinearInUg, PersistedUnitId.SingleMassLinearInUg },
        { UnitId.SingleMassLinearInLb, PersistedUnitId.SingleMassLinearInLb },
        { UnitId.SingleMassLinearInOz, PersistedUnitId.SingleMassLinearInOz },
        { UnitId.SingleMassLinearInTon, PersistedUnitId.SingleMassLinearInTon },
        { UnitId.SingleMassLinearInShortTon, PersistedUnitId.SingleMassLinearInShortTon },
        { UnitId.SingleMassAngular, PersistedUnitId.SingleMassAngular },
        { UnitId.SingleMassAngularInKgM2, PersistedUnitId.SingleMassAngularInKgM2 },
        { UnitId.SingleMassAngularInKgCm2, PersistedUnitId.SingleMassAngularInKgCm2 },
        { UnitId.SingleMassAngularInLbFt2, PersistedUnitId.SingleMassAngularInLbFt2 },
        { UnitId.Power, PersistedUnitId.Power },
        { UnitId.PowerInW, PersistedUnitId.PowerInW },
        { UnitId.PowerInKW, PersistedUnitId.PowerInKW },
        { UnitId.PowerInMW, PersistedUnitId.PowerInMW },
        { UnitId.PowerInHP, PersistedUnitId.PowerInHP },
        { UnitId.PowerInMilliHP, PersistedUnitId.PowerInMilliHP },
        { UnitId.Energy, PersistedUnitId.Energy },
        { UnitId.EnergyInJ, PersistedUnitId.EnergyInJ },
        { UnitId.EnergyInWs, PersistedUnitId.EnergyInWs },
        { UnitId.EnergyInKWs, PersistedUnitId.EnergyInKWs },
        { UnitId.EnergyInEvPerZe, PersistedUnitId.EnergyInEvPerZe },
        { UnitId.EnergyInWhr, PersistedUnitId.EnergyInWhr },
        { UnitId.EnergyInKWhr, PersistedUnitId.EnergyInKWhr },
        { UnitId.EnergyInMWhr, PersistedUnitId.EnergyInMWhr },
        { UnitId.TimePerRevolutionInS, PersistedUnitId.TimePerRevolutionInS },
        { UnitId.TimePerRevolutionInMS, PersistedUnitId.TimePerRevolutionInMS },
        { UnitId.TimePerRevolutionInUS, PersistedUnitId.TimePerRevolutionInUS },
        { UnitId.Cost, PersistedUnitId.Cost },
        { UnitId.CostInKg, PersistedUnitId.CostInKg },
        { UnitId.CostInG, PersistedUnitId.CostInG },
        { UnitId.CostInMg, PersistedUnitId.CostInMg },
        { UnitId.CostInUg, PersistedUnitId.CostInUg },
        { UnitId.CostInLb, PersistedUnitId.CostInLb },
        { UnitId.CostInOz, PersistedUnitId.CostInOz },
        { UnitId.CostInTon, PersistedUnitId.CostInTon },
        { UnitId.CostInShortTon, PersistedUnitId.CostInShortTon },
        { UnitId.CostInCurrency, PersistedUnitId.CostInCurrency },
        { UnitId.TotalCosts, PersistedUnitId.TotalCosts },
        { UnitId.TotalCostsInCurrency, PersistedUnitId.TotalCostsInCurrency },
        { UnitId.CO2EmissionInKg, PersistedUnitId.CO2EmissionInKg },
        { UnitId.CO2EmissionInG, PersistedUnitId.CO2EmissionInG },
        { UnitId.CO2EmissionInMg, PersistedUnitId.CO2EmissionInMg },
        { UnitId.CO2EmissionInUg, PersistedUnitId.CO2EmissionInUg },
        { UnitId.CO2EmissionInLb, PersistedUnitId.CO2EmissionInLb },
        { UnitId.CO2EmissionInOz, PersistedUnitId.CO2EmissionInOz },
        { UnitId.CO2EmissionInTon, PersistedUnitId.CO2EmissionInTon },
        { UnitId.CO2EmissionInShortTon, PersistedUnitId.CO2EmissionInShortTon },
        { UnitId.FrequencyInHz, PersistedUnitId.FrequencyInHz },
    };

    /// <summary>
    /// Reverse lookup built once, when the class is first used, by swapping key and value of every
    /// entry in unitToPersisted. Static field initializers run in declaration order, so this field
    /// must stay below unitToPersisted; declared above it, the source would still be null and type
    /// initialization would fail. ToDictionary throws if two UnitIds share one PersistedUnitId,
    /// which keeps the pairs one-to-one, and a repeated UnitId key above already throws from the
    /// collection initializer. Either failure shows up as TypeInitializationException on the first
    /// call to any method of this class.
    /// </summary>
    private static readonly Dictionary<PersistedUnitId, UnitId> persistedToUnit = unitToPersisted.ToDictionary(
        kvp => kvp.Value,
        kvp => kvp.Key);

    /// <summary>
    /// Converts a `<see cref="UnitId" />` to its persisted equivalent.
    /// </summary>
    /// <param name="source">The `<see cref="UnitId" />` to convert.</param>
    /// <returns>The persisted `<see cref="PersistedUnitId" />` equivalent of the specified `<see cref="UnitId" />`.</returns>
    public static PersistedUnitId ToPersisted(this UnitId source)
    {
        // A listed unit returns its persisted counterpart; for example, UnitId.TorqueNM gives
        // PersistedUnitId.TorqueNM. Lookup goes through the dictionary, so the grouping and order
        // of the table entries only serve readability and do not affect the result.
        if (unitToPersisted.TryGetValue(source, out var target)) return target;

        // Any value with no table entry ends here, including an integer cast to UnitId that names
        // no member. Throwing instead of returning Undefined keeps an unmapped unit from being
        // saved as some other unit. Any new UnitId that has to be saved therefore needs its own
        // pair in the table, and then the reverse direction picks it up automatically.
        throw new UnreachableException($"Unknown enum value: {source}");
    }

    /// <summary>
    /// Converts a persisted unit identifier to its corresponding unit identifier.
    /// </summary>
    /// <param name="source">The persisted unit identifier to convert.</param>
    /// <returns>The corresponding unit identifier.</returns>
    public static UnitId ToDomain(this PersistedUnitId source)
    {
        // Uses the derived reverse table, so every persisted value that ToPersisted(UnitId) can
        // produce maps back to the UnitId it came from. For example, PersistedUnitId.MassInLb
        // reads back as UnitId.MassInLb, and PersistedUnitId.Undefined reads back as
        // UnitId.Undefined.
        if (persistedToUnit.TryGetValue(source, out var target)) return target;

        // A persisted value with no table entry throws here instead of loading as Undefined. Such
        // a value could be, for example, a stored number that matches no listed member. Because of
        // this, a bad stored unit is noticed at load time and not later, when the value is shown
        // or converted.
        throw new UnreachableException($"Unknown enum value: {source}");
    }

    /// <summary>
    ///     Converts NumericInputValue to PersistedConverterNumericInputValue by taking over the domain value and
    ///     the persisted equivalent of the user unit ID.
    /// </summary>
    public static PersistedConverterNumericInputValue ToPersisted(this NumericInputValue source)
    {
        // Null guard first, so a null value fails with ArgumentNullException before the unit
        // lookup is attempted.
        ArgumentNullException.ThrowIfNull(source);

        return new PersistedConverterNumericInputValue
        {
            DomainValue = source.DomainValue,
            UserUnitId = source.UserUnitId.ToPersisted(),
        };
    }

    /// <summary>
    ///     Converts PersistedConverterNumericInputValue back to NumericInputValue.
    ///     Since the unit group, constraints and read-only state are model specific, they are passed in by the caller.
    /// </summary>
    public static NumericInputValue ToDomain(
        this PersistedConverterNumericInputValue source,
        UnitGroupId unitGroupId,
        double? minValue,
        double? maxValue,
        bool isReadOnly)
    {
        // Null guard first, matching the saving direction: a null persisted value is treated as a
        // caller error, not as an absent value.
        ArgumentNullException.ThrowIfNull(source);

        // The constructor arguments are positional, in the order value, user unit, unit group,
        // minimum, maximum, read-only. Because minValue and maxValue are both double?, swapping
        // them would still compile. Continuing the example, DomainValue 1500 with
        // PersistedUnitId.VelocityRPM comes back as 1500 with UnitId.VelocityRPM, together with
        // whatever group, limits and read-only flag the caller passes. Null limits are forwarded
        // unchanged.
        return new NumericInputValue(
            source.DomainValue,
            source.UserUnitId.ToDomain(),
            unitGroupId,
            minValue,
            maxValue,
            isReadOnly);
    }
}
