/*
 * Warns about each electronic module in an ET200_MP device that has no front connector accessory.
 * Every slot of every rack is visited, and slots without a module are skipped. Modules in any
 * group from otherArticleGroups, such as interface, power and communication modules or slot
 * covers, are exempt. A module passes once one of its accessories belongs to a connector group.
 * Otherwise a violation is added with the device as parent, the module as object and the slot as
 * involved object.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp
{
    public class ElectronicModuleNoFrontConnectRule : BaseDeviceRuleEt200Mp
    {

        public ElectronicModuleNoFrontConnectRule()
        {
            RuleType = "Warning";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // Matching intersects group names, so a single shared group name is enough for a
            // match.
            var connectorArticleGroups = new List<string> { "FrontConnector", "FrontConnectorWithCable", "FrontplugModule", "Cable" };
            var otherArticleGroups = new List<string>
            {
                "Interfacemodule", "Powermodule", "PowerSupply", "CommunicationModule", "CommunicationProcessor",
                "FrontConnectorIncluded", "SlotCover"
            };
           
            var device = GetDevice(deviceGraph);
            foreach (var rack in deviceGraph.GetRacks(device))
            {
                foreach (var slot in deviceGraph.GetSlots(rack))
                {
                    // issueFound is reset for each slot and becomes true when a connector
                    // accessory is found; only a false value leads to a violation.
                    var issueFound = false;
                    var electronicModule = deviceGraph.GetModule(slot);
                    if (null == electronicModule)
                    {
                        continue;
                    }

                    var articleGroups = ProductService.GetArticleGroupNames(electronicModule.Mlfb);
                    if (articleGroups.Intersect(otherArticleGroups).Any()) continue;
                    
                    foreach (var accessory in deviceGraph.GetAccessories(electronicModule))
                    {
                        var accessoryArticleGroups = ProductService.GetArticleGroupNames(accessory.Mlfb);
                        if (accessoryArticleGroups.Intersect(connectorArticleGroups).Any())
                        {
                            issueFound = true;
                            break;
                        }
                    }
                    if (!issueFound)
                    {
                        ConstraintViolations.Add(new RuleConstraintViolation { Parent = device, Object = electronicModule, Rule = this, InvolvedObjects = new object[] { slot } });
                    }
                }
            }
        }

        public override bool When()
        {
            return base.When()
                   && IterateDevices(d => d.DeviceTypeId == "ET200_MP");
        }
    }
}
