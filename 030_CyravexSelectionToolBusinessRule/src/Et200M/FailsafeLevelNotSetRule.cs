/*
 * Warns when a separator module in an ET200_M device's racks has an empty failsafe type, and
 * attaches that module to the violation. Nothing is retracted, so other rules still see the
 * device.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200M;

public class FailsafeLevelNotSetRule : BaseDeviceRuleEt200M
{
    public FailsafeLevelNotSetRule()
    {
        RuleType = "Warning";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        object failTypeValue = null;

        foreach (var separatorModule in SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, ArticleProperties.Values.ArticleGroup.SeparatorModule, deviceGraph, ProductService))
        {
            separatorModule.TryGetValue(ArticleProperties.Keys.FailsafeType, out failTypeValue);
            // A failsafe value that is not a string does not trigger the warning here.
            if (ObjectHelper.IsStringAndNullOrEmpty(failTypeValue))
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { separatorModule }
                });
                // Returning after the first hit gives at most one warning per device.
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

        return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
    }
}
