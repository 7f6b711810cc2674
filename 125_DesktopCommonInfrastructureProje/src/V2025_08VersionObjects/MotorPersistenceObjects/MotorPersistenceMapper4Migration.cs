/*
 * Converts inertia class, rated speed and cooling method values between the persisted enums and
 * the domain enums, in both directions. Every conversion is an extension method. Each nullable
 * overload passes null through and otherwise calls the non-nullable overload of the same name,
 * which maps member to member in a switch. Members are matched by name, not by numeric value, so
 * the two enum types may number their members differently. A value with no arm, such as an integer
 * cast to the enum, throws UnreachableException.
 */
using System.Diagnostics;
using Shared.Motor.DomainModel;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.MotorPersistenceObjects;

public static class MotorPersistenceMapper4Migration
{
    /// <summary>
    /// source.Value is the non-nullable enum, so this call resolves to the switch overload below
    /// and does not recurse.
    /// </summary>
    public static InertiaClass? ToDomain(this PersistedInertiaClass? source)
        => source.HasValue ? source.Value.ToDomain() : null;

    /// <summary>
    /// Has five arms; for example, PersistedInertiaClass.Compact gives InertiaClass.Compact. A
    /// member added to either enum needs an arm here and in ToPersisted, or converting it throws.
    /// </summary>
    public static InertiaClass ToDomain(this PersistedInertiaClass source)
    {
        return source switch
        {
            PersistedInertiaClass.Unknown => InertiaClass.Unknown,
            PersistedInertiaClass.Any => InertiaClass.Any,
            PersistedInertiaClass.HighDynamicLowInertia => InertiaClass.HighDynamicLowInertia,
            PersistedInertiaClass.Compact => InertiaClass.Compact,
            PersistedInertiaClass.HighInertia => InertiaClass.HighInertia,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Null stays null; any other value goes through the switch overload below.
    /// </summary>
    public static PersistedInertiaClass? ToPersisted(this InertiaClass? source)
        => source.HasValue ? source.Value.ToPersisted() : null;

    public static PersistedInertiaClass ToPersisted(this InertiaClass source)
    {
        return source switch
        {
            InertiaClass.Unknown => PersistedInertiaClass.Unknown,
            InertiaClass.Any => PersistedInertiaClass.Any,
            InertiaClass.HighDynamicLowInertia => PersistedInertiaClass.HighDynamicLowInertia,
            InertiaClass.Compact => PersistedInertiaClass.Compact,
            InertiaClass.HighInertia => PersistedInertiaClass.HighInertia,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }
    
    /// <summary>
    /// Null stays null; any other value goes through the switch overload.
    /// </summary>
    public static RatedSpeed? ToDomain(this PersistedRatedSpeed? source)
        => source.HasValue ? source.Value.ToDomain() : null;

    /// <summary>
    /// Has nine arms covering Unknown, Any and seven fixed speeds; for example,
    /// PersistedRatedSpeed.Rpm1500 maps to RatedSpeed.Rpm1500.
    /// </summary>
    public static RatedSpeed ToDomain(this PersistedRatedSpeed source)
    {
        return source switch
        {
            PersistedRatedSpeed.Unknown => RatedSpeed.Unknown,
            PersistedRatedSpeed.Any => RatedSpeed.Any,
            PersistedRatedSpeed.Rpm750 => RatedSpeed.Rpm750,
            PersistedRatedSpeed.Rpm1000 => RatedSpeed.Rpm1000,
            PersistedRatedSpeed.Rpm1500 => RatedSpeed.Rpm1500,
            PersistedRatedSpeed.Rpm2000 => RatedSpeed.Rpm2000,
            PersistedRatedSpeed.Rpm3000 => RatedSpeed.Rpm3000,
            PersistedRatedSpeed.Rpm4500 => RatedSpeed.Rpm4500,
            PersistedRatedSpeed.Rpm6000 => RatedSpeed.Rpm6000,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Reverse direction of the nullable mapping: null in gives null out.
    /// </summary>
    public static PersistedRatedSpeed? ToPersisted(this RatedSpeed? source)
        => source.HasValue ? source.Value.ToPersisted() : null;

    public static PersistedRatedSpeed ToPersisted(this RatedSpeed source)
    {
        return source switch
        {
            RatedSpeed.Unknown => PersistedRatedSpeed.Unknown,
            RatedSpeed.Any => PersistedRatedSpeed.Any,
            RatedSpeed.Rpm750 => PersistedRatedSpeed.Rpm750,
            RatedSpeed.Rpm1000 => PersistedRatedSpeed.Rpm1000,
            RatedSpeed.Rpm1500 => PersistedRatedSpeed.Rpm1500,
            RatedSpeed.Rpm2000 => PersistedRatedSpeed.Rpm2000,
            RatedSpeed.Rpm3000 => PersistedRatedSpeed.Rpm3000,
            RatedSpeed.Rpm4500 => PersistedRatedSpeed.Rpm4500,
            RatedSpeed.Rpm6000 => PersistedRatedSpeed.Rpm6000,
            _ => throw new UnreachableException($"Unknown enum value: {source}")           
        };
    }

    /// <summary>
    /// Null passes through; values go to the eleven-arm switch below.
    /// </summary>
    public static CoolingMethod? ToDomain(this PersistedCoolingMethod? source)
        => source.HasValue ? source.Value.ToDomain() : null;

    /// <summary>
    /// Has eleven arms: UNKNOWN, five cooling methods and a NotAvailable counterpart for each of
    /// those five. A NotAvailable member stays NotAvailable; for example, WaterCoolingNotAvailable
    /// maps to WaterCoolingNotAvailable.
    /// </summary>
    public static CoolingMethod ToDomain(this PersistedCoolingMethod source)
    {
        return source switch
        {
            PersistedCoolingMethod.UNKNOWN => CoolingMethod.UNKNOWN,
            PersistedCoolingMethod.ForceVentilated => CoolingMethod.ForceVentilated,
            PersistedCoolingMethod.SelfVentilated => CoolingMethod.SelfVentilated,
            PersistedCoolingMethod.WaterCooling => CoolingMethod.WaterCooling,
            PersistedCoolingMethod.NaturalCooling => CoolingMethod.NaturalCooling,
            PersistedCoolingMethod.OpenCircuitVentilation => CoolingMethod.OpenCircuitVentilation,
            PersistedCoolingMethod.ForceVentilatedNotAvailable => CoolingMethod.ForceVentilatedNotAvailable,
            PersistedCoolingMethod.SelfVentilatedNotAvailable => CoolingMethod.SelfVentilatedNotAvailable,
            PersistedCoolingMethod.WaterCoolingNotAvailable => CoolingMethod.WaterCoolingNotAvailable,
            PersistedCoolingMethod.NaturalCoolingNotAvailable => CoolingMethod.NaturalCoolingNotAvailable,
            PersistedCoolingMethod.OpenCircuitVentilationNotAvailable => CoolingMethod.OpenCircuitVentilationNotAvailable,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Null in gives null out; otherwise the switch below decides.
    /// </summary>
    public static PersistedCoolingMethod? ToPersisted(this CoolingMethod? source)
        => source.HasValue ? source.Value.ToPersisted() : null;

    public static PersistedCoolingMethod ToPersisted(this CoolingMethod source)
    {
        return source switch
        {
            CoolingMethod.UNKNOWN => PersistedCoolingMethod.UNKNOWN,
            CoolingMethod.ForceVentilated => PersistedCoolingMethod.ForceVentilated,
            CoolingMethod.SelfVentilated => PersistedCoolingMethod.SelfVentilated,
            CoolingMethod.WaterCooling => PersistedCoolingMethod.WaterCooling,
            CoolingMethod.NaturalCooling => PersistedCoolingMethod.NaturalCooling,
            CoolingMethod.OpenCircuitVentilation => PersistedCoolingMethod.OpenCircuitVentilation,
            CoolingMethod.ForceVentilatedNotAvailable => PersistedCoolingMethod.ForceVentilatedNotAvailable,
            CoolingMethod.SelfVentilatedNotAvailable => PersistedCoolingMethod.SelfVentilatedNotAvailable,
            CoolingMethod.WaterCoolingNotAvailable => PersistedCoolingMethod.WaterCoolingNotAvailable,
            CoolingMethod.NaturalCoolingNotAvailable => PersistedCoolingMethod.NaturalCoolingNotAvailable,
            CoolingMethod.OpenCircuitVentilationNotAvailable => PersistedCoolingMethod.OpenCircuitVentilationNotAvailable,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }
}
