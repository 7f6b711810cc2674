/*
 * Raises an acknowledgeable info-level notice. Every device graph is recorded, and Then adds a
 * violation only for devices whose boolean "ConfigurationControl" property is set. Devices without
 * the property get neither a violation nor a conformity.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Attributes;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

[RulePriority(2)]
public class ConfigurationOptionsReferToTheWholeSetupRule : BaseDeviceRule, IAcknowledgeableRule
{
    public ConfigurationOptionsReferToTheWholeSetupRule()
    {
        RuleType = "Info";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
    }

    public override void Then()
    {
        base.Then();

        // GetDevice is resolved twice per graph: once for the check and once for the violation
        // object.
        foreach (var item in GetWhenResultObjects<ISolutionGraph>())
            if (GetDevice(item).GetBooleanProperty("ConfigurationControl"))
                ConstraintViolations.Add(new RuleConstraintViolation { Object = GetDevice(item), Rule = this });

        MarkAsDone<ConfigurationOptionsReferToTheWholeSetupRule>();
    }

    public override bool When()
    {
        if (!base.When()) return false;

        return IterateDevices(_ => true);
    }
}
