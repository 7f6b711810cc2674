/*
 * Combines the V100 communication interface with IDeviceItem and adds a Type string.
 */
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V130.Interface
{
    public interface ICommunicationInterface : V100.Interface.ICommunicationInterface, IDeviceItem
    {
        string Type { get; set; }
    }
}
