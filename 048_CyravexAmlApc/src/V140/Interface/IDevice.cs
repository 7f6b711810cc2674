/*
 * Extends the V100 device contract with a settable Manufacturer string.
 */
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V140.Interface
{
    public interface IDevice : V100.Interface.IDevice
    {
        string Manufacturer { get; set; }
    }
}
