/*
 * Connects a left logical connection to a network, either an existing one given in Network or one
 * reached through RightConnection. CheckExecuteParameter checks the combination against the
 * networks the interfaces already belong to in SolutionGraph. ExecuteInternal hands the three
 * properties to ConnectWithNetworkCommandHelper.Connect and returns the touched network,
 * interfaces and devices as the result's facts. A statistics event carrying the network type is
 * recorded in a finally block, so it is sent even when building the result throws.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

public class ConnectWithNetworkCommand : BusinessCommand
{

    public const string ConnectWithNetwork = "SGA.Networking.ConnectWithNetwork";
    protected override string CommandActionContext => ConnectWithNetwork;
        
    /// <summary>
    /// LeftConnection is required; whether Network and RightConnection hold values decides which
    /// branch of CheckExecuteParameter applies.
    /// </summary>
    public LogicalConnectionMetaInfo LeftConnection { get; set; }
    public LogicalConnectionMetaInfo? Network { get; set; }
    public LogicalConnectionMetaInfo? RightConnection { get; set; }

    protected override void ActionAfterTransactionContextAction()
    {
    }

    protected override bool CanExecuteInternal(object parameter)
    {
        return true;

    }

    protected override bool CheckExecuteParameter(object parameter)
    {
        // With neither a right connection nor a target network there is nothing to compare, so the
        // parameters are accepted.
        if (!RightConnection.HasValue && Network?.Network == null)
            return true;

        var left = NetworkHelper.GetNetwork(SolutionGraph, LeftConnection.NetworkInterface);

        if (!RightConnection.HasValue)
        {
            // Joining an interface to the network it already belongs to is the one case that
            // returns false, e.g. left is in network N and Network.Network is also N.
            if (Network.HasValue && left == Network.Value.Network)
                return false;

            return true;
        }

        var right = NetworkHelper.GetNetwork(SolutionGraph, RightConnection.Value.NetworkInterface);

        // If exactly one side is already in a network the call is accepted, and so is the case
        // where both are (next check); only two interfaces outside any network go on to the type
        // checks.
        if (null != left && null == right || null == left && null != right)
            return true;

        if (null != left)
            return true;

        // From here neither interface has a network, so their types must fit: the same
        // NetworkType, or a mix the helper allows with Ethernet; any other mix throws instead of
        // returning false.
        if (null == LeftConnection.NetworkInterface)
            throw new CommandException("NetworkInterface in LeftConnection not exists");

        if (null == RightConnection!.Value.NetworkInterface)
            return true;

        if (LeftConnection.NetworkInterface.NetworkType == RightConnection.Value.NetworkInterface.NetworkType)
            return true;

        if (ConnectWithNetworkCommandHelper.AreNetworksMixedWithEthernet(LeftConnection.NetworkInterface, RightConnection.Value.NetworkInterface))
            return true;

        throw new CommandException("NetworkInterface not set");
    }

    protected override CommandResult ExecuteInternal(object parameter)
    {
        // Connect reports whether a new network was created, plus the left interface, the
        // resulting network and the right interface.
        var (createNetwork, leftNet, network, rightNet) = ConnectWithNetworkCommandHelper.Connect(SolutionGraph,
            ProductService, LocaleAppComponent, LeftConnection, Network, RightConnection);

        try
        {
            var leftDevice = NetworkHelper.GetDeviceForNetworkInterface(SolutionGraph, leftNet);
            var objectsToMessage = new List<IIdentifiable<string>> { network, leftNet, leftDevice };

            if (createNetwork && null != rightNet)
            {
                var rightDevice = NetworkHelper.GetDeviceForNetworkInterface(SolutionGraph, rightNet);
                objectsToMessage.Add(rightNet);
                objectsToMessage.Add(rightDevice);
            }

            var context = new TransactionContext(ConnectWithNetwork);

            var commandResult = new CommandResult { TransactionContext = context, Facts = objectsToMessage };

            return commandResult;
        }
        finally
        {
            // This runs in finally, so the event is recorded even if resolving a device throws;
            // network.NetworkType is read here, so a null network from Connect would throw at this
            // point.
            var properties = new Dictionary<string, string>
            {
                {"ConnectionType", network.NetworkType }
            };
            StatisticsService.RecordAsync(global::Cyravex.Business.GlobalConstants.StatisticsEventIds.ConnectedWithNetwork, properties, LocaleAppComponent.CurrentCulture.TwoLetterISOLanguageName);

        }
    }

}
