/*
 * Common base for the ET200_AL rules: it adds a gate so they run only once a passed fact for
 * AllAutoRulesCompletedRule can be resolved, and it exposes a calculation service bound to the
 * ET200_AL device type.
 */
namespace Cyravex.SelectionTool.Business.Rules.ET200Al
{
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Services;
    using Cyravex.SelectionTool.Business.Rules.Base;
    using Cyravex.Rule;
    using Cyravex.Rule.Fact;
    using Cyravex.SelectionTool.Business.Rules.ET200Al.Auto;

    public abstract class BaseDeviceRuleEt200Al : BaseDeviceRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!this.FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this).Any())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each read resolves the global product service and asks the locator again for a service
        /// for the ET200_AL device family. A missing product service raises a RuleException instead
        /// of returning null.
        /// </summary>
        protected ICalculationService CalculationService
        {
            get
            {
                var productService = this.FactLocator.ResolveGlobal<IProductService>();
                if (productService is null)
                {
                    throw new RuleException(this, "No IProductService");
                }

                return CalculationServiceLocator.GetCalculationService(
                    new DeviceType("ET200_AL", productService.GetDeviceFamily("ET200_AL")),
                    productService);
            }
        }
    }
}
