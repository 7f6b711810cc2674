/*
 * Swaps the connectors at one or both ends of a network cable and can change the cable's order
 * number and length in place. ExecuteInternal rebuilds each given end through ReconnectConnector
 * and updates the old cable from the new one. It returns the touched ports and cable as facts,
 * with a transaction context named by the action constant.
 */
using System;
using System.Collections.Generic;

using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Shared.Units;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Transaction;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

/// <summary>
/// Klasse, die das Austauschen von Netzwerk-Steckeranschlüssen an einer Leitung implementiert.
/// </summary>
public class ReconnectWithCableCommand : BusinessCommand
{
    #region Constants

    private const string ConnectWithCable = "SGA.Networking.ReconnectWithCable";

    #endregion

    #region Properties

    /// <summary>
    /// When unset, only the connectors are replaced and the cable itself is left alone.
    /// </summary>
    public ConnectWithCableCommand.PhysicalConnectionMetaInfo? Cable { get; set; }

    protected override string CommandActionContext => ConnectWithCable;

    public ConnectWithCableCommand.PhysicalConnectionMetaInfo? LeftConnection { get; set; }

    public ConnectWithCableCommand.PhysicalConnectionMetaInfo? RightConnection { get; set; }

    #endregion

    #region Methods

    protected override void ActionAfterTransactionContextAction()
    {
    }

    protected override bool CanExecuteInternal(object parameter)
    {
        return true;
    }

    protected override bool CheckExecuteParameter(object parameter)
    {
        var networkArticleContainer = SolutionGraph.GetArticleContainer("NetworkArticle");
        if (null == networkArticleContainer)
        {
            throw new CommandException("article container is null.");
        }

        // Without a cable the parameters are accepted; with one, both the old and the new
        // transmission medium must be Cable instances.
        if (!Cable.HasValue)
            return true;
        if (!(Cable.Value.OldTransmissionMedium is Cable))
            throw new CommandException("old cable is null");
        if (!(Cable.Value.TransmissionMedium is Cable))
            throw new CommandException("cable is null");

        return true;
    }

    protected override CommandResult ExecuteInternal(object parameter)
    {
        var facts = new List<IIdentifiable<string>>();

        //LeftConnection
        var articleContainer = SolutionGraph.GetArticleContainer("NetworkArticle");
        // Each end is optional; its port is added to the facts after the connector is replaced.
        if (LeftConnection is not null)
        {
            ReconnectConnector(LeftConnection.Value.Connector, LeftConnection.Value.Port, articleContainer);
            facts.Add(LeftConnection.Value.Port);
        }

        //Right Connection
        if (RightConnection is not null)
        {
            ReconnectConnector(RightConnection.Value.Connector, RightConnection.Value.Port, articleContainer);
            facts.Add(RightConnection.Value.Port);
        }

        // Connect the Cable
        if (Cable?.OldTransmissionMedium is Cable && Cable?.TransmissionMedium is Cable)
        {
            var cableOld = (Cable)Cable.Value.OldTransmissionMedium;
            var cableNew = (Cable)Cable.Value.TransmissionMedium;

            // The old cable object is updated rather than swapped, so it stays the same node and
            // is reported as a fact; its length always follows the new cable, and its order number
            // changes only when it differs.
            if (cableOld.Mlfb == cableNew.Mlfb)
            {
                cableOld.Length = cableNew.Length;
            }
            else
            {
                cableOld.Mlfb = cableNew.Mlfb;
                cableOld.Length = cableNew.Length;
            }
            facts.Add(cableOld);
        }

        var transactionContext = new TransactionContext(ConnectWithCable);
        return new CommandResult { TransactionContext = transactionContext, Facts = facts };
    }

    private void ReconnectConnector(IConnector connector, Port port, ArticleContainer articleContainer)
    {
        ArgumentNullException.ThrowIfNull(connector);
        ArgumentNullException.ThrowIfNull(port);
        ArgumentNullException.ThrowIfNull(articleContainer);
        int physicalConnectionCount;
        // A plain Connector gets one physical connection; a Plug takes its order flag from the
        // container and its count from the product property, defaulting to 1, so a plug listing 2
        // gets two connections.
        if (connector is Connector)
        {
            physicalConnectionCount = 1;
        }
        else if (connector is Plug plug)
        {
            plug.IsOrder = articleContainer.IsOrder;
            physicalConnectionCount = ProductService.GetArticlePropertyValue(plug.Mlfb, "PhysicalConnectionCount")
                .DefaultIfNull(1.As(Unit.Number)).AsInt();
        }
        else
        {
            // Any other connector type aborts the command.
            throw new CommandException("connector has wrong type.");
        }

        var physicalConnections = new List<PhysicalConnection>();
        for (var i = 0; i < physicalConnectionCount; i++)
        {
            physicalConnections.Add(SolutionFactory.CreatePhysicalConnection(connector, connector as Identifiable));
        }

        // The newly created connections are handed, with port and connector, to
        // NetworkHelper.ReplaceConnector.
        NetworkHelper.ReplaceConnector(SolutionGraph, port, connector, physicalConnections);
    }

    #endregion
}
