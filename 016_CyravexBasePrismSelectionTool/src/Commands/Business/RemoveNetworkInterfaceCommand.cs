/*
 * Removes the NetworkInterface set as a property from the solution graph. It reports the interface
 * and its owning device as facts, under a transaction context with no do/undo messages.
 */
using System.Collections.Generic;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    /// <summary>
    /// Removes a eiter a single object from the graph
    /// </summary>
    public class RemoveNetworkInterfaceCommand : BusinessCommand
    {
        private const string RemoveNetworkInterface = "SGA.RemoveNetworkInterface";

        /// <inheritdoc />
        protected override string CommandActionContext => RemoveNetworkInterfaceCommand.RemoveNetworkInterface;

        /// <summary>
        /// NetworkInterface to Remove
        /// </summary>
        public NetworkInterface NetworkInterface { get; set; }

        /// <inheritdoc />
        protected override void ActionAfterTransactionContextAction()
        {
            //no action
        }

        /// <inheritdoc />
        protected override bool CanExecuteInternal(object parameter)
        {
            return true;
        }

        /// <inheritdoc />
        protected override bool CheckExecuteParameter(object parameter)
        {
            // An unset interface makes the parameter check return false rather than throw an
            // exception.
            return NetworkInterface != null;
        }

        /// <inheritdoc />
        protected override CommandResult ExecuteInternal(object parameter)
        {
            // The device is looked up before the interface is removed, while the interface is
            // still in the graph.
            var device = NetworkHelper.GetDeviceForNetworkInterface(SolutionGraph, NetworkInterface);

            SolutionGraph.Remove(NetworkInterface);

            // The facts list the owning device first, then the removed interface.
            return new CommandResult
            {
                Facts = new List<object> { device, NetworkInterface },
                TransactionContext = new TransactionContext(RemoveNetworkInterface, null, null)
            };
        }
    }
}
