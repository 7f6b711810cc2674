/*
 * Adds an acknowledgeable info notice to an S7-1500 device when any module returned by
 * GetArticlesAllWithOrderOnly belongs to the InputSize article group. Nothing is retracted.
 */
using System;
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S71500;

public class DeratingAnalogInputChannelRule : BaseDeviceRuleS71500, IAcknowledgeableRule
{
    public DeratingAnalogInputChannelRule()
    {
        RuleType = RuleTypes.Info;
    }
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        base.OnDeviceSelected(deviceGraph);

        Device device = GetDevice(deviceGraph);

        if(device == null)
            return;

        // One matching module is enough, and the device gets a single violation however many
        // modules match.
        if(!device.GetArticlesAllWithOrderOnly<Module>(deviceGraph).Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleProperties.Values.ArticleGroup.InputSize)).Any())
            return;

        ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => (d.DeviceTypeId == "S7_1500"));
    }
}
