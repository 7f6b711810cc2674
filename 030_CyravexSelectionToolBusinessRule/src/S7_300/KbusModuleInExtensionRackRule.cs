/*
 * Reports an error for each module with Kbus true in an extension rack of an S7_300 device when
 * the first ActivationModule in that module's rack lacks Kbus. Candidate modules are first
 * gathered from all extension racks. Each candidate's rack is then found again through its
 * incoming slot and scanned in slot order.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    public class KbusModuleInExtensionRackRule : BaseDeviceRuleS7300
    {
        public KbusModuleInExtensionRackRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // Holds the candidate modules gathered across all extension racks before any rack is
            // judged.
            var modulesInQuestion = new List<Module>();
            var device = GetDevice(deviceGraph);
            var racks = device
                .GetArticlesUnplugged<Rack>(deviceGraph)
                .Where(ra => ra.RackType == "Extension");

            foreach (var rack in racks)
            {
                var pluggedModules = rack.GetPluggedModules(deviceGraph);

                foreach (var module in pluggedModules)
                {
                    if (ProductService.GetArticlePropertyValue(module.Mlfb,
                        "Kbus").AsBool())
                    {
                        modulesInQuestion.Add(module);
                    }
                }
            }

            if (!modulesInQuestion.Any())
            {
                return;
            }

            foreach (var modInQuestion in modulesInQuestion)
            {
                var rackOfModInQuestion = modInQuestion.GetSlotIncoming(deviceGraph).GetRack(deviceGraph);
                // Only the first ActivationModule in slot order decides. If it has Kbus the rack
                // passes; otherwise one violation is added and the scan stops. A rack with no
                // ActivationModule produces nothing.
                foreach (var slot in rackOfModInQuestion.GetSlots(deviceGraph, false))
                {
                    var pluggedModule = slot.PluggedModule(deviceGraph);
                    if (null == pluggedModule)
                    {
                        continue;
                    }

                    if (!ProductService.IsMemberOfArticleGroup(pluggedModule.Mlfb,
                        "ActivationModule"))
                    {
                        continue;
                    }

                    if (ProductService.GetArticlePropertyValue(pluggedModule.Mlfb,
                        "Kbus").AsBool())
                    {
                        break;
                    }

                    // The violation names the rack, or an empty string when the rack has no name,
                    // plus the candidate's Mlfb. The rack is rescanned for each candidate, so two
                    // Kbus modules in one failing rack give two violations and two retractions.
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[]
                        {
                            rackOfModInQuestion.Name ?? string.Empty,
                            modInQuestion.Mlfb
                        }
                    });
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);
                    break;
                }
            }
        }

        public override bool When()
        {
            return base.When() && IterateDevices(target => "S7_300" == target.DeviceTypeId);
        }
    }
}
