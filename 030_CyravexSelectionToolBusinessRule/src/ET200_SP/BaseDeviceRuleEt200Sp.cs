/*
 * Shared base for ET200_SP device rules. When requires the base conditions plus at least one
 * passed fact for AllAutoRulesCompletedRule, so these checks wait until the automatic rules have
 * finished. CalculationService resolves the global product service on every read and throws a
 * RuleException if none is registered.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto;


namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public abstract class BaseDeviceRuleEt200Sp : BaseDeviceRule
    {
        protected ICalculationService CalculationService
        {
            get
            {
                var productService = FactLocator.ResolveGlobal<IProductService>();

                if (null == productService)
                {
                    throw new RuleException(this, "No IProductService");
                }

                return CalculationServiceLocator.GetCalculationService(new DeviceType("ET200_SP", productService.GetDeviceFamily("ET200_SP")),
                    productService);
            }
        }

        public override bool When()
        {
            return base.When() && FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this).Any();
        }
    }
}
