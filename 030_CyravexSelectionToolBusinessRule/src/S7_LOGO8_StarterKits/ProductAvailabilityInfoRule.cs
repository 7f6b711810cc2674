/*
 * Reports a LOGO8 starter kit device for which GetDeviceArticleProductAvailability returns false,
 * as a violation carrying the device name. When requires the starter-kit AllAutoRulesCompletedRule
 * passed fact and a LOGO8_StarterKits device. Then inserts this rule's own passed fact.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.S7_LOGO8_StarterKits.Auto;
using Cyravex.SelectionTool.Business.Rules.StarterKits;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8_StarterKits;

public class ProductAvailabilityInfoRule : BaseProductAvailabilityInfoRule {
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph) {
        // The project graph is only checked for presence; without one, the rule adds nothing.
        var projectGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
        if (null == projectGraph)
            return; // for test classes

        var device = GetDevice(deviceGraph);
        if (null == device)
            return;

        var productAvailabilitySuccessfull = GetDeviceArticleProductAvailability(device);
        // Log if some of the articles cannot be selected
        if (!productAvailabilitySuccessfull) {
            ConstraintViolations.Add(new RuleConstraintViolation {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] { device.Name }
            });
        }
    }

    public override void Then() {
        base.Then();
        FactLocator.Insert(new RulePassedFact<ProductAvailabilityInfoRule>(), this);
    }

    public override bool When() {
        if (!base.When()) {
            return false;
        }

        // This check comes before IterateDevices, so no device is visited until the auto rule has
        // passed.
        if (!FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this).Any()) {
            return false;
        }

        return IterateDevices(d => "LOGO8_StarterKits" == d.DeviceTypeId);
    }
}
