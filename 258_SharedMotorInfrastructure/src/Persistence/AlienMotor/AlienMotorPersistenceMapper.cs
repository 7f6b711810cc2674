using System.Diagnostics;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.Infrastructure.Interfaces.Persistence.AlienMotor.DataModels;

namespace Shared.Motor.Infrastructure.Persistence.AlienMotor;

public static class AlienMotorPersistenceMapper
{
    #region Technology

    /// <summary>
    /// A null argument stays null and is never turned into PT_None; "no value stored" and
    /// "explicitly none" remain two different states across the mapping.
    /// </summary>
    public static Technology? ToDomain(this PersistedTechnology? source)
        => source != null ? ToDomain(source.Value) : null;

    public static Technology ToDomain(this PersistedTechnology source)
        => source switch
        {
            PersistedTechnology.PT_None => Technology.TT_None,
            PersistedTechnology.PT_Standard => Technology.TT_Standard,
            PersistedTechnology.PT_LeadWire => Technology.TT_LeadWire,
            PersistedTechnology.PT_Planetary => Technology.TT_Planetary,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };

    /// <summary>
    /// Null passes through as null, which keeps an absent setting apart from TT_None when the
    /// project is saved.
    /// </summary>
    public static PersistedTechnology? ToPersisted(this Technology? source)
        => source != null ? ToPersisted(source.Value) : null;

    public static PersistedTechnology ToPersisted(this Technology source)
        => source switch
        {
            Technology.TT_None => PersistedTechnology.PT_None,
            Technology.TT_Standard => PersistedTechnology.PT_Standard,
            Technology.TT_LeadWire => PersistedTechnology.PT_LeadWire,
            Technology.TT_Planetary => PersistedTechnology.PT_Planetary,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };

    #endregion

    #region PowerCableVariant

    public static PowerCableVariant? ToDomain(this PersistedPowerCableVariant? source)
        => source != null ? ToDomain(source.Value) : null;

    public static PowerCableVariant ToDomain(this PersistedPowerCableVariant source)
        => source switch
        {
            PersistedPowerCableVariant.PPCV_None => PowerCableVariant.PCV_None,
            PersistedPowerCableVariant.PPCV_Std3m000 => PowerCableVariant.PCV_Std3m000,
            PersistedPowerCableVariant.PPCV_Std4m500 => PowerCableVariant.PCV_Std4m500,
            PersistedPowerCableVariant.PPCV_SuperFlex3m000 => PowerCableVariant.PCV_SuperFlex3m000,
            PersistedPowerCableVariant.PPCV_SuperFlex4m500 => PowerCableVariant.PCV_SuperFlex4m500,
            PersistedPowerCableVariant.PPCV_SuperFlex10m000 => PowerCableVariant.PCV_SuperFlex10m000,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };

    public static PersistedPowerCableVariant? ToPersisted(this PowerCableVariant? source)
        => source != null ? ToPersisted(source.Value) : null;

    public static PersistedPowerCableVariant ToPersisted(this PowerCableVariant source)
        => source switch
        {
            PowerCableVariant.PCV_None => PersistedPowerCableVariant.PPCV_None,
            PowerCableVariant.PCV_Std3m000 => PersistedPowerCableVariant.PPCV_Std3m000,
            PowerCableVariant.PCV_Std4m500 => PersistedPowerCableVariant.PPCV_Std4m500,
            PowerCableVariant.PCV_SuperFlex3m000 => PersistedPowerCableVariant.PPCV_SuperFlex3m000,
            PowerCableVariant.PCV_SuperFlex4m500 => PersistedPowerCableVariant.PPCV_SuperFlex4m500,
            PowerCableVariant.PCV_SuperFlex10m000 => PersistedPowerCableVariant.PPCV_SuperFlex10m000,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };

    #endregion

    #region PowerCableConnector

    public static PowerCableConnector? ToDomain(this PersistedPowerCableConnector? source)
        => source != null ? ToDomain(source.Value) : null;

    public static PowerCableConnector ToDomain(this PersistedPowerCableConnector source)
        => source switch
        {
            PersistedPowerCableConnector.PPCC_None => PowerCableConnector.PCC_None,
            PersistedPowerCableConnector.PPCC_Std => PowerCableConnector.PCC_Std,
            PersistedPowerCableConnector.PPCC_Right => PowerCableConnector.PCC_Right,
            PersistedPowerCableConnector.PPCC_Turned => PowerCableConnector.PCC_Turned,
            PersistedPowerCableConnector.PPCC_Straight => PowerCableConnector.PCC_Straight,
            PersistedPowerCableConnector.PPCC_Push => PowerCableConnector.PCC_Push,
            PersistedPowerCableConnector.PPCC_Pull => PowerCableConnector.PCC_Pull,
            PersistedPowerCableConnector.PPCC_Left => PowerCableConnector.PCC_Left,
            PersistedPowerCableConnector.PPCC_Exit => PowerCableConnector.PCC_Exit,
            PersistedPowerCableConnector.PPCC_Loop => PowerCableConnector.PCC_Loop,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };

    public static PersistedPowerCableConnector? ToPersisted(this PowerCableConnector? source)
        => source != null ? ToPersisted(source.Value) : null;

    public static PersistedPowerCableConnector ToPersisted(this PowerCableConnector source)
        => source switch
        {
            PowerCableConnector.PCC_None => PersistedPowerCableConnector.PPCC_None,
            PowerCableConnector.PCC_Std => PersistedPowerCableConnector.PPCC_Std,
            PowerCableConnector.PCC_Right => PersistedPowerCableConnector.PPCC_Right,
            PowerCableConnector.PCC_Turned => PersistedPowerCableConnector.PPCC_Turned,
            PowerCableConnector.PCC_Straight => PersistedPowerCableConnector.PPCC_Straight,
            PowerCableConnector.PCC_Push => PersistedPowerCableConnector.PPCC_Push,
            PowerCableConnector.PCC_Pull => PersistedPowerCableConnector.PPCC_Pull,
            PowerCableConnector.PCC_Left => PersistedPowerCableConnector.PPCC_Left,
            PowerCableConnector.PCC_Exit => PersistedPowerCableConnector.PPCC_Exit,
            PowerCableConnector.PCC_Loop => PersistedPowerCableConnector.PPCC_Loop,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };

    #endregion

    #region SignalType

    public static SignalType? ToDomain(this PersistedSignalType? source)
        => source != null ? ToDomain(source.Value) : null;

    /// <summary>
    /// Colour and ML variants are distinct members, so a colour or ML marking is never collapsed
    /// onto the plain cable of the same length; each of the sixteen members needs its own arm.
    /// </summary>
    public static SignalType ToDomain(this PersistedSignalType source)
        => source switch
        {
            PersistedSignalType.PST_None => SignalType.ST_None,
            PersistedSignalType.PST_Std2m000 => SignalType.ST_Std2m000,
            PersistedSignalType.PST_Std3m000 => SignalType.ST_Std3m000,
            PersistedSignalType.PST_Std4m500 => SignalType.ST_Std4m500,
            PersistedSignalType.PST_Std2m000Blue => SignalType.ST_Std2m000Blue,
            PersistedSignalType.PST_Std2m000Black => SignalType.ST_Std2m000Black,
            PersistedSignalType.PST_Std3m000Blue => SignalType.ST_Std3m000Blue,
            PersistedSignalType.PST_Std3m000Black => SignalType.ST_Std3m000Black,
            PersistedSignalType.PST_SuperFlex3m000 => SignalType.ST_SuperFlex3m000,
            PersistedSignalType.PST_SuperFlex4m500 => SignalType.ST_SuperFlex4m500,
            PersistedSignalType.PST_SuperFlex10m000Blue => SignalType.ST_SuperFlex10m000Blue,
            PersistedSignalType.PST_SuperFlex10m000Black => SignalType.ST_SuperFlex10m000Black,
            PersistedSignalType.PST_Std2m000ForMl => SignalType.ST_Std2m000ForMl,
            PersistedSignalType.PST_Std3m000ForMl => SignalType.ST_Std3m000ForMl,
            PersistedSignalType.PST_Std4m500ForMl => SignalType.ST_Std4m500ForMl,
            PersistedSignalType.PST_SuperFlex3m000ForMl => SignalType.ST_SuperFlex3m000ForMl,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };

    public static PersistedSignalType? ToPersisted(this SignalType? source)
        => source != null ? ToPersisted(source.Value) : null;

    public static PersistedSignalType ToPersisted(this SignalType source)
        => source switch
        {
            SignalType.ST_None => PersistedSignalType.PST_None,
            SignalType.ST_Std2m000 => PersistedSignalType.PST_Std2m000,
            SignalType.ST_Std3m000 => PersistedSignalType.PST_Std3m000,
            SignalType.ST_Std4m500 => PersistedSignalType.PST_Std4m500,
            SignalType.ST_Std2m000Blue => PersistedSignalType.PST_Std2m000Blue,
            SignalType.ST_Std2m000Black => PersistedSignalType.PST_Std2m000Black,
            SignalType.ST_Std3m000Blue => PersistedSignalType.PST_Std3m000Blue,
            SignalType.ST_Std3m000Black => PersistedSignalType.PST_Std3m000Black,
            SignalType.ST_SuperFlex3m000 => PersistedSignalType.PST_SuperFlex3m000,
            SignalType.ST_SuperFlex4m500 => PersistedSignalType.PST_SuperFlex4m500,
            SignalType.ST_SuperFlex10m000Blue => PersistedSignalType.PST_SuperFlex10m000Blue,
            SignalType.ST_SuperFlex10m000Black => PersistedSignalType.PST_SuperFlex10m000Black,
            SignalType.ST_Std2m000ForMl => PersistedSignalType.PST_Std2m000ForMl,
            SignalType.ST_Std3m000ForMl => PersistedSignalType.PST_Std3m000ForMl,
            SignalType.ST_Std4m500ForMl => PersistedSignalType.PST_Std4m500ForMl,
            SignalType.ST_SuperFlex3m000ForMl => PersistedSignalType.PST_SuperFlex3m000ForMl,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };

    #endregion

    #region SignalConnector

    public static SignalConnector? ToDomain(this PersistedSignalConnector? source)
        => source != null ? ToDomain(source.Value) : null;

    public static SignalConnector ToDomain(this PersistedSignalConnector source)
        => source switch
        {
            PersistedSignalConnector.PSC_None => SignalConnector.SC_None,
            PersistedSignalConnector.PSC_Std => SignalConnector.SC_Std,
            PersistedSignalConnector.PSC_Turned => SignalConnector.SC_Turned,
            PersistedSignalConnector.PSC_Right => SignalConnector.SC_Right,
            PersistedSignalConnector.PSC_Left => SignalConnector.SC_Left,
            PersistedSignalConnector.PSC_TurnedIn => SignalConnector.SC_TurnedIn,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };

    public static PersistedSignalConnector? ToPersisted(this SignalConnector? source)
        => source != null ? ToPersisted(source.Value) : null;

    public static PersistedSignalConnector ToPersisted(this SignalConnector source)
        => source switch
        {
            SignalConnector.SC_None => PersistedSignalConnector.PSC_None,
            SignalConnector.SC_Std => PersistedSignalConnector.PSC_Std,
            SignalConnector.SC_Turned => PersistedSignalConnector.PSC_Turned,
            SignalConnector.SC_Right => PersistedSignalConnector.PSC_Right,
            SignalConnector.SC_Left => PersistedSignalConnector.PSC_Left,
            SignalConnector.SC_TurnedIn => PersistedSignalConnector.PSC_TurnedIn,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };

    #endregion
}
