/*
 * Base for S7_1200 device rules: they fire only when the base device condition holds and an
 * AllAutoRulesCompletedRule pass fact exists. They also get a calculation service built for the
 * S7_1200 device type.
 */
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.S7_1200.Auto;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200;

public abstract class BaseDeviceRuleS71200 : BaseDeviceRule
{
    public override bool When()
    {
        if (!base.When())
            return false;

        // Whatever its name says, this variable holds AllAutoRulesCompletedRule pass facts; with
        // none, the rule stays idle.
        var modulesInWrongSlotPlacements = 
            FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this);

        if (!modulesInWrongSlotPlacements.Any())
            return false;
        
        return true;
    }
    
    /// <summary>
    /// Resolves the global product service on every access and throws a RuleException when it is
    /// missing. It then asks the locator for the service of an S7_1200 device type together with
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
                new Cyravex.Business.SelectionTool.Model.DeviceType("S7_1200", productService.GetDeviceFamily("S7_1200")),
                productService);
        }
    }
}
