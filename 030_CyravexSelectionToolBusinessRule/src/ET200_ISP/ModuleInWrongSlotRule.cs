/*
 * Reports an error when a module plugged in a rack of an ET200_ISP device sits in a slot of the
 * wrong kind. Each plugged module is compared with its incoming slot. Power-supply and
 * interface-module slots must hold exactly the modules of the matching article group, and ordinary
 * slots must hold neither. The first mismatch records the slot name, retracts the device and
 * graph, and ends the check.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Isp;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP
{
    public class ModuleInWrongSlotRule : BaseDeviceRuleEt200Isp
    {
        public ModuleInWrongSlotRule()
        {
            RuleType = "Error";
        }

        /// <summary>
        /// wrongSlot is always set to the module's incoming slot, whether or not the position is
        /// right; the caller reads it only on a false result.
        /// </summary>
        bool HasModuleRightSlotPosition(Module module, out Slot wrongSlot, ISolutionGraph deviceGraph)
        {
            wrongSlot = module.GetSlotIncoming(deviceGraph);
            bool wrongSlotIsModulePowerSuply = Helper.IsPowerSupplySlot(wrongSlot);
            bool wrongSlotIsModuleInterface = Helper.IsInterfaceModuleSlot(wrongSlot);
            bool moduleIsPowerSupply = ProductService.IsMemberOfArticleGroup(module.Mlfb, "PowerSupply");
            bool moduleIsInterface = ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule");

            // Both kinds must agree. A power supply in an ordinary slot fails the first test, and
            // an ordinary module in an interface slot fails the second.
            return wrongSlotIsModulePowerSuply == moduleIsPowerSupply &&
                   wrongSlotIsModuleInterface == moduleIsInterface;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            foreach (var module in device.GetArticlesPluggedInRacks<Module>(deviceGraph))
            {
                if (!HasModuleRightSlotPosition(module, out Slot wrongSlot, deviceGraph))
                {
                    var violation = new Rule.RuleConstraintViolation
                        {
                            Object = device, Rule = this, InvolvedObjects = [wrongSlot.Name]
                        };
                    ConstraintViolations.Add(violation);
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);
                    return;
                }
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_ISP" == d.DeviceTypeId);
        }
    }
}
