/*
 * Base for the ET200_MP rules. Its When returns false until a passed fact for
 * AllAutoRulesCompletedRule can be resolved, so the derived rules only evaluate after that rule
 * has passed. It also supplies the calculation service for the ET200_MP device type.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp
{
    public abstract class BaseDeviceRuleEt200Mp : BaseDeviceRule
    {
        protected ICalculationService CalculationService
        {
            get
            {
                // Resolved again on every access; a missing IProductService throws RuleException
                // rather than yielding null.
                var productService = FactLocator.ResolveGlobal<IProductService>();

                if (productService == null)
                {
                    throw new RuleException(this, "No IProductService");
                }

                return CalculationServiceLocator.GetCalculationService(new DeviceType("ET200_MP", productService.GetDeviceFamily("ET200_MP")), productService);
            }
        }

        public override bool When()
        {
            if (!base.When()) return false;

            if (!FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this).Any()) return false;

            return true;
        }
    }
}
