/*
 * Distinguishes the two kinds of additional power cable: extension and adapter.
 */
namespace Shared.Cable.ApplicationServices.SS_GetAddPowerCables
{
    public enum AdditionalPowerCableType
    {
        PowerCableExtension,
        AdapterCable
    }
}
