/*
 * Warns about each module on an S7-1500 device that has no front connector. It walks rack, slot
 * and module in the device graph, skipping empty slots and modules whose article groups imply an
 * included connector. For every other module it looks through the module's accessories for one in
 * a front-connector group. Each module without one gets its own violation, with the device as
 * parent and the slot as involved object, so one device can yield many warnings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S71500;

public class ElectronicModuleNoFrontConnectRule : BaseDeviceRuleS71500
{
    public ElectronicModuleNoFrontConnectRule()
    {
        RuleType = RuleTypes.Warning;
    }
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        // These are the accessory groups that count as a front connector; the plain "Cable" group
        // name qualifies too.
        List<string> frontconnectorsGroups = new List<string>
        {
            ArticleProperties.Values.ArticleGroup.FrontConnector,
            ArticleProperties.Values.ArticleGroup.FrontConnectorWithCable,
            ArticleProperties.Values.ArticleGroup.FrontplugModule,
            "Cable"
        };

        // These are the module groups that need no separate connector accessory.
        List<string> electronicModuleWithIncludedConnector = new List<string>
        {
            ArticleProperties.Values.ArticleGroup.CPU,
            ArticleProperties.Values.ArticleGroup.Powermodule,
            ArticleProperties.Values.ArticleGroup.PowerSupply,
            ArticleProperties.Values.ArticleGroup.CommunicationModule,
            ArticleProperties.Values.ArticleGroup.CommunicationProcessor,
            ArticleProperties.Values.ArticleGroup.FrontConnectorIncluded
        };

        Device device = GetDevice(deviceGraph);
        
        IEnumerable<Rack> racks = deviceGraph.GetRacks(device);
        foreach(Rack rack in racks)
        {
            IEnumerable<Slot> slots = deviceGraph.GetSlots(rack);
            foreach(Slot slot in slots)
            {
                // Reset per slot so that one module's result never carries over to the next.
                bool connectorInSlot = false;
                Module module = deviceGraph.GetModule(slot);
                // Empty slots need no connector and are skipped.
                if(null == module)
                    continue;

                IEnumerable<string> moduleGroups = ProductService.GetArticleGroupNames(module.Mlfb);
                //Module with included connector is a valid Module, no need to check for accessories etc.
                if(moduleGroups.Intersect(electronicModuleWithIncludedConnector).Any())
                    continue;
                
                IEnumerable<Accessory> accessories = deviceGraph.GetAccessories(module);
                foreach(Accessory accessory in accessories)
                {
                    // Any overlap between the accessory's groups and the connector groups is
                    // enough, and the first match ends the accessory loop.
                    IEnumerable<string> accessoryFrontconnectorGroups = ProductService.GetArticleGroupNames(accessory.Mlfb).Intersect(frontconnectorsGroups);
                    if(!accessoryFrontconnectorGroups.Any())
                        continue;

                    connectorInSlot = true;
                    break;
                }

                // Also true when the module has no accessories at all.
                if(!connectorInSlot)
                {
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Parent = device,
                        Object = module,
                        Rule = this,
                        InvolvedObjects = new object[] { slot }
                    });
                }
            }
        }
    }

    public override bool When()
    {
        if(!base.When())
            return false;

        return IterateDevices(d => (d.DeviceTypeId == "S7_1500"));
    }
}
