/*
 * Base for ET200_PRO error rules. These rules run only after the passed fact of
 * AllAutoRulesCompletedRule exists, so they see the graph as completed by all auto rules. The
 * class also provides the ET200_PRO calculation service and a CPU or interface module test.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro;

public abstract class BaseDeviceRuleEt200Pro : BaseDeviceRule
{
    protected ICalculationService CalculationService
    {
        get
        {
            // The product service is resolved again on every access, and a new ET200_PRO device
            // type is built each time before the service is located.
            var productService = FactLocator.ResolveGlobal<IProductService>();
            if (productService == null)
            {
                // Without a global product service, no calculation service can be located, so the
                // rule stops with a RuleException.
                throw new RuleException(this, "No IProductService");
            }
            return CalculationServiceLocator.GetCalculationService(new DeviceType("ET200_PRO", productService.GetDeviceFamily("ET200_PRO")), productService);
        }
    }

    protected bool IsCpuOrIm(Article module)
    {
        // A module qualifies if it is in either the "Interfacemodule" or the "Cpu" article group.
        return ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule") ||
               ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu");
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        var allAutoRulePassedRule = FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this);
        // Until the completion fact is inserted, When returns false and these checks do not run.
        if (!allAutoRulePassedRule.Any())
        {
            return false;
        }

        return true;
    }
}
