/*
 * Reports whether a device is fed by a power supply. For each network connected to the device in
 * the solution graph, a 24 V DC helper looks for the power supply device that feeds it.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;

namespace Cyravex.SelectionTool.Business.Rules;

public class PowerSupplyInspector
{
    private readonly IProductService _productService;
    private readonly ISolutionGraph _solutionGraph;

    public PowerSupplyInspector(IProductService productService, ISolutionGraph solutionGraph)
    {
        _productService = productService;
        _solutionGraph = solutionGraph;
    }

    public bool HasPowerSupply(Device device)
    {
        // The first network with a non-null supplying device gives true. A device with no
        // connected networks gives false.
        return device.GetNetworkConnectedToDevice(_solutionGraph)
            .Any(network => null != Dc24VoltNetworkInterfaceHelper.GetSupplyingPowerSupplyDevice(_productService, _solutionGraph, network));
    }
}
