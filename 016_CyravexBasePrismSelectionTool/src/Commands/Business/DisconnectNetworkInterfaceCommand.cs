/*
 * Disconnects network ports that callers add to NetworkInterfaces before running the command; the
 * execute parameter is ignored. CanExecuteInternal always allows execution. CheckExecuteParameter
 * throws a CommandException when no port was added. ExecuteInternal disconnects each port from
 * SolutionGraph, records its device and its former network as facts, and returns them with a
 * transaction context named by the constant.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

/// <summary>
/// Command for removing connections between network ports.
/// </summary>
public class DisconnectNetworkInterfaceCommand : BusinessCommand
{
    /// <summary>
    /// This one name serves as both CommandActionContext and the TransactionContext action.
    /// </summary>
    private const string SgaNetworkingDiconnectnetworkport = "SGA.Networking.DiconnectNetworkPort";
    private IList<NetworkInterface> _networkInterfaces;

    /// <summary>
    /// Gets the transaction description that is displayed in undo / redo.
    /// </summary>
    protected override string CommandActionContext => SgaNetworkingDiconnectnetworkport;

    /// <summary>
    /// Gets the network ports to disconnect.
    /// </summary>
    /// <value> The network ports.</value>
    public IList<NetworkInterface> NetworkInterfaces
    {
        // Created on first access, so it is never null and callers fill it in place.
        get => _networkInterfaces ?? (_networkInterfaces = new List<NetworkInterface>());
    }

    /// <inheritdoc />
    protected override void ActionAfterTransactionContextAction()
    {
    }

    /// <inheritdoc />
    protected override bool CanExecuteInternal(object parameter)
    {
        return true;
    }

    /// <inheritdoc />
    protected override bool CheckExecuteParameter(object parameter)
    {
        if (!NetworkInterfaces.Any()) throw new CommandException("network ports not set as command property");

        return true;
    }

    /// <inheritdoc />
    protected override CommandResult ExecuteInternal(object parameter)
    {
        var facts = new List<IIdentifiable<string>>();
        foreach (var networkInterface in NetworkInterfaces)
        {
            // The network is looked up before Disconnect, while the port is still attached to it.
            var network = NetworkHelper.GetNetwork(SolutionGraph, networkInterface);
            facts.Add(NetworkHelper.GetDeviceForNetworkInterface(SolutionGraph, networkInterface));
            NetworkHelper.Disconnect(SolutionGraph, networkInterface);

            // A port with no network adds only its device. Ports on the same device or network add
            // that fact again.
            if (null != network)
                facts.Add(network);
        }

        var context = new TransactionContext(SgaNetworkingDiconnectnetworkport, null, null);
        return new CommandResult
        {
            Facts = facts,
            TransactionContext = context
        };
    }
}
