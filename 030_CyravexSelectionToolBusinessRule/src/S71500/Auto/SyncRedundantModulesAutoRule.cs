/*
 * For highly available, redundant S7_1500 devices, the calculator makes the redundant rack's
 * modules follow the original rack. This runs once SyncRedundantRackAutoRule is done. The device
 * subgraph is replaced only when the sync reports a change.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Specific.Controller.S71500;

namespace Cyravex.SelectionTool.Business.Rules.S71500.Auto
{
    public class SyncRedundantModulesAutoRule : BaseDeviceRule
    {
        private HighAvailabilityAndRedundancyCalculator Calculator =>
            new HighAvailabilityAndRedundancyCalculator();
        
        public SyncRedundantModulesAutoRule()
        { 
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            
            // The graph is recorded as a when-result before any sync, so it is listed even when
            // nothing changes.
            WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });

            var originalRack = Calculator.OriginalRackOfDevice(device, deviceGraph);
            var redundantRack = Calculator.RedundantRackOfDevice(deviceGraph, originalRack);
            
            // Without a redundant rack there is nothing to sync. The when-result is still kept.
            if(redundantRack==null) return;
            
            if (Calculator.SyncModulesOfRacks(SolutionGraph, originalRack, redundantRack))
            {
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
            }
        }

        public override bool When()
        {
            if (!IsDone<SyncRedundantRackAutoRule>()) return false;
            // The dependency is checked before the base When, so nothing runs until the rack sync
            // is marked done.
            if (!base.When()) return false;

            // The rule is marked done before iterating, whether or not any device qualifies.
            MarkAsDone<SyncRedundantModulesAutoRule>();
            return IterateDevices(d => "S7_1500" == d.DeviceTypeId && Calculator.IsHighlyAvailableAndRedundant(d));
        }
    }
}
