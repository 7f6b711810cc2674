/*
 * Serves as the base for ScalanceXR300 check rules. When passes only after the base check and once
 * a passed fact of the XR300 AllAutoRulesCompletedRule can be resolved for this rule, so the
 * checks see the device after the automatic phase.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ScalanceXR300.Auto;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXR300
{
    public abstract class BaseDeviceRuleScalanceXR300 : BaseDeviceRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this).Any())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A new calculation service is built on each get from the global product service, and a
        /// RuleException is thrown if no product service is registered.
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
                    new DeviceType("ScalanceXR300", productService.GetDeviceFamily("ScalanceXR300")), productService);
            }
        }
    }
}
