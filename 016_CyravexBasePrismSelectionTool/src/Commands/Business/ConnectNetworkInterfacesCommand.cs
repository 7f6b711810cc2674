using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Shared.Units;
using Cyravex.Transaction;
using System.Collections.Generic;
using System.Linq;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

/// <summary>
/// Command to connection network interfaces.
/// </summary>
/// <seealso cref="Cyravex.Base.Prism.SelectionTool.Commands.Business.BusinessCommand" />
public class ConnectNetworkInterfacesCommand : BusinessCommand
{
    #region Constants

    public const string ConnectWithNetwork = "SGA.Networking.ConnectWithNetwork";

    #endregion

    /// <summary>
    /// Gets an action context. Normally an descriptive string message.
    /// </summary>
    /// <value>
    /// Returns the action context.
    /// </value>
    protected override string CommandActionContext
    {
        get { return "Connect NetworkInterfaces"; }
    }

    public readonly IList<NetworkInterface> NetworkInterfaces = new List<NetworkInterface>();

    public Cyravex.Business.SelectionTool.Model.Network.Network Network { get; set; }

    #region Overrides of BusinessCommand

    /// <summary>
    /// Allows the action to be removed from the undo/redo stack.
    /// </summary>
    protected override void ActionAfterTransactionContextAction()
    {
        // Do nothing here
    }

    /// <summary>
    /// Allows the command to determine whether it can be executed.
    /// </summary>
    /// <param name="parameter">Command parameter.</param>
    /// <returns>
    /// Returns <c>true</c>, if the command can be executed; otherwise <c>false</c>.
    /// </returns>
    protected override bool CanExecuteInternal(object parameter)
    {
        // The check runs on every CanExecute query, so a type mismatch throws here rather than
        // returning false.
        return CheckExecuteParameter(parameter);
    }

    /// <summary>
    /// Checks the execute command parameter.
    /// </summary>
    /// <param name="parameter">Command parameter.</param>
    /// <returns>
    /// Returns <c> true </c> if command could be executed; otherwise <c>false</c>.
    /// </returns>
    protected override bool CheckExecuteParameter(object parameter)
    {
        // Computed before the null check so mixed interface types throw even when no network is
        // given. With an empty interface list there is nothing to connect.
        if (!NetworkInterfaces.Any())
        {
            return false;
        }

        string networkType = GetNetworkType();

        if (null == Network)
        {
            // With no network, one is created at execution, so any interface at all is enough.
            return NetworkInterfaces.Any();
        }

        if (networkType != Network.NetworkType)
        {
            throw new CommandException("NetworkType of NetworkInterfaces is not compatible with Network.");
        }

        // Executable only if at least one interface is not already on the target network;
        // otherwise the command would change nothing.
        return NetworkInterfaces.Except(SolutionGraph.GetConnectedNetworkInterfaces(Network)).Any();
    }

    /// <summary>
    /// Executes the execute internal.
    /// </summary>
    /// <param name="parameter">Command parameter.</param>
    /// <returns>
    /// Returns command result.
    /// </returns>
    protected override CommandResult ExecuteInternal(object parameter)
    {
        var network = GetOrCreateNetwork();

        try
        {
            var connectedNetworkInterfaces = SolutionGraph.GetConnectedNetworkInterfaces(network);

            // Interfaces already on the network are skipped, so running the command again leaves
            // them untouched.
            foreach (var networkInterface in NetworkInterfaces.Except(connectedNetworkInterfaces))
            {
                var oldNetwork = SolutionGraph.GetNetwork(networkInterface);

                // An interface belongs to at most one network here, so it is detached from its old
                // one before being attached.
                if (null != oldNetwork)
                {
                    NetworkHelper.Disconnect(SolutionGraph, networkInterface, oldNetwork);
                }

                NetworkHelper.Connect(SolutionGraph, networkInterface, network);
            }

            var transactionContext = new TransactionContext(CommandActionContext, null, null);

            var facts = NetworkInterfaces.OfType<object>().ToList();
            facts.Add(network);

            return new CommandResult
                       {
                           TransactionContext = transactionContext, Facts = facts
                       };
        }
        finally
        {
            // Runs in finally, so the statistics event is recorded even when connecting throws. It
            // is not awaited.
            var eventParameters = new Dictionary<string, string> {["ConnectionType"] = network.NetworkType};

            StatisticsService.RecordAsync(StatisticsEventIds.ConnectionChanged, eventParameters,
                ((ITextProvider<string>)TextAppComponent).CurrentCulture.TwoLetterISOLanguageName);
        }
    }

    private string GetNetworkType()
    {
        var networkTypes = NetworkInterfaces.Select(GetNetworkType).Distinct().ToList();

        if (networkTypes.Count > 1)
        {
            throw new CommandException("NetworkTypes of NetworkInterfaces are not compatible.");
        }

        return networkTypes.First();
    }

    /// <summary>
    /// Profinet interfaces count as Ethernet, so Profinet and Ethernet interfaces can share one
    /// network; for example, {"Profinet", "Ethernet"} reduces to the single type "Ethernet".
    /// </summary>
    private static string GetNetworkType(NetworkInterface networkInterface)
    {
        return networkInterface.NetworkType == "Profinet" ? "Ethernet" : networkInterface.NetworkType;
    }

    private Cyravex.Business.SelectionTool.Model.Network.Network GetOrCreateNetwork()
    {
        if (null != Network)
        {
            return Network;
        }

        // The network type comes from the interfaces, so a mixed selection throws before anything
        // is added to the solution.
        string networkType = GetNetworkType();
        var network = SolutionFactory.CreateNetwork(networkType);

        network.Name =
            SolutionProductHelper.CreateNetworkName(SolutionGraph, ProductService, networkType, LocaleAppComponent.CurrentCulture);

        SolutionGraph.GetSolution().Add(network, SolutionGraph);

        return network;
    }

    #endregion

}
