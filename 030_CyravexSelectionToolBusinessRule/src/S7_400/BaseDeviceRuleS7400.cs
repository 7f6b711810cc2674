/*
 * Base for the S7_400 rules: its When adds a guard that the auto rules have completed, and
 * CalculationService resolves the calculation service that the derived rules use.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.S7_400.Auto;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

public abstract class BaseDeviceRuleS7400 : BaseDeviceRule
{
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // Prüfung auf Vollständigkeit der Auto-Regeln
        var autoRuleFacts = FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this);
        // With no passed fact for AllAutoRulesCompletedRule resolved, every derived rule stays
        // inactive, so derived rules run only after that fact has been inserted.
        if (!autoRuleFacts.Any())
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Each read resolves the product service and asks CalculationServiceLocator again, for a
    /// device type with id "S7_400" and the family that the product service returns for "S7_300". A
    /// missing product service throws RuleException.
    /// </summary>
    protected ICalculationService CalculationService
    {
        get
        {
            var productService = FactLocator.ResolveGlobal<IProductService>();
            if (productService == null)
            {
                throw new RuleException(this, "No IProductService");
            }

            return CalculationServiceLocator.GetCalculationService(
                new DeviceType("S7_400", productService.GetDeviceFamily("S7_300")),
                productService);
        }
    }
}
