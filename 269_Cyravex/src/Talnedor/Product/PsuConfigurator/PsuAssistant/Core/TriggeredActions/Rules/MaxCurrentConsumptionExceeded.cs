/*
 * Flags the consumer page when the chosen reserve plus the total consumption weighted by the
 * concurrency factor exceeds 40 A. Both values must be set; otherwise the rule returns null and
 * nothing is marked. On a violation, the constraint covers the reserve option, the concurrency
 * factor option and the consumer list, and flags the consumer page.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Rules
{
    using System.Collections.Generic;
    using Cyravex.Graph;
    using Cyravex.Shared.Units;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
    using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;

    /// <summary>
    /// Implements the rule 1: "If the sum of reserve and consumption is more than 40A, it\textquotesingle s an error"
    /// </summary>
    internal class MaxCurrentConsumptionExceeded : BaseRuleTrigger
    {
        /// <inheritdoc />
        public MaxCurrentConsumptionExceeded(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }

        /// <inheritdoc />
        protected override IConfigurationConstraint GetConfigurationConstraint(
            IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            UserSelectionConfiguratorOptionalDouble selectedReserveOption = StructureHelper.GetReserveOption(model);
            var totalCurrentConsumptionWithFactorOption = StructureHelper.GetCurrentConsumptionWithConcurrencyFactorSum(model);

            // For this case, there is no requirement and no compatibility with the subsequent rules. Therefore an "isValid" check is necessary.
            var isValid = selectedReserveOption.HasValue && totalCurrentConsumptionWithFactorOption.HasValue;
            if (!isValid)
            {
                return null;
            }

            // Both values are added as plain numbers and the sum is treated as amperes. For
            // example, a reserve of 5 and a weighted consumption of 36 give 41 A.
            var sum = ValueWithUnit.Create(selectedReserveOption.Value + totalCurrentConsumptionWithFactorOption.Value, Unit.Ampere);
            var maxCurrentConsumption = ValueWithUnit.Create(40d, Unit.Ampere);
            // Exactly 40 A still passes; only a sum above it is an error.
            if (sum <= maxCurrentConsumption)
            {
                return null;
            }

            var consumerList = StructureHelper.GetConsumerList(model);
            var concurrencyOption = StructureHelper.GetConcurrencyFactorOption(model);
            var consumptionPage = StructureHelper.GetConsumerPage(model);
            var constraint = new ConfigurationConstraint();
            // All three inputs behind the sum are marked, so the user sees every option that can
            // bring it back under the limit.
            constraint.AddOptions(selectedReserveOption, concurrencyOption, consumerList);
            constraint.AddPages(consumptionPage);
            constraint.LocalizedErrorText = ServiceWrapper.GetProgramText("PsuAssistant.Rule.MaxCurrentConsumptionExceeded");

            return constraint;
        }
    }
}
