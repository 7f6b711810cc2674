/*
 * Base class for ScalanceX500 device rules. When adds a gate on top of the inherited condition, so
 * these rules fire only once at least one passed fact for the ScalanceX500.Auto
 * AllAutoRulesCompletedRule exists. CalculationService builds a calculation service for the
 * ScalanceX500 device type on every access.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ScalanceX500.Auto;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceX500
{
    public abstract class BaseDeviceRuleScalanceX500 : BaseDeviceRule
    {
        public override bool When()
        {
            if (!base.When()) return false;

            // Any single passed fact is enough. With none, the rule stays inactive however the
            // inherited check turns out.
            if (!FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this).Any()) return false;

            return true;
        }

        protected ICalculationService CalculationService
        {
            get
            {
                // The product service is resolved on each get. If no global IProductService is
                // registered, the first use of CalculationService throws a RuleException.
                var productService = FactLocator.ResolveGlobal<IProductService>();

                if (productService == null)
                    throw new RuleException(this, "No IProductService");

                return CalculationServiceLocator.GetCalculationService(
                    new DeviceType("ScalanceX500", productService.GetDeviceFamily("ScalanceX500")), productService);
            }
        }
    }
}
