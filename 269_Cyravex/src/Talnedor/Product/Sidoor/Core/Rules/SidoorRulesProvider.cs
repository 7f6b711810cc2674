/*
 * Supplies one rules group that applies to devices whose DeviceTypeId is Sidoor. The group lists
 * the auto rules, the AllAutoRulesCompletedRule marker and the check rules. The validator given to
 * the constructor is passed only to ConfigurationInvalidRule.
 */
using System.Collections.Generic;
using Cyravex.Base.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Talnedor.Product.Sidoor.Core.ConfigurationValidation;
using Cyravex.Talnedor.Product.Sidoor.Core.Rules.Auto;

namespace Cyravex.Talnedor.Product.Sidoor.Core.Rules
{
    public class SidoorRulesProvider : BaseRulesProvider
    {
        private readonly ISidoorValidator _validator;

        public SidoorRulesProvider(ISidoorValidator validator)
        {
            _validator = validator;
        }


        public override IEnumerable<IRulesGroup> GetRulesGroups()
        {
            yield return CreateRulesGroup<Device>(d => "Sidoor" == d.DeviceTypeId, SidoorRules());
        }

        /// <summary>
        /// As an iterator, this method creates fresh rule instances each time the sequence is
        /// enumerated, so rule state is not shared between enumerations.
        /// </summary>
        private IEnumerable<IRule> SidoorRules()
        {
            yield return new ResetSuccessorForEmptyComponentsAutoRule();
            yield return new SetSchematicOneAutoRule();
            yield return new SetComponentSlotsUsabilitiesAutoRule();
            yield return new ExtentsWithCircuitBreakerAutoRule();
            yield return new SetOrderPropertyOfPseudoArticleAutoRule();
            yield return new AllAutoRulesCompletedRule();

            yield return new ModuleInWrongSlotRule();
            yield return new DeviceIncompleteRule();
            yield return new PowerSupplyRecommendationRule();
            yield return new ConfigurationInvalidRule(_validator);
            yield return new MandatoryCircuitBreakerRule();
        }
    }
}
