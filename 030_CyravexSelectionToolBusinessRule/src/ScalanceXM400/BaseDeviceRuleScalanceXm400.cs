/*
 * Supplies the shared gate and calculation-service access for the ScalanceXM400 rules. When passes
 * only if the base checks pass and at least one passed fact for the AllAutoRulesCompletedRule
 * imported from the ScalanceXM400.Auto namespace can be resolved, so subclasses fire only after
 * that automatic phase. CalculationService builds a new lookup each time it is read.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ScalanceXM400.Auto;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXM400
{
    public abstract class BaseDeviceRuleScalanceXm400 : BaseDeviceRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // An empty result means the automatic phase has not finished, so the rule stays
            // inactive.
            if (!FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this).Any())
            {
                return false;
            }
            
            return true;
        }

        protected ICalculationService CalculationService
        {
            get
            {
                // The product service is resolved globally on each read. A missing service raises
                // RuleException instead of passing null into the lookup.
                var productService = FactLocator.ResolveGlobal<IProductService>();
                if (productService == null)
                {
                    throw new RuleException(this, "No IProductService");
                }
                return
                    CalculationServiceLocator.GetCalculationService(new DeviceType("ScalanceXM400",
                        productService.GetDeviceFamily("ScalanceXM400")), productService);
            }
        }
    }
}
