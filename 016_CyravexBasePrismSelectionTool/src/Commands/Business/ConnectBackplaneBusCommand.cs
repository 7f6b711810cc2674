using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Graph;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

public class ConnectBackplaneBusCommand : BusinessCommand
{
    private const string ConnectBackplanBus = "ConnectionsAppComponent.ConnectEt200AlBackplanBus";

    /// <summary>
    /// Gets an action context. Normally an descriptive string message.
    /// </summary>
    /// <value>
    /// Returns the action context.
    /// </value>
    protected override string CommandActionContext
    {
        get { return ConnectBackplanBus; }
    }

    public Article InterfaceModule { get; set; }

    public int InterfaceModulePortNumber { get; set; }

    //Wenn der TargetModule null ist, wird die Connection entfernt
    public Article TargetModule { get; set; }

    #region Overrides of BusinessCommand

    /// <summary>
    /// Allows the action to be removed from the undo/redo stack.
    /// </summary>
    protected override void ActionAfterTransactionContextAction()
    {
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
        return true;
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
        if (null == InterfaceModule)
        {
            throw new CommandException("interface module not set as command property");
        }

        if (InterfaceModulePortNumber != 0 && InterfaceModulePortNumber != 1)
        {
            throw new CommandException("backplane bus port number is not allowed");
        }

        Device device = SolutionGraph.GetParent<Device>(InterfaceModule);
        if (null == device)
        {
            throw new CommandException("Device could not be found for interface module.");
        }
        return true;
    }

    /// <summary>
    /// Builds a bus connection whose sub-source is the interface module port and whose sub-target
    /// is always "0". AutoGenerate is set to false for every connection built here.
    /// </summary>
    private void CreateNewConnection(string portNumber)
    {
        Connection connection = SolutionFactory.CreateEt200AlConnection(portNumber, "0");
        connection.SetBooleanProperty("AutoGenerate", false);

        ConnectionHelper.Add(SolutionGraph, connection, InterfaceModule, TargetModule);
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
        // Invariant culture keeps the port text as "0" or "1", so it matches the stored
        // SubSourceId strings on every locale.
        string portNumber = InterfaceModulePortNumber.ToString(CultureInfo.InvariantCulture);
        var connections =
            SolutionGraph.GetConnections(InterfaceModule).ToList();

        // A null TargetModule with no existing connections has nothing to remove, so nothing
        // changes.
        if (connections.Any())
        {
            if (null == TargetModule)
            {
                RemoveConnection(connections, portNumber);
            }
            else
            {
                ReplaceConnection(connections, portNumber);
            }
        }
        else if (null != TargetModule)
        {
            CreateNewConnection(portNumber);
        }

        // The device is looked up again after the change; CheckExecuteParameter has already thrown
        // if it is missing.
        var device = SolutionGraph.GetParent<Device>(InterfaceModule);

        return new CommandResult
                   {
                       Facts = new List<Device> {device},
                       TransactionContext =
                           new TransactionContext(ConnectBackplanBus,
                                                  null,
                                                  null)
                   };
    }

    /// <summary>
    /// Removes only the connection on the given port; if that port has no connection, nothing
    /// changes.
    /// </summary>
    private void RemoveConnection(IEnumerable<Connection> connections, string portNumber)
    {
            var connection = connections.FirstOrDefault(item =>
                item.GetStringProperty("SubSourceId") == portNumber);

            if (null != connection)
            {
                ConnectionHelper.Remove(SolutionGraph, connection);
            }
    }

    /// <summary>
    /// Frees the port and the target before adding the new link, so after this call the module has
    /// one connection on this port and the target is not held by any other connection from it.
    /// </summary>
    private void ReplaceConnection(ICollection<Connection> connections, string portNumber)
    {
        var connection = connections.FirstOrDefault(item =>
            item.GetStringProperty("SubSourceId") == portNumber);

        if (null != connection)
        {
            ConnectionHelper.Remove(SolutionGraph, connection);
            // Dropped from the local list too, so the target search below cannot match the
            // connection just removed from the graph.
            connections.Remove(connection);

        }

        // A connection from another port to the same target is also removed, so one target is
        // never reached through both ports.
        connection = connections.FirstOrDefault(item => item.Target is Article target &&
                                                        target == TargetModule);

        if (null != connection)
        {
            ConnectionHelper.Remove(SolutionGraph, connection);
        }

        CreateNewConnection(portNumber);
    }

    #endregion
}
