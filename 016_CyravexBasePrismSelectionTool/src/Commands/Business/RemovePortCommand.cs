using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    /// <summary>
    /// Removes a Port from a NetworkInterface
    /// </summary>
    public class RemovePortCommand : BusinessCommand
    {
        private const string RemovePort = "SGA.RemovePort";


        /// <summary>
        /// <see cref="M:Cyravex.Base.Prism.SelectionTool.Commands.Business.BusinessCommand.CommandActionContext"/>
        /// </summary>
        protected override string CommandActionContext => RemovePort;


        /// <summary>
        /// Gets or sets the NetworkInterface to remove the ports from
        /// </summary>
        public NetworkInterface NetworkInterface { get; set; }


        /// <summary>
        /// Gets or sets the <see cref="Port"/>s to remove
        /// </summary>
        public IEnumerable<Port> Ports { get; set; }


        /// <summary>
        /// <see cref="M:Cyravex.Base.Prism.SelectionTool.Commands.Business.BusinessCommand.ActionAfterTransactionContextAction"/>
        /// </summary>
        protected override void ActionAfterTransactionContextAction() { }


        /// <summary>
        /// <see cref="M:Cyravex.Base.Prism.SelectionTool.Commands.Commands.BaseCommand.CanExecuteInternal(System.Object)"/>
        /// </summary>
        protected override bool CanExecuteInternal(object parameter)
        {
            return true;
        }


        /// <summary>
        /// <see cref="M:Cyravex.Base.Prism.SelectionTool.Commands.Commands.BaseCommand.CheckExecuteParameter(System.Object)"/>
        /// </summary>
        protected override bool CheckExecuteParameter(object parameter)
        {
            return Ports != null && Ports.Any();
        }


        /// <summary>
        /// <see cref="M:Cyravex.Base.Prism.SelectionTool.Commands.Commands.BaseCommand.ExecuteInternal(System.Object)"/>
        /// </summary>
        protected override CommandResult ExecuteInternal(object parameter)
        {
            // Null entries are dropped here so the device lookup and the returned facts never see
            // a null port; an empty result still proceeds.
            var portsToRemove = Ports.Where(port => null != port).ToList();
            // The device lookup runs here, before the ports
            // have been removed from the graph.
            var devices = portsToRemove.Select(port => NetworkHelper.GetDeviceForPort(SolutionGraph, port)).ToList();
            // The helper receives the unfiltered Ports, so any null entries reach it as well.
            RemovePortCommandHelper.RemovePorts(SolutionGraph, NetworkInterface, Ports);
            // Facts list the owning devices first, followed by the removed ports themselves.
            var commandResultList = devices.Cast<object>().ToList();
            if (null != Ports)
            {
                commandResultList.AddRange(portsToRemove);
            }
            return new
                CommandResult
                {
                    Facts = commandResultList,
                    TransactionContext = new TransactionContext(RemovePort)
                };
        }
    }
}
