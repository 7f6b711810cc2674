/*
 * Syncs accessories for highly available, redundant S7_1500 devices and runs after
 * SyncRedundantModulesAutoRule. OnDeviceSelected pairs each slot of the original rack with the
 * slot at the same position in the redundant rack. For each pair it asks the calculator to sync
 * the accessories of the two plugged modules. The device subgraph is replaced once if any pair
 * changed.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using static Cyravex.Business.SelectionTool.Model.Extensions.ModuleExtensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Specific.Controller.S71500;

namespace Cyravex.SelectionTool.Business.Rules.S71500.Auto
{
    public class SyncRedundantAccessoriesAutoRule : BaseDeviceRule
    {
        private HighAvailabilityAndRedundancyCalculator Calculator =>
            new HighAvailabilityAndRedundancyCalculator();
        
        public SyncRedundantAccessoriesAutoRule()
        { 
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            
            WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });

            var originalRack = Calculator.OriginalRackOfDevice(device, deviceGraph);
            var redundantRack = Calculator.RedundantRackOfDevice(deviceGraph, originalRack);
            
            // If either rack is missing, work for this device stops here, but the when-result
            // above has already been recorded.
            if(redundantRack==null || originalRack==null) return;
            
            var hasChangedSomething = false;
            
            foreach (var originalSlot in originalRack.GetSlots(deviceGraph))
            {
                var originalModule = originalSlot.PluggedModule(deviceGraph);
                // Slots are matched by position. For example, position 3 of the original rack is
                // paired with position 3 of the redundant rack.
                var redundantModule = redundantRack.GetSlot(originalSlot.SlotPositionInRack, deviceGraph).PluggedModule(deviceGraph);

                // A pair with an empty slot on either side is skipped. The loop keeps going after
                // a change, so every pair is synced before the single replace.
                if (originalModule!=null && redundantModule!=null && Calculator.SyncAccessoriesOfModules(SolutionGraph, device, originalModule, redundantModule))
                    hasChangedSomething = true;
            }
            
            if(hasChangedSomething) RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
        }

        public override bool When()
        {
            if (!IsDone<SyncRedundantModulesAutoRule>()) return false;
            if (!base.When()) return false;

            // The rule is marked done whenever the checks above pass, whether or not any device
            // qualifies.
            MarkAsDone<SyncRedundantAccessoriesAutoRule>();
            return IterateDevices(d => "S7_1500" == d.DeviceTypeId && Calculator.IsHighlyAvailableAndRedundant(d));
        }
    }
}
