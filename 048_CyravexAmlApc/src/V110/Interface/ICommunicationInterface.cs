/*
 * Adds a type and V110 device item data to the V100 communication interface.
 */
using V100 = Cyravex.Aml.Apc.V100.Interface;

namespace Cyravex.Aml.Apc.V110.Interface;

public interface ICommunicationInterface : V100.Interface.ICommunicationInterface, IDeviceItem
{
    string? Type { get; set; }
}
