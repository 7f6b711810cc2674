/*
 * Holds constant type strings for virtual, extension rack and ET-Con communication interfaces.
 */
namespace Cyravex.Aml.Apc.Common.Interface;

public static class CommunicationInterfaceTypes
{
    public const string Virtual = "Virtual";
    public const string ExtensionRack = "ExtensionRack";
    public const string EtConnectionReceiver = "ET-Con";
}
