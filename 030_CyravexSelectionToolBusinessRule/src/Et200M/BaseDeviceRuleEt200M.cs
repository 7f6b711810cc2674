/*
 * Base class for the ET200_M rules. When() passes only after the base check succeeds and a passed
 * fact for AllAutoRulesCompletedRule can be resolved, so these rules run after the auto rules.
 * Each read of CalculationService builds a fresh ET200_M calculation service from the globally
 * resolved product service, and throws a RuleException if none is registered.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Et200M.Auto;

namespace Cyravex.SelectionTool.Business.Rules.Et200M;

public abstract class BaseDeviceRuleEt200M : BaseDeviceRule
{
    public override bool When()
    {
        if (false == base.When())
        {
            return false;
        }

        var ruleCompletedCondition = FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this);

        if (false == ruleCompletedCondition.Any())
        {
            return false;
        }
    
        return true;
    }
    protected ICalculationService CalculationService
    {
        get
        {
            var productService = FactLocator.ResolveGlobal<IProductService>();
            if(null == productService)
            {
                throw new RuleException(this, "No IProductService");
            }
            return CalculationServiceLocator.GetCalculationService(new DeviceType("ET200_M", productService.GetDeviceFamily("ET200_M"))
                                                 , productService);
        }
    }
}
