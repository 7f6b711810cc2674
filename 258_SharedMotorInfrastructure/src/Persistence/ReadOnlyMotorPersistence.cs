/*
 * Reads the motor selection settings stored on a SizerMotor from an IReadOnlyPropertyPersistence,
 * each getter mapping to one string key except the simple-selection load factors, which combine
 * four keys. No state beyond the injected store is held, and calls may come in any order. Getters
 * with nullable return types pass an absent value through as null. The non-nullable ones
 * substitute a fallback instead: false for flags, the enum's zero value, 24 operating time,
 * RatedForce sorting, an empty name or a cable length of 3.
 */
using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Motor.Infrastructure.Interfaces.Persistence;
using Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Shared.Motor.Infrastructure.Persistence;

public class ReadOnlyMotorPersistence : IReadOnlyMotorPersistence
{
    /// <summary>
    /// This is the only dependency; every getter reads through it and none writes back.
    /// </summary>
    private IReadOnlyPropertyPersistence ReadOnlyPropertyPersistence { get; }

    public ReadOnlyMotorPersistence(IReadOnlyPropertyPersistence readOnlyPropertyPersistence)
    {
        ReadOnlyPropertyPersistence = readOnlyPropertyPersistence;
    }

    /// <summary>
    /// Reads the OrdNmb_Basetype key, while GetSelectedBaseTypeOrderNumberRaw reads a different
    /// key, DataIdOrderNumberBaseType, so the two can return different strings.
    /// </summary>
    public string? GetSelectedBaseTypeOrderNumber(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadString(sizerMotor, "OrdNmb_Basetype");
    }

    public string? GetBaseTypeShortOptions(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadString(sizerMotor, "DataIdShortOptionsBaseType");
    }

    public string? GetSelectedBaseTypeOrderNumberRaw(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadString(sizerMotor, "DataIdOrderNumberBaseType");
    }

    public string? GetSelectedBaseTypeProductFamily(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadString(sizerMotor, "ProdFam_Basetype");
    }

    public int GetDailyOperatingTime(SizerMotor sizerMotor)
    {
        // A missing DailyOperatingTime reads as 24, while a stored value, including 0 or a
        // negative one, is returned unchanged.
        return ReadOnlyPropertyPersistence.ReadInt(sizerMotor, "DailyOperatingTime") ?? 24;
    }

    public bool GetOperatingFrequencyOverride(SizerMotor sizerMotor)
    {
        // Override flags read as false when unset, while GetOperatingFrequencyValue and
        // GetRequiredServiceFactor return null, so an override can read as off while a value is
        // still stored.
        return ReadOnlyPropertyPersistence.ReadBool(sizerMotor, "RequiredOperatingFrequencyOverride") ?? false;
    }

    public bool GetServiceFactorOverride(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadBool(sizerMotor, "RequiredServiceFactorOverride") ?? false;
    }

    public SZDouble? GetOperatingFrequencyValue(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadSZDouble(sizerMotor, "RequiredOperatingFrequency");
    }

    public SZDouble? GetRequiredServiceFactor(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadSZDouble(sizerMotor, "RequiredServiceFactor");
    }

    public bool IsGearedMotor(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadBool(sizerMotor, "IsGeared") ?? false;
    }
    /// <summary>
    /// Left nullable, unlike IsGearedMotor, so callers can tell a flag that was never stored from
    /// an explicit false.
    /// </summary>
    public bool? GetIsBrakeRequired(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadBool(sizerMotor, "BrakeRequiredFlag");
    }

    public bool? GetDynamicBrakeCheckSelected(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadBool(sizerMotor, "DynamicBrakeCheck");
    }

    public PersistedGearLubricant? GetRequiredGearLubricant(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedGearLubricant>(sizerMotor, "GearLubricant");
    }

    public PersistedOutputSide GetOutputSide(SizerMotor sizerMotor)
    {
        // A missing value falls back to the enum's zero value, so callers cannot tell an unset
        // output side from one stored as that member.
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedOutputSide>(sizerMotor, "RequiredOutputSide") ?? default;
    }
    
    public PersistedMountingPositions GetMountingPosition(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedMountingPositions>(sizerMotor, "RequiredMountingPosition") ?? default;
    }

    public PersistedGearBoxRating? GetGearBoxRating(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedGearBoxRating>(sizerMotor, "GearBoxRating");
    }

    public PersistedGearboxType? GetGearboxType(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedGearboxType>(sizerMotor, "RequiredGearboxType");
    }

    public GearboxCoupling? GetGearboxCoupling(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<GearboxCoupling>(sizerMotor, "GearboxCoupling");
    }

    /// <summary>
    /// Returns the flag stored under the RequiredMonorail key, or false when it is absent.
    /// </summary>
    public bool GetDesignAccordingToVDI(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadBool(sizerMotor, "RequiredMonorail") ?? false;
    }

    /// <summary>
    /// Unstored sorting defaults to rated force, the same value the linear default settings
    /// write.
    /// </summary>
    public PersistedSortingCriteria GetBaseTypeListSortingCriteria(SizerMotor sizerMotor)
    {
        // Both the read fallback here and the linear default writer use RatedForce; changing one
        // without the other makes a fresh motor sort differently before and after defaults are
        // written.
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedSortingCriteria>(sizerMotor, "BaseTypeListSortingCriteria") ?? PersistedSortingCriteria.RatedForce;
    }
    
    public PersistedEfficiencyClass? GetRequiredEnergyEfficiency(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedEfficiencyClass>(sizerMotor, "RequiredEnergyEfficiency");
    }

    public PersistedPoleSpeedFrequencySelection? GetPoleSpeedFrequencySelection(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedPoleSpeedFrequencySelection>(sizerMotor, "PoleSpeedFrequencySelection");
    }

    public PersistedWindingsSelection? GetWindingsSelection(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedWindingsSelection>(sizerMotor, "WindingsSelection");
    }

    public PersistedTemperatureClass? GetTemperatureClass(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedTemperatureClass>(sizerMotor, "TemperatureClass");
    }

    public PersistedSpeedRange? GetRequiredSpeedRange(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedSpeedRange>(sizerMotor, "SpeedRange");
    }

    public PersistedInverterMounting? GetInverterMounting(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedInverterMounting>(sizerMotor, "InverterMounting");
    }

    /// <summary>
    /// Uses the same enum type as GetInverterMounting but a separate key,
    /// InverterMountingOfProduct, so the two values are stored and read independently.
    /// </summary>
    public PersistedInverterMounting? GetInverterMountingOfProduct(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedInverterMounting>(sizerMotor, "InverterMountingOfProduct");
    }

    public PersistedPulseFrequency? GetPulseFrequency(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedPulseFrequency>(sizerMotor, "PulseFrequency");
    }

    public PersistedDaisyChain? GetDaisyChainSupply(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedDaisyChain>(sizerMotor, "DaisyChainSupply");
    }
    
    public PersistedOptimizedFor? GetOptimizedFor(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedOptimizedFor>(sizerMotor, "ReluctanceOptimizedFor");
    }

    public PersistedConnection? GetConnectionType(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedConnection>(sizerMotor, "MotorConnection");
    }

    /// <summary>
    /// Like the output side and mounting position, a missing MotorSolution becomes the enum's zero
    /// value instead of null.
    /// </summary>
    public MotorSolution GetMotorSolution(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<MotorSolution>(sizerMotor, "MotorSolution") ??
               default;
    }

    /// <summary>
    /// Returns the four simple-selection factors only as a complete set; all four keys are always
    /// read before the check.
    /// </summary>
    public PersistedSimpleLoadFactors? GetLoadFactorsForSimpleSelection(SizerMotor sizerMotor)
    {
        SZDouble? baseloadSpeedFactor = ReadOnlyPropertyPersistence.ReadSZDouble(sizerMotor, "SimpleSelection_BaseloadSpeedFactor");
        SZDouble? baseloadTorqueFactor = ReadOnlyPropertyPersistence.ReadSZDouble(sizerMotor, "SimpleSelection_BaseloadTorqueFactor");
        SZDouble? overloadSpeedFactor = ReadOnlyPropertyPersistence.ReadSZDouble(sizerMotor, "SimpleSelection_OverloadSpeedFactor");
        SZDouble? overloadTorqueFactor = ReadOnlyPropertyPersistence.ReadSZDouble(sizerMotor, "SimpleSelection_OverloadTorqueFactor");

        // If any single factor is missing, for example three stored and the overload torque factor
        // absent, the whole result is null rather than a partly filled object.
        if (!baseloadSpeedFactor.HasValue ||
            !baseloadTorqueFactor.HasValue ||
            !overloadSpeedFactor.HasValue ||
            !overloadTorqueFactor.HasValue)
        {
            return null;
        }
        
        // Arguments are passed in the order baseload speed, baseload torque, overload speed,
        // overload torque.
        return new PersistedSimpleLoadFactors(
            baseloadSpeedFactor.Value,
            baseloadTorqueFactor.Value,
            overloadSpeedFactor.Value,
            overloadTorqueFactor.Value);
    }

    public bool? GetOverloadChangeable(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadBool(sizerMotor, "SimpleSelection_OverloadChangeable");
    }

    public SZDouble? GetInertiaRatioLimit(SizerMotor sizerMotor)
    {
        SZDouble? value = ReadOnlyPropertyPersistence.ReadSZDouble(sizerMotor, "InertiaRatioLimit");
        // A stored limit of 0 or below reads as null. With no stored value, value?.Value is null,
        // the lifted comparison null <= 0 is false, and the null value is returned as is. Example:
        // a stored 0 or -2 gives null, while a stored 5 gives 5.
        return value?.Value <= 0 ? null : value;
    }

    public SZDouble GetAssumedMotorCableLength(SizerMotor sizerMotor)
    {
        SZDouble? cableLength = ReadOnlyPropertyPersistence.ReadSZDouble(sizerMotor, "AssumedMotorCableLength");
        // Both a missing and a non-positive length fall back to 3, so a stored 0 or -1 reads as 3,
        // while a stored 10 reads as 10.
        if (cableLength == null || cableLength.Value.Value <= 0)
        {
            return new SZDouble(3);
        }
        
        return cableLength.Value;
    }

    public bool? GetOptimalGearRatioOnly(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadBool(sizerMotor, "OptimalGearRatioOnly");
    }
    
    public IReadOnlyList<PersistedInertiaClass>? GetInertiaClasses(SizerMotor sizerMotor)
    {
        // Enum lists are passed through as the store returns them, null when absent; no empty-list
        // fallback is applied here.
        return ReadOnlyPropertyPersistence.ReadEnumList<PersistedInertiaClass>(sizerMotor, "InertiaClasses");
    }
    
    public IReadOnlyList<PersistedRatedSpeed>? GetRatedSpeeds(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadEnumList<PersistedRatedSpeed>(sizerMotor, "RatedSpeeds");
    }

    public IReadOnlyList<PersistedCoolingMethod>? GetCoolingMethods(SizerMotor sizerMotor)
    {
        return ReadOnlyPropertyPersistence.ReadEnumList<PersistedCoolingMethod>(sizerMotor, "CoolingMethods");
    }

    public string GetDeviceName(SizerMotor sizerMotor)
    {
        // A missing name yields an empty string, never null.
        return ReadOnlyPropertyPersistence.ReadString(sizerMotor, "Name") ?? string.Empty;
    }
    
    public bool IsDriveSystemCustomBrakingResistorSelected(SizerMotor sizerMotor)
    {
        // A missing custom braking resistor flag reads as false.
        return ReadOnlyPropertyPersistence.ReadBool(sizerMotor, 
            "DriveSystemBrakingResistorCustomSolution") ?? false;
    }
}
