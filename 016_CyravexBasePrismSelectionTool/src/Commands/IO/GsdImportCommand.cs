/*
 * Replaces an article's network interfaces during a GSD import inside a business command. Existing
 * interfaces are removed from the solution graph, and one new interface of NetworkType is added at
 * index 0. The result lists the removed interfaces, the parent device, the article and the new
 * interface as facts under the SGA.GsdImport transaction context. Article, NetworkType and
 * PortsCount must be set before execution, because the parameter check accepts anything.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.Base.Prism.SelectionTool.Commands.IO
{
    public class GsdImportCommand : BusinessCommand
    {
        public Article Article { get; set; }

        public string NetworkType { get; set; }

        public int PortsCount { get; set; }

        private const string GsdImport = "SGA.GsdImport";

        protected override string CommandActionContext => GsdImport;

        protected override void ActionAfterTransactionContextAction()
        {
        }

        protected override bool CanExecuteInternal(object parameter)
        {
            return true;
        }

        protected override bool CheckExecuteParameter(object parameter)
        {
            return true;
        }

        protected override CommandResult ExecuteInternal(object parameter)
        {
            var oldNetworkInterfaces = RemoveOldNetworkInterfaces();
            var networkInterface = AddNewNetworkInterface();
            var device = SolutionGraph.GetParent<Device>(Article);
            var commandResult = new CommandResult
            {
                Facts = new List<object>(oldNetworkInterfaces) { device, Article, networkInterface },
                TransactionContext = new Transaction.TransactionContext(GsdImport)
            };
            return commandResult;
        }

        private NetworkInterface AddNewNetworkInterface()
        {
            var networkInterface = SolutionFactory.CreateNetworkInterface("1", NetworkType, 0, false);
            Article.Add(networkInterface, SolutionGraph, 0);
            var properPortsCount = GetProperPortsCount();
            networkInterface.SetProperty("UndefinedPortsCount", properPortsCount);

            return networkInterface;
        }

        private IEnumerable<NetworkInterface> RemoveOldNetworkInterfaces()
        {
            // The list is taken before removal, so the loop works on a fixed snapshot and the
            // removed interfaces can still be returned.
            var oldInterfaces = Article.GetNetworkInterfaces(SolutionGraph).ToList();
            foreach (var networkInterface in oldInterfaces)
            {
                SolutionGraph.Remove(networkInterface);
            }

            return oldInterfaces;
        }

        private int GetProperPortsCount()
        {
            // Only Profinet uses PortsCount, and the count is at least 1: Profinet with 4 gives 4,
            // Profinet with 0 gives 1, and any other type with 4 gives 1.
            var portsCount = NetworkType == "Profinet" ? PortsCount : 1;
            return portsCount < 1 ? 1 : portsCount;
        }
    }
}
