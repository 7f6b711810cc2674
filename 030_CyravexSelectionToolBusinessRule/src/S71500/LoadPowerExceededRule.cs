/*
 * Warns when the load power a controller needs is more than its power module can supply. When
 * selects S1500 controllers through IterateDevices. For each one, OnDeviceSelected takes the first
 * plugged module in the power module article group and reads its maximum load power from the
 * product catalog. It then computes the required current via the calculation service and records a
 * violation carrying the limit and the module when the requirement is larger. A missing module or
 * value ends the check with no report.
 */
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S71500;

public class LoadPowerExceededRule : BaseDeviceRuleS71500
{
    public LoadPowerExceededRule()
    {
        RuleType = RuleTypes.Warning;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        // Only the first matching power module is checked; any further power modules are ignored.
        var moduleWithMaxLoadPower = device.GetArticlesPluggedInRacks<Module>(deviceGraph)
                                          .FirstOrDefault(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleProperties.Values.ArticleGroup.Powermodule));
        if (null == moduleWithMaxLoadPower)
        {
            return;
        }

        var maxLoadPower = ProductService.GetArticlePropertyValue(moduleWithMaxLoadPower.Mlfb, ArticleProperties.Keys.MaxLoadPower);
        if (maxLoadPower.IsNull)
        {
            return;
        }

        var requiredPower = CalculationService.CalculateValueWithUnit("Limits.LoadPower.Current", device, deviceGraph);
        if (requiredPower.IsNull)
        {
            return;
        }

        // Equal values pass: a limit of 10 against a need of 10 gives no warning, while a need of
        // 11 does.
        if (maxLoadPower >= requiredPower)
        {
            return;
        }

        // This warning does not retract the device or graph the way the error rules beside it do.
        var constraintViolation = new RuleConstraintViolation
        {
            Object = device,
            Rule = this,
            InvolvedObjects = [maxLoadPower.AsDouble(), moduleWithMaxLoadPower],
        };

        ConstraintViolations.Add(constraintViolation);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => DeviceTypes.Controller.S1500 == d.DeviceTypeId);
    }
}
