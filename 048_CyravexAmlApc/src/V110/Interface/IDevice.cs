/*
 * Extends the V100 device with a manufacturer name.
 */
using V100 = Cyravex.Aml.Apc.V100.Interface;

namespace Cyravex.Aml.Apc.V110.Interface;

public interface IDevice : V100.Interface.IDevice
{
    string? Manufacturer { get; set; }
}
