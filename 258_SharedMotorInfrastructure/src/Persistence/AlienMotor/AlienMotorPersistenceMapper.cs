using System.Diagnostics;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.Infrastructure.Interfaces.Persistence.AlienMotor.DataModels;

namespace Shared.Motor.Infrastructure.Persistence.AlienMotor;

public static class AlienMotorPersistenceMapper
{
    #region Technology

    /// <summary>
    /// An absent value stays null here instead of turning into Technology.UNKNOWN; only a present
    /// value reaches the switch below.
    /// </summary>
    public static Technology? ToDomain(this PersistedTechnology? source)
        => source != null ? ToDomain(source.Value) : null;

    /// <summary>
    /// Members are matched by name, so PersistedTechnology.LinearSynchronous gives
    /// Technology.LinearSynchronous. The discard arm catches anything unlisted, so a member added
    /// to PersistedTechnology without an arm here throws at runtime.
    /// </summary>
    public static Technology ToDomain(this PersistedTechnology source)
        => source switch
        {
            PersistedTechnology.UNKNOWN => Technology.UNKNOWN,
            PersistedTechnology.RotaryAsynchronous => Technology.RotaryAsynchronous,
            PersistedTechnology.RotarySynchronous => Technology.RotarySynchronous,
            PersistedTechnology.LinearSynchronous => Technology.LinearSynchronous,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };

    public static PersistedTechnology? ToPersisted(this Technology? source)
        => source != null ? ToPersisted(source.Value) : null;

    public static PersistedTechnology ToPersisted(this Technology source)
        => source switch
        {
            Technology.UNKNOWN => PersistedTechnology.UNKNOWN,
            Technology.RotaryAsynchronous => PersistedTechnology.RotaryAsynchronous,
            Technology.RotarySynchronous => PersistedTechnology.RotarySynchronous,
            Technology.LinearSynchronous => PersistedTechnology.LinearSynchronous,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };

    #endregion

    #region PowerCableVariant

    /// <summary>
    /// Null returns null; any value is handed to the non-nullable overload.
    /// </summary>
    public static PowerCableVariant? ToDomain(this PersistedPowerCableVariant? source)
        => source != null ? ToDomain(source.Value) : null;

    /// <summary>
    /// UseOrderNumber is copied across as an ordinary member, and this mapper does no lookup for
    /// it.
    /// </summary>
    public static PowerCableVariant ToDomain(this PersistedPowerCableVariant source)
        => source switch
        {
            PersistedPowerCableVariant.UseOrderNumber => PowerCableVariant.UseOrderNumber,
            PersistedPowerCableVariant.OCC => PowerCableVariant.OCC,
            PersistedPowerCableVariant.WithBrake => PowerCableVariant.WithBrake,
            PersistedPowerCableVariant.WithoutBrake => PowerCableVariant.WithoutBrake,
            PersistedPowerCableVariant.LinearSeparate => PowerCableVariant.LinearSeparate,
            PersistedPowerCableVariant.LinearCombi => PowerCableVariant.LinearCombi,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };

    /// <summary>
    /// Wraps the non-nullable conversion so that a null domain value comes back as null.
    /// </summary>
    public static PersistedPowerCableVariant? ToPersisted(this PowerCableVariant? source)
        => source != null ? ToPersisted(source.Value) : null;

    /// <summary>
    /// Each domain member maps to the persisted member of the same name. An unlisted value, such as
    /// an integer cast to PowerCableVariant, hits the discard arm and throws with the value in its
    /// message.
    /// </summary>
    public static PersistedPowerCableVariant ToPersisted(this PowerCableVariant source)
        => source switch
        {
            PowerCableVariant.UseOrderNumber => PersistedPowerCableVariant.UseOrderNumber,
            PowerCableVariant.OCC => PersistedPowerCableVariant.OCC,
            PowerCableVariant.WithBrake => PersistedPowerCableVariant.WithBrake,
            PowerCableVariant.WithoutBrake => PersistedPowerCableVariant.WithoutBrake,
            PowerCableVariant.LinearSeparate => PersistedPowerCableVariant.LinearSeparate,
            PowerCableVariant.LinearCombi => PersistedPowerCableVariant.LinearCombi,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };

    #endregion

    #region PowerCableConnector

    /// <summary>
    /// Handles null the same way as the other nullable wrappers: null in, null out.
    /// </summary>
    public static PowerCableConnector? ToDomain(this PersistedPowerCableConnector? source)
        => source != null ? ToDomain(source.Value) : null;

    /// <summary>
    /// Connector names carry over unchanged, so PersistedPowerCableConnector.M23FT becomes
    /// PowerCableConnector.M23FT. This enum is separate from SignalConnector even where the member
    /// names match, so it has its own switch.
    /// </summary>
    public static PowerCableConnector ToDomain(this PersistedPowerCableConnector source)
        => source switch
        {
            PersistedPowerCableConnector.M12SC => PowerCableConnector.M12SC,
            PersistedPowerCableConnector.M17SC => PowerCableConnector.M17SC,
            PersistedPowerCableConnector.M23SC => PowerCableConnector.M23SC,
            PersistedPowerCableConnector.M40SC => PowerCableConnector.M40SC,
            PersistedPowerCableConnector.M17FT => PowerCableConnector.M17FT,
            PersistedPowerCableConnector.M23FT => PowerCableConnector.M23FT,
            PersistedPowerCableConnector.M40FT => PowerCableConnector.M40FT,
            PersistedPowerCableConnector.M58FT => PowerCableConnector.M58FT,
            PersistedPowerCableConnector.TBox => PowerCableConnector.TBox,
            PersistedPowerCableConnector.Exposed => PowerCableConnector.Exposed,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };

    /// <summary>
    /// Null returns null; any value goes through the switch below.
    /// </summary>
    public static PersistedPowerCableConnector? ToPersisted(this PowerCableConnector? source)
        => source != null ? ToPersisted(source.Value) : null;

    public static PersistedPowerCableConnector ToPersisted(this PowerCableConnector source)
        => source switch
        {
            PowerCableConnector.M12SC => PersistedPowerCableConnector.M12SC,
            PowerCableConnector.M17SC => PersistedPowerCableConnector.M17SC,
            PowerCableConnector.M23SC => PersistedPowerCableConnector.M23SC,
            PowerCableConnector.M40SC => PersistedPowerCableConnector.M40SC,
            PowerCableConnector.M17FT => PersistedPowerCableConnector.M17FT,
            PowerCableConnector.M23FT => PersistedPowerCableConnector.M23FT,
            PowerCableConnector.M40FT => PersistedPowerCableConnector.M40FT,
            PowerCableConnector.M58FT => PersistedPowerCableConnector.M58FT,
            PowerCableConnector.TBox => PersistedPowerCableConnector.TBox,
            PowerCableConnector.Exposed => PersistedPowerCableConnector.Exposed,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };

    #endregion

    #region SignalType

    /// <summary>
    /// Null stays null; a value is converted by the non-nullable overload.
    /// </summary>
    public static SignalType? ToDomain(this PersistedSignalType? source)
        => source != null ? ToDomain(source.Value) : null;

    /// <summary>
    /// Names with underscores, such as Endat2_2_01 and Ssi_SinCos, are matched as whole members and
    /// not split or parsed, so every variant needs its own arm.
    /// </summary>
    public static SignalType ToDomain(this PersistedSignalType source)
        => source switch
        {
            PersistedSignalType.UseOrderNumber => SignalType.UseOrderNumber,
            PersistedSignalType.Temperature => SignalType.Temperature,
            PersistedSignalType.Dq => SignalType.Dq,
            PersistedSignalType.Resolver => SignalType.Resolver,
            PersistedSignalType.Htl => SignalType.Htl,
            PersistedSignalType.Ttl => SignalType.Ttl,
            PersistedSignalType.SinCos => SignalType.SinCos,
            PersistedSignalType.SinCos_NoCD => SignalType.SinCos_NoCD,
            PersistedSignalType.Endat2_1 => SignalType.Endat2_1,
            PersistedSignalType.Endat2_2_01 => SignalType.Endat2_2_01,
            PersistedSignalType.Endat2_2_02 => SignalType.Endat2_2_02,
            PersistedSignalType.Endat2_2_21 => SignalType.Endat2_2_21,
            PersistedSignalType.Endat2_2_22 => SignalType.Endat2_2_22,
            PersistedSignalType.Ssi => SignalType.Ssi,
            PersistedSignalType.Ssi_HtlTtl => SignalType.Ssi_HtlTtl,
            PersistedSignalType.Ssi_SinCos => SignalType.Ssi_SinCos,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };

    /// <summary>
    /// Returns null for null; otherwise the non-nullable ToPersisted does the conversion.
    /// </summary>
    public static PersistedSignalType? ToPersisted(this SignalType? source)
        => source != null ? ToPersisted(source.Value) : null;

    public static PersistedSignalType ToPersisted(this SignalType source)
        => source switch
        {
            SignalType.UseOrderNumber => PersistedSignalType.UseOrderNumber,
            SignalType.Temperature => PersistedSignalType.Temperature,
            SignalType.Dq => PersistedSignalType.Dq,
            SignalType.Resolver => PersistedSignalType.Resolver,
            SignalType.Htl => PersistedSignalType.Htl,
            SignalType.Ttl => PersistedSignalType.Ttl,
            SignalType.SinCos => PersistedSignalType.SinCos,
            SignalType.SinCos_NoCD => PersistedSignalType.SinCos_NoCD,
            SignalType.Endat2_1 => PersistedSignalType.Endat2_1,
            SignalType.Endat2_2_01 => PersistedSignalType.Endat2_2_01,
            SignalType.Endat2_2_02 => PersistedSignalType.Endat2_2_02,
            SignalType.Endat2_2_21 => PersistedSignalType.Endat2_2_21,
            SignalType.Endat2_2_22 => PersistedSignalType.Endat2_2_22,
            SignalType.Ssi => PersistedSignalType.Ssi,
            SignalType.Ssi_HtlTtl => PersistedSignalType.Ssi_HtlTtl,
            SignalType.Ssi_SinCos => PersistedSignalType.Ssi_SinCos,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };

    #endregion

    #region SignalConnector

    /// <summary>
    /// Null passes through unchanged; a value goes to the switch below.
    /// </summary>
    public static SignalConnector? ToDomain(this PersistedSignalConnector? source)
        => source != null ? ToDomain(source.Value) : null;

    /// <summary>
    /// RJ45 appears here but not in the power cable connector switches, so the two connector types
    /// are not interchangeable even where other names overlap.
    /// </summary>
    public static SignalConnector ToDomain(this PersistedSignalConnector source)
        => source switch
        {
            PersistedSignalConnector.M17SC => SignalConnector.M17SC,
            PersistedSignalConnector.M23SC => SignalConnector.M23SC,
            PersistedSignalConnector.M17FT => SignalConnector.M17FT,
            PersistedSignalConnector.M23FT => SignalConnector.M23FT,
            PersistedSignalConnector.RJ45 => SignalConnector.RJ45,
            PersistedSignalConnector.Exposed => SignalConnector.Exposed,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };

    /// <summary>
    /// Null stays null; a value is mapped by the non-nullable ToPersisted.
    /// </summary>
    public static PersistedSignalConnector? ToPersisted(this SignalConnector? source)
        => source != null ? ToPersisted(source.Value) : null;

    /// <summary>
    /// Like every other switch in the mapper, this throws UnreachableException for a value with no
    /// arm instead of falling back to Exposed or another member.
    /// </summary>
    public static PersistedSignalConnector ToPersisted(this SignalConnector source)
        => source switch
        {
            SignalConnector.M17SC => PersistedSignalConnector.M17SC,
            SignalConnector.M23SC => PersistedSignalConnector.M23SC,
            SignalConnector.M17FT => PersistedSignalConnector.M17FT,
            SignalConnector.M23FT => PersistedSignalConnector.M23FT,
            SignalConnector.RJ45 => PersistedSignalConnector.RJ45,
            SignalConnector.Exposed => PersistedSignalConnector.Exposed,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };

    #endregion
}
