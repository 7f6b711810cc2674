/*
 * Holds a device together with the network it belongs to, as one value for hardware configuration
 * handling.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.Base.Prism.SelectionTool.Models;

public class HwConfigDeviceAndNetwork
{
    public Device Device { get; set; }
    public Network Network { get; set; }

    public HwConfigDeviceAndNetwork(Device device, Network network)
    {
        Device = device;
        Network = network;
    }
}
