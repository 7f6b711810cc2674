/*
 * Lists accessory kinds, with None as the default zero value.
 */
namespace Siemens.Dalrilin.CPD.Common.Enums;
public enum AccessoryType
{
    None,

    LinkModule,

    MountingKit,

    StandaloneSupport,

    WiringKit,

    TerminalBlock,

    BusBarAdapter,

    FuseHolder
}
