/*
 * Reports the first gap in each rack, meaning an empty slot followed by an occupied one. Slots are
 * sorted by position and scanned from index 2, so the first two slots never count. Each empty slot
 * raises the counter and becomes lastEmptySlot. The first occupied slot after one yields a
 * GapBetweenModulesResult naming the nearest empty slot and ends that rack's scan.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using Cyravex.Shared.FeatureFlag;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules
{
    #nullable enable
    internal class GapBetweenModulesRule : IRule<IEt200SpDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpDevice device)
        {
            foreach (var rack in device.Racks)
            {
                var emptySlotCounter = 0;
                var racksOrdered = rack.Slots.OrderBy(s => s.SlotPositionInRack).ToList();
                ISlot? lastEmptySlot = null;
                
                for (var i = 2; i < racksOrdered.Count; i++)
                {
                    var modulesInSlot = racksOrdered[i].Modules.Count();
                    if (modulesInSlot > 0 && emptySlotCounter > 0)
                    {

                        // When the rule prototype feature flag is in SimulateErrorMode, reaching a
                        // gap throws instead of yielding, so enumerating the results fails.
                        if ((object)Cyravex.Shared.FeatureFlag.FeatureFlags.Service.GetMode(RulePrototypeFeature.Instance) == (object)RulePrototypeFeature.SimulateErrorMode)
                        {
                            throw new System.Exception("Only for test purpose. Deactivate FeatureFlag to remove this exception");
                        }
                        
                        yield return new GapBetweenModulesResult(device, lastEmptySlot);
                        break;
                    }
                
                    if (modulesInSlot == 0)
                    {
                        // Example: sorted indexes 2 occupied, 3 empty and 4 occupied report the
                        // slot at index 3.
                        emptySlotCounter++;
                        lastEmptySlot = racksOrdered[i];
                    }
                } 
            }
        }
    }
}
