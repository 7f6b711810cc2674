/*
 * An info-level, acknowledgeable rule for S7-1500 devices. It fires when the device has
 * digital-output modules and none of them holds a SumCurrent value that differs from its computed
 * default. Nothing is retracted.
 */
using System;
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S71500;

public class DefaultSumCurrentNotChangedRule : BaseDeviceRuleS71500, IAcknowledgeableRule
{
    public DefaultSumCurrentNotChangedRule()
    {
        RuleType = RuleTypes.Info;
    }
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        // anyNotDefault becomes true once one module deviates; anyDigitalOutputFound keeps devices
        // with no DO modules from being reported.
        bool anyNotDefault = false;
        bool anyDigitalOutputFound = false;
        Device device = GetDevice(deviceGraph);

        System.Collections.Generic.IEnumerable<Module> allDigitalOutputs = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph).Where(module =>
                       ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleProperties.Values.ArticleGroup.DO));
        foreach(Module module in allDigitalOutputs)
        {
            anyDigitalOutputFound = true;
            ValueWithUnit digitalOutputCount = ProductService.GetArticlePropertyValue(module.Mlfb, ArticleProperties.Keys.DigitalOutputCount);
            ValueWithUnit digitalOutputCurrent = ProductService.GetArticlePropertyValue(module.Mlfb, ArticleProperties.Keys.DigitalOutputCurrent);
            // The default sum current is half of channel count times per-channel current. For
            // example, 16 outputs at 0.5 A give 8 A, which is halved to 4 A.
            ValueWithUnit defaultSumCurrent = digitalOutputCount * digitalOutputCurrent;
            defaultSumCurrent = defaultSumCurrent / ValueWithUnit.Create("2", Unit.Number);
            // The stored SumCurrent text is read in the default's unit, and a result with IsNull
            // set is treated as unchanged.
            ValueWithUnit givenSumCurrent = ValueWithUnit.Create(module["SumCurrent"] as string, defaultSumCurrent.Unit);

            if(!givenSumCurrent.IsNull && givenSumCurrent != defaultSumCurrent)
            {
                anyNotDefault = true;
            }
        }

        // Fires only when at least one DO module exists and every one of them kept its default.
        if(!anyNotDefault && anyDigitalOutputFound)
        {
            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
        }
    }

    public override bool When()
    {
        if(!base.When())
            return false;

        return IterateDevices(d => (d.DeviceTypeId == "S7_1500"));
    }
}
