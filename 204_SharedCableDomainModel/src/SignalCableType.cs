/*
 * Signal cable categories; SCT_UNKNOWN is explicitly zero, the default value.
 */
namespace Shared.Cable.DomainModel
{
    public enum SignalCableType
    {
        SCT_UNKNOWN = 0,

        SCT_ENCODER,

        SCT_BRAKE,

        SCT_TEMPERATURE
    }
}
