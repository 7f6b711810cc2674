/*
 * Base for S7-1500 device rules. Its When passes only if the inherited checks pass and a passed
 * fact for AllAutoRulesCompletedRule exists. CalculationService gives derived rules a calculation
 * service for the S7_1500 device type.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.S71500.Auto;

namespace Cyravex.SelectionTool.Business.Rules.S71500;

public abstract class BaseDeviceRuleS71500 : BaseDeviceRule
{
    protected BaseDeviceRuleS71500()
    {
    }

    public override bool When()
    {
        if(!base.When())
            return false;

        if(!FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this).Any())
            return false;

        return true;
    }


    /// <summary>
    /// Resolves the product service and looks up the calculation service anew on each access. It
    /// throws RuleException when no IProductService is registered globally.
    /// </summary>
    protected ICalculationService CalculationService
    {
        get
        {
            var productService = FactLocator.ResolveGlobal<IProductService>();
            if(productService == null)
                throw new RuleException(this, "No IProductService");
            return CalculationServiceLocator.GetCalculationService(new DeviceType("S7_1500", productService.GetDeviceFamily("S7_1500")), productService);
        }
    }
}
