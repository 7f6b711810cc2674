/*
 * Raises an error when a RepairSwitch module fitted with a BridgePlug accessory shares a 400V load
 * group with a DisconnectionModule in a lower rack slot. Repair switches without a BridgePlug, or
 * in no load group, are not checked. Each offending module adds a violation and retracts both the
 * device and its graph via FactLocator.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    public class RsmAfterAsmRule : BaseDeviceRuleEt200Pro
    {
        public RsmAfterAsmRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var assignedDevice = GetDevice(deviceGraph);
            if (null == assignedDevice)
            {
                return;
            }

            var rsmModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(assignedDevice, "RepairSwitch", deviceGraph, ProductService).ToList();
            if (!rsmModules.Any())
            {
                return;
            }

            foreach (var rsm in rsmModules)
            {
                var bridgePlug = rsm.GetAccessories(deviceGraph).Any(accessory => ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "BridgePlug"));

                if (!bridgePlug)
                {
                    continue;
                }

                // The load groups are computed again for each checked module, and the first group
                // containing this module is used.
                var relatedLoadGroup = CalculationServiceEt200Pro.GetLoadGroups400V(assignedDevice, deviceGraph, ProductService).FirstOrDefault(g => g.Modules.Contains(rsm));

                if (relatedLoadGroup == null) continue;

                // Positions come from each module's incoming slot. A DisconnectionModule at
                // position 2 and the repair switch at position 5 give 2 < 5 and a violation; a
                // DisconnectionModule at position 6 would not count.
                var after = relatedLoadGroup.Modules.Any(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, "DisconnectionModule") && m.GetSlotIncoming(deviceGraph).SlotPositionInRack < rsm.GetSlotIncoming(deviceGraph).SlotPositionInRack);

                if(!after) continue;

                ConstraintViolations.Add(new RuleConstraintViolation { Object = assignedDevice, Rule = this });
                FactLocator.Retract(assignedDevice);
                FactLocator.Retract(deviceGraph);
            }
        }

        public override bool When()
        {
            if(!base.When()) return false;
            
            return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
        }
    }
}
