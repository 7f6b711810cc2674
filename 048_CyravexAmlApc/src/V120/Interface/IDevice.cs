/*
 * The V120 device: the V100 device plus a manufacturer name.
 */
using V100 = Cyravex.Aml.Apc.V100.Interface;

namespace Cyravex.Aml.Apc.V120.Interface;

public interface IDevice : V100.Interface.IDevice
{
    string? Manufacturer { get; set; }
}
