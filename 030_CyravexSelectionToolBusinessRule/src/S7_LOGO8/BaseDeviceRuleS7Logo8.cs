/*
 * Shared base for the LOGO8 rules. Its When adds one prerequisite: an AllAutoRulesCompletedRule
 * passed fact from the S7_LOGO8.Auto namespace must already be present, so these checks run only
 * after that auto rule.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.S7_LOGO8.Auto;
using Microsoft.Practices.Unity;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8;

public abstract class BaseDeviceRuleS7Logo8 : BaseDeviceRule {
    public override bool When() {
        if (!base.When()) {
            return false;
        }

        return FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this).Any();
    }

    /// <summary>
    /// Each get resolves the global product service and throws a RuleException if it is missing. It
    /// then asks the locator again for a LOGO8 calculation service, so nothing is cached in this
    /// class.
    /// </summary>
    protected ICalculationService CalculationService {
        get {
            var productService = FactLocator.ResolveGlobal<IProductService>()
                                 ?? throw new RuleException(this, "No IProductService");
            return CalculationServiceLocator.GetCalculationService(
                new Cyravex.Business.SelectionTool.Model.DeviceType("LOGO8", productService.GetDeviceFamily("LOGO8")),
                productService);
        }
    }
}
