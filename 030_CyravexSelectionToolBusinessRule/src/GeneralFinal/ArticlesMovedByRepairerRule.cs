/*
 * Raises an acknowledgeable warning for devices marked by the "ArticleMovedByRepairer" property.
 * When walks every device through IterateDevices. OnDeviceSelected records a device only when that
 * property reads as true. Then adds one violation per recorded device, passing the device name as
 * the involved object.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Attributes;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

[RulePriority(1)]
public class ArticlesMovedByRepairerRule : BaseDeviceRule, IAcknowledgeableRule
{
    public ArticlesMovedByRepairerRule()
    {
        RuleType = "Warning";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        // A missing property gives a null string, so TryParse fails and the device is skipped.
        // TryParse ignores case and surrounding whitespace, so "True" and " true " both count.
        if (bool.TryParse(device.GetProperty("ArticleMovedByRepairer")?.ToString(), out var isArticleMovedByRepairer) &&
            isArticleMovedByRepairer) WhenResults.Add(new RuleConstraint(device, this));
    }

    public override bool When()
    {
        if (!base.When()) return false;

        return IterateDevices(_ => true);
    }

    public override void Then()
    {
        base.Then();

        foreach (var device in GetWhenResultObjects<Device>())
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                InvolvedObjects = [device.Name]
                ,
                Rule = this
            });
    }
}
