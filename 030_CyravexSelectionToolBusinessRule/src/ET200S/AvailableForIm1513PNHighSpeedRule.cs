/*
 * Reports an error for an ET200_S device when one of the modules plugged into its racks has the
 * order number 6ES7151-3BA60-0AB0 and any plugged module is outside the article group
 * AvailableForIm1513PNHighSpeed. When chains the base gate to IterateDevices, and OnDeviceSelected
 * then inspects each selected device graph.
 */
#nullable enable

using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class AvailableForIm1513PNHighSpeedRule : BaseDeviceRuleEt200S {
    public AvailableForIm1513PNHighSpeedRule() {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph) {
        var device = GetDevice(deviceGraph);
        
        if (device == null) {
            return;
        }
        
        var modules = device
            .GetArticlesPluggedInRacks<Module>(deviceGraph)
            .ToList();

        // All returns true for an empty list, so a device with no plugged modules leaves here
        // unchecked.
        if (modules.All(imModule => imModule.Mlfb != "6ES7151-3BA60-0AB0")) {
            return;
        }
        
        // The trigger module itself is tested against the group too, so it also lands in
        // InvolvedObjects when it is not a member.
        var illegalModules = modules
            .Where(module => !ProductService.IsMemberOfArticleGroup(module.Mlfb, "AvailableForIm1513PNHighSpeed"))
            .ToList();

        if (illegalModules.Any()) {
            ConstraintViolations.Add(new RuleConstraintViolation {
                Object = device,
                Rule = this,
                InvolvedObjects = illegalModules.ToArray()
            });
            
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }
    
    public override bool When() {
        if (!base.When()) {
            return false;
        }

        return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
