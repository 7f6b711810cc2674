/*
 * For each result flagging a two-bus-adapter module, removes the module's last port from the graph
 * and then renames the port that is last after that to the fixed third-port name. The removal runs
 * before the rename; swapping them would rename the port that is then removed.
 */
using System.Linq;

using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Enforcers
{
    internal class TwoBusAdapterThreePortsEnforcer : IEnforcer
    {
        private const string PortThreeName = "P3 R";

        public string OldRuleId => null;
        public PriorityGroup PriorityGroup => PriorityGroups.Port;

        public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
        {
            var enforcementDataList = results.Of<TwoBusAdapterThreePortsResult>();
            foreach (var enforcementData in enforcementDataList)
            {
                RemoveFourthPortDueToSilentPort(enforcementData.Module, graph);
                RenameThirdPort(enforcementData.Module);
            }
        }

        private static void RemoveFourthPortDueToSilentPort(IModule module, ISolutionGraph graph)
        {
            // Last throws on a module without ports; the last port in the sequence is the one
            // dropped.
            graph.Remove(module.Ports().Last());
        }

        private static void RenameThirdPort(IModule module)
        {
            module.Ports().Last().Name = PortThreeName;
        }
    }
}
