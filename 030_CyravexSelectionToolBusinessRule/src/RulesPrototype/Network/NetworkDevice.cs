/*
 * Wraps a model device for network rules and reports four things about it: the IO devices it
 * controls, the IO controller it is connected to, its first PROFINET interface, and whether its
 * Failsafe property is truthy. Each navigation property queries IoControllerHelper against the
 * solution graph on every access. Any hits are wrapped in new NetworkDevice or NetworkInterface
 * objects.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Network;

internal class NetworkDevice : DeviceBase, INetworkDevice
{
    private readonly Cyravex.Business.SelectionTool.Model.Device _device;

    private readonly RuleEngineServiceWrapper _services;

    public NetworkDevice(Cyravex.Business.SelectionTool.Model.Device device, RuleEngineServiceWrapper services) : base(device, services)
    {
        _device = device;
        _services = services;
    }

    public IEnumerable<INetworkDevice> ConnectedIoDevices
        => IoControllerHelper
            .GetConnectedIoDevices(_services.SolutionGraph, _device)
            .Select(x => new NetworkDevice(x, _services));

    public string Name => _device.Name;

    public INetworkInterface? FirstProfinetNetworkInterface
    {
        get
        {
            var networkInterface = IoControllerHelper
                .GetFirstProfinetNetworkInterface(SolutionGraph, ProductService, _device);

            // Returns null when the device has no PROFINET interface; MaxIoDeviceRule skips such
            // devices.
            if (networkInterface == null)
            {
                return null;
            }

            // The device's type id is handed to the interface, which needs it later to look up its
            // IO device limit.
            return new NetworkInterface(networkInterface, _services, _device.DeviceTypeId);
        }
    }

    public bool Failsafe => _device["Failsafe"].IsTruthy();

    public INetworkDevice? ConnectedIoController
    {
        get
        {
            var ioController = IoControllerHelper
                .GetIoControllerFromConnection(SolutionGraph, _device);

            // Returns null when no controller is found. IoControllerNotFailsafeRule relies on
            // this, skipping devices whose pattern match on the controller fails.
            return ioController == null ? null : new NetworkDevice(ioController, _services);
        }
    }
}
