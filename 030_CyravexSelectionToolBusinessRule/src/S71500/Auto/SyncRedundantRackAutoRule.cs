/*
 * First step of the redundancy chain. For each S7_1500 device, the calculator is asked to create
 * or delete the redundant rack, and the device subgraph is replaced when that reports a change.
 * Marking this rule done lets SyncRedundantModulesAutoRule run.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Specific.Controller.S71500;

namespace Cyravex.SelectionTool.Business.Rules.S71500.Auto
{
    public class SyncRedundantRackAutoRule : BaseDeviceRule
    {
        private HighAvailabilityAndRedundancyCalculator Calculator =>
            new HighAvailabilityAndRedundancyCalculator();
        
        public SyncRedundantRackAutoRule()
        { 
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            
            WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
            
            if (Calculator.CreateOrDeleteRedundantRack(SolutionGraph, device))
            {
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
            }
        }

        public override bool When()
        {
            if (!base.When()) return false;

            MarkAsDone<SyncRedundantRackAutoRule>();
            // Unlike the later sync rules, selection here does not test for redundancy. Every
            // S7_1500 device therefore reaches CreateOrDeleteRedundantRack, not just redundant
            // ones.
            return IterateDevices(d => "S7_1500" == d.DeviceTypeId);
        }
    }
}
