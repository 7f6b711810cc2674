/*
 * Removes any mix of devices, network interfaces, networks, ports and transmission media that
 * callers set as properties. It hands them, together with the placement location, to a
 * NetworkViewHelper over the solution graph. The helper's RemoveNetwork performs the removal and
 * returns the affected identifiables, which become the command's facts. The transaction context
 * uses the RemoveSelection text and has no do/undo messages.
 */
using System.Collections.Generic;

using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Base.Prism.SelectionTool.Helper;
using static Cyravex.Base.SelectionTool.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    /// <summary>
    /// Removes the passed network component (device, network interface, network)
    /// </summary>
    public class RemoveNetworkComponentsCommand : BusinessCommand
    {
        /// <summary>
        /// Serves both as the command action context and as the transaction context text.
        /// </summary>
        private const string RemoveSelection = "SGA.Networking.RemoveSelection";

        /// <inheritdoc />
        protected override string CommandActionContext => RemoveNetworkComponentsCommand.RemoveSelection;

        /// <summary>
        /// Network Interfaces of <see cref="Device"/>
        /// </summary>
        public IEnumerable<NetworkInterface> NetworkInterfaces { get; set; }

        /// <summary>
        /// Networks to Remove
        /// </summary>
        public IEnumerable<Network> Networks { get; set; }

        /// <summary>
        /// Placement Location of NetView
        /// </summary>
        public PlacementLocations? PlacementLocation { get; set; }

        /// <summary>
        /// Ports of Devices
        /// </summary>
        public IEnumerable<Port> Ports { get; set; }

        /// <summary>
        /// Cable Connections
        /// </summary>
        public IEnumerable<ITransmissionMedium> TransmissionMediums { get; set; }

        /// <summary>
        /// Devices
        /// </summary>
        public IEnumerable<Device> Devices { get; set; }

        /// <inheritdoc />
        protected override void ActionAfterTransactionContextAction()
        {
            //no action
        }

        /// <inheritdoc />
        protected override bool CanExecuteInternal(object parameter)
        {
            // Always executable; whether anything is removed depends on which collections the
            // caller set.
            return true;
        }

        /// <inheritdoc />
        protected override bool CheckExecuteParameter(object parameter)
        {
            // A missing placement location throws a CommandException instead of returning false.
            if (!PlacementLocation.HasValue)
            {
                throw new CommandException("placement location not set as command property");
            }
            return true;
        }

        /// <inheritdoc />
        protected override CommandResult ExecuteInternal(object parameter)
        {
            // Each collection is passed exactly as it was set, including any left null.
            var removeHelper = new NetworkViewHelper(SolutionGraph)
            {
                Devices = Devices,
                NetworkInterfaces = NetworkInterfaces,
                Networks = Networks,
                PlacementLocation = PlacementLocation,
                Ports = Ports,
                TransmissionMediums = TransmissionMediums,
            };

            var affectedIdentifiables = removeHelper.RemoveNetwork();
            Cyravex.Transaction.TransactionContext context = new TransactionContext(RemoveSelection, null, null);

            return new CommandResult
            {
                TransactionContext = context,
                Facts = affectedIdentifiables
            };
        }
    }
}
