/*
 * Chooses the port filter for a port from the device type of the device that owns the port's
 * network interface. Drive controllers and ET200 SP devices get their own filters. Every other
 * device, and a port with no resolvable interface or device, gets the default filter.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;


namespace Cyravex.Business.SelectionTool.Specific.Network.Ports;

public class PortFilterFactory
{
    public IPortFilter ProduceFilter(Port forPort, ISolutionGraph forSolutionGraph, IProductService productService)
    {
        Device device = Device(forPort, forSolutionGraph);
        // A null device falls to the default case through the null-conditional access.
        switch (device?.DeviceTypeId)
        {
            case "S7_1500_Drive_Controller":
                return new DriveControllerPortFilter(forSolutionGraph, productService);
            case "ET200_SP":
                return new Et200SpPortFilter(forSolutionGraph, productService);
            default:
                return new DefaultPortFilter(forSolutionGraph);
        }
    }

    private Device Device(Port ofPort, ISolutionGraph solutionGraph)
    {
        NetworkInterface networkInterface = NetworkHelper.GetNetworkInterface(solutionGraph, ofPort);
        // Without an interface, no device lookup is attempted and the factory uses the default
        // filter.
        if (networkInterface != null)
        {
            return NetworkHelper.GetDeviceForNetworkInterface(solutionGraph, networkInterface);
        }
        return null;
    }
}
