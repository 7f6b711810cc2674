/*
 * Converts between the linear-motor domain enums and records and their persisted data-model forms
 * in both directions. Each enum has a non-nullable overload that maps member by member and a
 * nullable overload that turns null into null and otherwise calls the non-nullable one. The
 * dimensioning-specification conversions reuse these enum mappings for their nested fields.
 */
using System.Diagnostics;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.Infrastructure.Interfaces.Persistence.LinearMotor.DataModels;

namespace Shared.Motor.Infrastructure.Persistence.LinearMotor;

public static class LinearMotorPersistenceMapper
{
    /// <summary>
    /// For example, a null cooling method returns null, while WaterCooling is handed on to the
    /// non-nullable overload.
    /// </summary>
    public static CoolingMethodLinearMotor? ToDomain(this PersistedCoolingMethodLinear? source)
    {
        if (!source.HasValue)
        {
            return default;
        }

        return source.Value.ToDomain();
    }

    /// <summary>
    /// Members are matched by name, not by numeric value, so the two enums may number their members
    /// differently. Any value outside the named cases, for example one cast from an unknown
    /// integer, throws UnreachableException.
    /// </summary>
    public static CoolingMethodLinearMotor ToDomain(this PersistedCoolingMethodLinear source)
    {
        return source switch
        {
            PersistedCoolingMethodLinear.WaterCooling => CoolingMethodLinearMotor.WaterCooling,
            PersistedCoolingMethodLinear.SelfCooling => CoolingMethodLinearMotor.SelfCooling,
            _ => throw new UnreachableException($"Unknown enum value: {source}"),
        };
    }

    public static PersistedCoolingMethodLinear? ToPersisted(this CoolingMethodLinearMotor? source)
    {
        if (!source.HasValue)
        {
            return default;
        }

        return source.Value.ToPersisted();
    }

    public static PersistedCoolingMethodLinear ToPersisted(this CoolingMethodLinearMotor source)
    {
        return source switch
        {
            CoolingMethodLinearMotor.WaterCooling => PersistedCoolingMethodLinear.WaterCooling,
            CoolingMethodLinearMotor.SelfCooling => PersistedCoolingMethodLinear.SelfCooling,
            _ => throw new UnreachableException($"Unknown enum value: {source}"),
        };
    }

    public static SecondarySectionConfiguration? ToDomain(this PersistedSecondarySectionConfig? source)
    {
        if (!source.HasValue)
        {
            return default;
        }

        return source.Value.ToDomain();
    }

    /// <summary>
    /// Same pattern as the cooling-method mapping: Standard and StandardWithExtension map one to
    /// one, and anything else throws.
    /// </summary>
    public static SecondarySectionConfiguration ToDomain(this PersistedSecondarySectionConfig source)
    {
        return source switch
        {
            PersistedSecondarySectionConfig.Standard => SecondarySectionConfiguration.Standard,
            PersistedSecondarySectionConfig.StandardWithExtension => SecondarySectionConfiguration.StandardWithExtension,
            _ => throw new UnreachableException($"Unknown enum value: {source}"),
        };
    }

    public static PersistedSecondarySectionConfig? ToPersisted(this SecondarySectionConfiguration? source)
    {
        if (!source.HasValue)
        {
            return default;
        }

        return source.Value.ToPersisted();
    }

    public static PersistedSecondarySectionConfig ToPersisted(this SecondarySectionConfiguration source)
    {
        return source switch
        {
            SecondarySectionConfiguration.Standard => PersistedSecondarySectionConfig.Standard,
            SecondarySectionConfiguration.StandardWithExtension => PersistedSecondarySectionConfig.StandardWithExtension,
            _ => throw new UnreachableException($"Unknown enum value: {source}"),
        };
    }

    /// <summary>
    /// Only the two enum fields are converted; the flags, the traversing distance and the air gap
    /// are copied unchanged.
    /// </summary>
    public static PersistedLinearDimSpecs ToPersisted(this LinearMotorDimSpecs source)
    {
        return new(
            source.CoolingMethod.ToPersisted(),
            source.PrecisionCoolerNeeded,
            source.MaxTraversingDistance,
            source.SecondarySectionConfig.ToPersisted(),
            source.HeatsinkProfilesNeeded,
            source.AirGap);
    }

    /// <summary>
    /// A null record gives null rather than a record filled with defaults, so callers must handle a
    /// missing specification.
    /// </summary>
    public static LinearMotorDimSpecs? ToDomain(this PersistedLinearDimSpecs? source)
    {
        if (source is null)
        {
            return null;
        }

        return new(
            source.CoolingMethod.ToDomain(),
            source.PrecisionCoolerNeeded,
            source.MaxTraversingDistance,
            source.SecondarySectionConfig.ToDomain(),
            source.HeatsinkProfilesNeeded,
            source.AirGap);
    }
}
