/*
 * For each result reporting a module whose power cable is not the universal one after a reverse
 * starter, swaps that module's power-cable accessory for the universal cable supplied by the
 * result's device, whose cast to the base-device interface it needs. It runs in the module
 * priority group.
 */
using System.Linq;

using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;


namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Enforcers
{
    internal class PowerCableFromReverseStarterEnforcer : IEnforcer
    {
        public string OldRuleId => null;
        public PriorityGroup PriorityGroup => PriorityGroups.Module;

        public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
        {
            var enforcementDataList = results.Of<PowerCableInIlmNotUniversalAfterReverseStarterResult>();
            foreach (var enforcementData in enforcementDataList)
            {
                var ilm = enforcementData.Module;
                // First throws if the module has no accessory in the PowerCable article group;
                // only the first such accessory is replaced.
                var powerCable = ilm.Accessories().First(a => a.IsMemberOfArticleGroup("PowerCable"));
                ilm.RemoveAccessory(powerCable?.Mlfb);
                ilm.AddAccessory(((IEt200SpBaseDevice)enforcementData.Device).GetUniversalPowerCableForReverseStarterIlm());
            }
        }
    }
}
