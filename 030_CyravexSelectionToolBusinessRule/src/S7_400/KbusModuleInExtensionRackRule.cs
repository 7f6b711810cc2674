/*
 * Reports an error when a module whose Kbus property is true sits in an extension rack whose
 * activation module does not support Kbus. OnDeviceSelected first gathers every Kbus module from
 * racks of type Extension. For each one, it walks the slots of that module's own rack and stops at
 * the first plugged module in article group ActivationModule. If that module's Kbus property is
 * true, the module passes. Otherwise a violation naming the rack and the module's Mlfb is added,
 * and the device and graph are retracted from the FactLocator. A rack with no activation module
 * produces no violation.
 */
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using System.Collections.Generic;
using System.Linq;
using Module = Cyravex.Business.SelectionTool.Model.Module;
using Rack = Cyravex.Business.SelectionTool.Model.Rack;
using Slot = Cyravex.Business.SelectionTool.Model.Slot;

namespace Cyravex.SelectionTool.Business.Rules.S7_400
{
    public class KbusModuleInExtensionRackRule : BaseDeviceRuleS7400
    {
        public KbusModuleInExtensionRackRule()
        {
            RuleType = "Error";
        }
        
        #region Overrides of BaseDeviceRuleS7400

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            List<Module> modulesWithKBus = new List<Module>();
            var device = GetDevice(deviceGraph);
            var extensionRackList = device.GetArticlesUnplugged<Rack>(deviceGraph).Where(ra => "Extension" == ra.RackType);

            // Without extension racks there is nothing to check; the Where query is evaluated
            // again by the foreach below.
            if (!extensionRackList.Any()) return;

            foreach (Rack extensionRack in extensionRackList)
            {
                //alle module holen zum prüfen of KBus vorhandoe
                foreach (Module module in extensionRack.GetPluggedModules(deviceGraph))
                {
                    if (ProductService.GetArticlePropertyValue(module.Mlfb, "Kbus").AsBool())
                    {
                        modulesWithKBus.Add(module);
                    }
                }
            }

            // wenn Module mit KBus vorhanden:
            if (!modulesWithKBus.Any()) return;

            // Jedes Module prüfen:
            foreach (Module module in modulesWithKBus)
            {
                // The rack is found through the slot the module is plugged into. Two Kbus modules
                // in the same rack therefore repeat the scan and can each add a violation.
                Rack zugehRack = module.GetSlotIncoming(deviceGraph).GetRack(deviceGraph);

                foreach (Slot slotZug in zugehRack.GetSlots(deviceGraph))
                {
                    Module zugehModule = slotZug.PluggedModule(deviceGraph);
                    if (null == zugehModule)
                    {
                        continue;
                    }

                    if (ProductService.IsMemberOfArticleGroup(zugehModule.Mlfb, "ActivationModule"))
                    {
                        if (ProductService.GetArticlePropertyValue(zugehModule.Mlfb, "Kbus").AsBool())
                        {
                            break;
                        }
                        else
                        {
                            ConstraintViolations.Add(new RuleConstraintViolation(device, this)
                            {
                                InvolvedObjects = new object[] { zugehRack.Name , module.Mlfb},
                            });
                            FactLocator.Retract(device);
                            FactLocator.Retract(deviceGraph);
                            break;
                        }
                    }
                }
            }
        }

       
        /// <inheritdoc />
        public override bool When()
        {
            return base.When() && IterateDevices(d => "S7_400" == d.DeviceTypeId);
        }

        #endregion



    }
}
