/*
 * Raises an error when two PowermoduleElectronic modules sit in consecutive slots of an ET200_PRO
 * device. Devices with fewer than two such modules are skipped. For each module, the slot holding
 * it is found in the device graph, and the module plugged into the next slot is checked. Each
 * match records a violation and retracts the device and its graph via FactLocator.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    public class TwoPowerModuleElectronicNextRule : BaseDeviceRuleEt200Pro
    {
        public TwoPowerModuleElectronicNextRule()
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

            var powerModulesElectronic =
                SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(assignedDevice, "PowermoduleElectronic", deviceGraph, ProductService).ToList();

            if (powerModulesElectronic.Count() < 2)
            {
                return;
            }

            foreach (var powerModuleElectronic in powerModulesElectronic)
            {
                // Find associated slot
                var slot = deviceGraph.GetIdentifiableAssociations<Slot>().Where(slot => slot.Target.Id == powerModuleElectronic.Id).ToList();
                // Each module must be the target of exactly one slot association; zero or several
                // stop the rule with a RuleException.
                if (!slot.Any() || slot.Count() != 1)
                {
                    throw new RuleException(this, "no or to many slots for given powermodule.");
                }
                // A slot with no successor, or a successor with nothing plugged in, ends the check
                // for that module without an error.
                var nextSlot = slot.FirstOrDefault().GetSuccessorSlot(deviceGraph);
                if (null == nextSlot)
                {
                    continue;
                }

                var nextModule = nextSlot.PluggedModule(deviceGraph);
                if (null == nextModule)
                {
                    continue;
                }

                // A pair is detected only from its first module, so two neighbours give one
                // violation and three in a row give two.
                if (ProductService.IsMemberOfArticleGroup(nextModule.Mlfb, "PowermoduleElectronic"))
                {
                    ConstraintViolations.Add(new RuleConstraintViolation {Object = assignedDevice, Rule = this});
                    FactLocator.Retract(assignedDevice);
                    FactLocator.Retract(deviceGraph);
                }
            }
        }

        public override bool When()
        {
            if(!base.When()) return false;
            
            return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
        }
    }
}
