using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Transaction;

namespace Cyravex.Talnedor.Product.OtherDeviceConfigurator;

/// <summary>
/// Command to change the NetworkType for the GivenNetworkInterface.
/// </summary>
public class ChangeNetworkInterfaceTypeCommand : BusinessCommand
{
    private const string ChangeNetworkInterfaceType = "SGA.ChangeNetworkInterfaceType";

    protected override string CommandActionContext => ChangeNetworkInterfaceType;

    /// <summary>
    /// Gets or sets the network interface for which the change should be made.
    /// </summary>
    public NetworkInterface? NetworkInterface { get; set; }

    /// <summary>
    /// Gets or sets the new network type.
    /// </summary>
    public string? NewNetworkType { get; set; }

    /// <summary>
    /// Gets or sets the plug type which determines the specific type of ports added.
    /// </summary>
    public string? PlugTypeForPorts { get; set; }

    protected override void ActionAfterTransactionContextAction()
    {
    }

    /// <summary>
    /// Checks for execution.
    /// </summary>
    protected override bool CanExecuteInternal(object parameter)
    {
        return true;
    }

    protected override bool CheckExecuteParameter(object parameter)
    {
        // AS-Interface needs no plug type, because its ports are removed. Every other network type
        // needs a valid plug type for its ports.
        return NetworkInterface != null
               && NetworkTypes.IsValidNetworkType(NewNetworkType!)
               && (NewNetworkType == "AsInterface" || NetworkConstants.PlugType.IsValidPlugType(PlugTypeForPorts!));
    }

    protected override CommandResult ExecuteInternal(object parameter)
    {
        // The network type is written before the ports are handled, so the facts and the master
        // check below see the new type.
        NetworkInterface!.NetworkType = NewNetworkType!;

        // The port list is taken before any removal. With AS-Interface the removed ports still end
        // up in the facts.
        var ports = NetworkHelper.GetPorts(SolutionGraph, NetworkInterface).ToList();

        if (NewNetworkType == "AsInterface")
        {
            //Delete every port because AS-Interface does not support the port types for Ethernet or Profibus
            RemovePortCommandHelper.RemovePorts(SolutionGraph, NetworkInterface, ports);
            // With no ports left, the undefined ports count property is dropped as well.
            NetworkInterface.RemoveProperty("UndefinedPortsCount");
        }
        else
        {
            foreach (var port in ports)
            {
                port.PlugTypeGroup = PlugTypeForPorts;
            }
        }

        var device = NetworkHelper.GetDeviceForNetworkInterface(
            SolutionGraph,
            NetworkInterface);

        // The device, the changed interface and its ports are reported as changed facts.
        // FixInvalidatedPrimaryStatus may add more.
        var facts = new List<object> { device, NetworkInterface };

        facts.AddRange(ports);

        FixInvalidatedPrimaryStatus(device, facts);

        return new CommandResult
               {
                       Facts = facts,
                       TransactionContext = new TransactionContext(ChangeNetworkInterfaceType)
               };
    }

    /// <summary>
    /// After a type change, a Profinet interface that is not the device's first Profinet interface
    /// cannot show the master chooser. Its CanBeMaster flag is then cleared so that no hidden true
    /// value is left behind.
    /// </summary>
    private void FixInvalidatedPrimaryStatus(Device device, List<object> facts)
    {
        var networkInterfaceLogic = new NetworkInterfaceLogic(ProductService, SolutionGraph);

        foreach (var networkInterface in device.GetNetworkInterfaces(SolutionGraph))
        {
            var canBeMaster = networkInterfaceLogic.CanBeMaster(networkInterface);
            var canBeMasterChooserVisible = networkInterfaceLogic.IsCanBeMasterChooserVisible(networkInterface, device);

            if (canBeMaster && !canBeMasterChooserVisible)
            {
                networkInterfaceLogic.SetCanBeMaster(networkInterface, false);

                // The changed interface is already in the facts. This check keeps it from being
                // added twice.
                if (networkInterface != NetworkInterface)
                {
                    facts.Add(networkInterface);
                }
            }
        }
    }
}
