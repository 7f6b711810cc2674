/*
 * Builds a cable or wireless link between two port endpoints and records it in the solution graph.
 * The transmission medium is first named and added to the "NetworkArticle" article container,
 * which is looked up by name or created. Each endpoint then takes one of two paths. One creates
 * physical connections from a new connector or plug and replugs the port onto it. The other
 * reattaches an existing, unattached physical connection to the medium. The devices owning both
 * ports are returned as facts, and a statistics event is recorded in a finally block, so it is
 * sent even when execution throws.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Base.Prism.SelectionTool.Helper;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.Transaction;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

/// <summary>
/// Command to connection network interfaces.
/// </summary>
/// <seealso cref="Cyravex.Base.Prism.SelectionTool.Commands.Business.BusinessCommand" />
public class ConnectWithCableCommand : BusinessCommand
{
    #region Constants

    /// <summary>
    /// Serves both as the command's action context and as the name of the transaction context in
    /// the result.
    /// </summary>
    private const string ConnectWithCable = "SGA.Networking.ConnectWithCable";

    /// <summary>
    /// Fixed ConnectionType value for the statistics event, sent for wireless media as well as
    /// cables.
    /// </summary>
    private const string EventParametersCable = "Cable";

    #endregion

    #region Public properties

    /// <summary>
    /// Only TransmissionMedium and YPosition are read from this value; TransmissionMedium must be
    /// non-null.
    /// </summary>
    public PhysicalConnectionMetaInfo Cable { get; set; }

    /// <summary>
    /// Gets an action context. Normally an descriptive string message.
    /// </summary>
    /// <value>
    /// Returns the action context.
    /// </value>
    protected override string CommandActionContext => ConnectWithCable;

    /// <summary>
    /// A struct, so reading this property yields a copy. Port is required, and exactly one of
    /// Connector or PhysicalConnection must be set.
    /// </summary>
    public PhysicalConnectionMetaInfo LeftConnection { get; set; }

    public PhysicalConnectionMetaInfo RightConnection { get; set; }

    #endregion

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
        // Always allows execution; invalid input is instead rejected by CheckExecuteParameter,
        // which throws rather than returning false.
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
        // Acts as an exclusive-or on Connector and PhysicalConnection. Example: Connector set and
        // PhysicalConnection null passes and later selects the new-plug path; both null or both
        // set throws.
        if (null == LeftConnection.Port ||
            (null == LeftConnection.Connector && null == LeftConnection.PhysicalConnection) ||
            (null != LeftConnection.Connector && null != LeftConnection.PhysicalConnection))
        {
            throw new CommandException("left connection not set");
        }

        if (null == RightConnection.Port ||
            (null == RightConnection.Connector && null == RightConnection.PhysicalConnection) ||
            (null != RightConnection.Connector && null != RightConnection.PhysicalConnection))
        {
            throw new CommandException("right connection not set");
        }

        // YPosition is not validated and defaults to 0 for a default struct.
        if (null == Cable.TransmissionMedium)
        {
            throw new CommandException("transmissionMedium not set");
        }

        return true;
    }

    /// <summary>
    /// The port and cable must already be in the graph, and the connector must not be yet. This
    /// method adds the connector and routes the port to it.
    /// </summary>
    private void ConnectPortWithNewPlugAndCable(Port port, IConnector connector, ITransmissionMedium cable,
                                                ArticleContainer articleContainer)
    {
        ArgumentNullException.ThrowIfNull(port, nameof(port));
        ArgumentNullException.ThrowIfNull(connector, nameof(connector));
        ArgumentNullException.ThrowIfNull(cable, nameof(cable));

        if (!SolutionGraph.Exists(port))
        {
            throw new SolutionGraphException("port exist not in graph.");
        }

        if (!SolutionGraph.Exists(cable))
        {
            throw new SolutionGraphException("cable exist not in graph.");
        }

        // Guards against adding the same connector twice, since it is inserted into the graph
        // further down.
        if (SolutionGraph.Exists(identifiable => identifiable is IConnector && identifiable == connector))
        {
            throw new SolutionGraphException("plug exist in graph.");
        }

        // Sets how many physical connections the connector gets. A Connector gets 1. A Plug uses
        // the product property "PhysicalConnectionCount", or 1 when that value is null. Example: a
        // value of 2 yields two edges, only the first of which targets the cable.
        var pysicalConnectionMultiplication = 0;
        switch (connector)
        {
            case Connector:
                pysicalConnectionMultiplication = 1;
                break;
            case Plug:
                var plug = connector as Plug;
                // The plug takes the order flag of the container it is about to join.
                plug.IsOrder = articleContainer.IsOrder;

                pysicalConnectionMultiplication = ProductService
                                                  .GetArticlePropertyValue(plug.Mlfb, "PhysicalConnectionCount")
                                                  .DefaultIfNull(1.As(Unit.Number)).AsInt();
                break;
            default:
                throw new CommandException("connector has wrong type.");
        }


        // With a count of zero or less, no physical connection is created and nothing is attached
        // to the cable.
        for (int counter = 0; counter < pysicalConnectionMultiplication; counter++)
        {
            var physicalConnection = SolutionFactory.CreatePhysicalConnection(connector, connector as Identifiable);

            //Nur eine Physikalische Verbindung wird mit dem Kabel verbunden, die anderen werden nur ohne Abhängigkeiten hinzugefügt
            if (counter == 0)
            {
                // Only the first physical connection is attached to the medium; any others are
                // added as edges without a target.
                physicalConnection.Target = cable;
            }

            SolutionGraph.AddEdge(physicalConnection);

        }

        // A plain Connector becomes a bare graph node, while a Plug is added as an article of the
        // container.
        if (connector is Connector)
        {
            SolutionGraph.AddNode(connector as Identifiable);
        }
        else
        {
            ArticleContainerHelper.AddArticles(SolutionGraph, articleContainer, new Article[] { connector as Plug }, true);
        }

        // Runs last, so the port is only replugged once its new connector is present in the graph.
        GraphExtensions.ReplugWithNewTarget(SolutionGraph, port, connector as Identifiable);
    }

    /// <summary>
    /// Reuses an existing physical connection instead of creating one. The port is only checked for
    /// presence in the graph, and the physical connection must not yet have a transmission medium.
    /// </summary>
    private void ConnectPortWithPlugAndCable(Port port, PhysicalConnection physicalConnection, ITransmissionMedium cable)
    {
        ArgumentNullException.ThrowIfNull(port, nameof(port));
        ArgumentNullException.ThrowIfNull(physicalConnection, nameof(physicalConnection));
        ArgumentNullException.ThrowIfNull(cable, nameof(cable));

        if (!SolutionGraph.Exists(port))
        {
            throw new SolutionGraphException("port exist not in graph.");
        }

        if (!SolutionGraph.Exists(cable))
        {
            throw new SolutionGraphException("cable exist not in graph.");
        }

        if (!SolutionGraph.Exists(physicalConnection))
        {
            throw new SolutionGraphException("physical connection exist not in graph.");
        }

        if (null != physicalConnection.TransmissionMedium)
        {
            throw new SolutionGraphException("physical connection is connected.");
        }

        // Retargets the existing physical connection from its current target to the cable.
        GraphExtensions.ReplugWithNewTarget(SolutionGraph, physicalConnection, cable);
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
        try
        {
            // Network cables and media share one container, found by this name or newly created.
            var networkProductArticleContainerName = "NetworkArticle";
            var articleContainer = SolutionGraph.GetArticleContainer(networkProductArticleContainerName) ??
                                   SolutionFactory.CreateArticleContainer(networkProductArticleContainerName);

            var transmissionMedium = Cable.TransmissionMedium;
            // Copies the vertical networking position from the command input onto the medium
            // before it is added.
            transmissionMedium.NetworkingPositionY = Cable.YPosition;

            // A Cable is named as a cable and added as an orderable article; any other medium is
            // named as a wireless LAN and added as a transmission medium.
            if (transmissionMedium is Cyravex.Business.SelectionTool.Model.Network.Cable)
            {
                (transmissionMedium as Cyravex.Business.SelectionTool.Model.Network.Cable).IsOrder =
                    articleContainer.IsOrder;
                transmissionMedium.Name =
                    SolutionProductHelper.CreateCableName(SolutionGraph, ProductService, LocaleAppComponent.CurrentCulture);

                ArticleContainerHelper.AddArticles(SolutionGraph, articleContainer,
                    new Article[] { transmissionMedium as Cyravex.Business.SelectionTool.Model.Network.Cable }, true);
            }
            else
            {
                transmissionMedium.Name =
                    SolutionProductHelper.CreateWirelessLanName(SolutionGraph, ProductService, LocaleAppComponent.CurrentCulture);
                ArticleContainerHelper.AddTransmissionMedium(SolutionGraph, articleContainer, transmissionMedium, true);
            }

            // Each side runs exactly one of the two paths when validation passed. If both or
            // neither of Connector and PhysicalConnection were set, no path runs for that side.
            if (null != LeftConnection.Connector)
            {
                if (null == LeftConnection.PhysicalConnection)
                {
                    ConnectPortWithNewPlugAndCable(LeftConnection.Port, LeftConnection.Connector, transmissionMedium, articleContainer);
                }
            }

            if (null == LeftConnection.Connector)
            {
                if (null != LeftConnection.PhysicalConnection)
                {
                    ConnectPortWithPlugAndCable(LeftConnection.Port, LeftConnection.PhysicalConnection, transmissionMedium);
                }
            }

            if (null != RightConnection.Connector)
            {
                if (null == RightConnection.PhysicalConnection)
                {
                    ConnectPortWithNewPlugAndCable(RightConnection.Port, RightConnection.Connector, transmissionMedium, articleContainer);
                }
            }

            if (null == RightConnection.Connector)
            {
                if ( null != RightConnection.PhysicalConnection)
                {
                    ConnectPortWithPlugAndCable(RightConnection.Port, RightConnection.PhysicalConnection, transmissionMedium);
                }
            }

            // Reuses the action context name for the transaction, with no further context objects.
            var transactionContext = new TransactionContext(ConnectWithCable, null, null);

            return new CommandResult {TransactionContext = transactionContext, Facts = AffectedIdentifiables()};
        }
        finally
        {
            // Runs whether the try block returned or threw, so a failed connection attempt is also
            // counted.
            var eventParameters = new Dictionary<string, string> {["ConnectionType"] = EventParametersCable};

            StatisticsService.RecordAsync(
                StatisticsEventIds.ConnectionChanged, eventParameters, LocaleAppComponent.CurrentCulture.TwoLetterISOLanguageName);
        }
    }

    /// <summary>
    /// Yields up to two devices, one per endpoint, and skips the right one when it is the same
    /// device as the left. Since this is an iterator, the graph lookups happen only when Facts is
    /// enumerated.
    /// </summary>
    private IEnumerable<Identifiable> AffectedIdentifiables()
    {
        var affectedOfLeftConnection = AffectedIdentifiableOfConnection(LeftConnection);
        if (affectedOfLeftConnection != null)
        {
            yield return affectedOfLeftConnection;
        }

        var affectedOfRightConnection = AffectedIdentifiableOfConnection(RightConnection);
        if (affectedOfRightConnection != null && affectedOfRightConnection != affectedOfLeftConnection)
        {
            yield return affectedOfRightConnection;
        }
    }

    private Identifiable AffectedIdentifiableOfConnection(PhysicalConnectionMetaInfo connection)
    {
        // A missing port yields null, which the caller skips instead of adding to the facts.
        if (connection.Port == null)
        {
            return null;
        }

        return SolutionGraph.GetDeviceForPort(connection.Port);
    }

    #endregion

    #region Nested Types

    /// <summary>
    /// Describes one endpoint of the link. As a struct, changes made to a copy do not reach the
    /// command's properties.
    /// </summary>
    [DebuggerDisplay("Port={Port}, Connector={Connector}, YPosition={YPosition}")]
    public struct PhysicalConnectionMetaInfo
    {
        public IConnector Connector { get; set; }

        public ITransmissionMedium OldTransmissionMedium { get; set; }

        public PhysicalConnection PhysicalConnection { get; set; }

        public Port Port { get; set; }

        public ITransmissionMedium TransmissionMedium { get; set; }

        public double YPosition { get; set; }
    }

    #endregion
}
