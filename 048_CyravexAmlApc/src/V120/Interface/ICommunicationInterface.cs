/*
 * Adds a type and V120 device item data to the V100 communication interface.
 */
using V100 = Cyravex.Aml.Apc.V100.Interface;

namespace Cyravex.Aml.Apc.V120.Interface;

public interface ICommunicationInterface : V100.Interface.ICommunicationInterface, IDeviceItem
{
    string? Type { get; set; }
}
