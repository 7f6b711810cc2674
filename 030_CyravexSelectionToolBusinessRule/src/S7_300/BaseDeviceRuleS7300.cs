/*
 * Common base for the S7_300 check rules. Its When adds a gate, so a rule is active only once
 * AllAutoRulesCompletedRule has left a passed fact in the fact locator. It also supplies a
 * calculation service built for the S7_300 device type from the global product service.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.S7_300.Auto;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
  
    public abstract class BaseDeviceRuleS7300 : BaseDeviceRule
    {
        /// <inheritdoc cref="When()"/>
        /// <remarks>Checkt auch noch, dass alle AutoRules gelaufen sind.</remarks>
        public override bool When()
        {
            // Checken, ob die Grundbedingungen erfüllt sind
            if (!base.When())
            {
                return false;
            }

            // Checken ob alle AutoRules gelaufen sind     
            bool allAutoRulesCompletedRuleFacts = FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this).Any();

            // No passed fact for AllAutoRulesCompletedRule means not all auto rules have run yet,
            // so the rule stays inactive.
            if (!allAutoRulesCompletedRuleFacts)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resolved again on each access; the global IProductService supplies the S7_300 device
        /// family, and if it is absent a RuleException is thrown instead of returning null.
        /// </summary>
        protected ICalculationService CalculationService
        {
            get
            {
                IProductService productService = FactLocator.ResolveGlobal<IProductService>();
                if (productService == null)
                {
                    throw new RuleException(this, "No IProductService");
                }
                return CalculationServiceLocator.GetCalculationService(new DeviceType("S7_300", productService.GetDeviceFamily("S7_300")), productService);
            }
        }
    }
}
