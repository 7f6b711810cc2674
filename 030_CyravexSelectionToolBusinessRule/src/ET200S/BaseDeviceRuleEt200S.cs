/*
 * Base for the ET200_S rules: When passes only after the inherited check passes and at least one
 * IRulePassedFact for AllAutoRulesCompletedRule resolves, so subclasses wait for that rule.
 * CalculationService builds a calculation service for the ET200_S device type on every read.
 */
#nullable enable

using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200S.Auto;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public abstract class BaseDeviceRuleEt200S : BaseDeviceRule {
    protected ICalculationService CalculationService {
        get {
            var productService = FactLocator.ResolveGlobal<IProductService>();

            if (productService == null) {
                // Throws RuleException instead of returning null, so every read fails when no
                // global IProductService resolves.
                throw new RuleException(this, "No IProductService");
            }

            var calculationService = CalculationServiceLocator.GetCalculationService(new DeviceType("ET200_S", productService.GetDeviceFamily("ET200_S")), productService);
            return calculationService;
        }
    }

    public override bool When() {
        if (!base.When()) {
            return false;
        }

        var passed = FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this);
        if (!passed.Any()) {
            return false;
        }
        
        return true;
    }
}
