/*
 * Base for S7_1200_G2 device rules. They fire only when the base device condition holds and
 * AllAutoRulesCompletedRule has inserted its pass fact, so the auto rules have already finished
 * adjusting the configuration.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.S7_1200_G2.Auto;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200_G2;

public abstract class BaseDeviceRuleS71200G2 : BaseDeviceRule
{
    public override bool When()
    {
        if (!base.When())
            return false;

        var completedAutoRulesRules = FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this);

        if (!completedAutoRulesRules.Any())
            return false;
        
        return true;
    }
    
    /// <summary>
    /// Built anew on each access from the global product service. It throws a RuleException when no
    /// product service is registered, then requests the service for an S7_1200_G2 device type with
    /// its family.
    /// </summary>
    protected Cyravex.Business.SelectionTool.Services.ICalculationService CalculationService
    {
        get
        {
            var productService = FactLocator.ResolveGlobal<Cyravex.Business.SelectionTool.Services.IProductService>();
            if (productService == null)
                throw new Cyravex.Rule.RuleException(this, "No IProductService");
            return CalculationServiceLocator.GetCalculationService(
                new DeviceType("S7_1200_G2", productService.GetDeviceFamily("S7_1200_G2")),
                productService);
        }
    }
}
