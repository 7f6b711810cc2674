/*
 * Wraps a model network interface and computes how many IO devices it may serve. It takes the
 * article number of the interface's article and asks the product service for that interface's
 * properties for the given device type. When none are found, it falls back to a fixed default.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using NbiNetworkInterface = Cyravex.Business.SelectionTool.Model.Network.NetworkInterface;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Network;

internal class NetworkInterface(NbiNetworkInterface networkInterface, RuleEngineServiceWrapper services, string deviceType)
    : INetworkInterface
{
    private readonly NbiNetworkInterface _networkInterface = networkInterface;
    private readonly RuleEngineServiceWrapper _services = services;
    private readonly string _deviceType = deviceType;

    public string NetworkType => _networkInterface.NetworkType;

    /// <summary>
    /// Recomputed on every read, and each read repeats the product-service lookup.
    /// </summary>
    public int MaxSlavesCount => GetMaxIoDevices(_services.SolutionGraph, _networkInterface, _deviceType);

    private int GetMaxIoDevices(ISolutionGraph solutionGraph, NbiNetworkInterface ioControllerInterface,
        string deviceTypeId)
    {
        var mlfb = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, ioControllerInterface).Mlfb;
        var networkInterfaceProperties = _services.ProductService
            .GetNetworkInterfaceProperties(mlfb, ioControllerInterface, deviceTypeId);

        // The default UnknownDeviceTypeNetworking.MaxIoDevices applies when the product service
        // returns no properties or no Slaves value.
        return networkInterfaceProperties?.Slaves
               ?? UnknownDeviceTypeNetworking.MaxIoDevices;
    }
}
