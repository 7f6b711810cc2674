/*
 * Decides whether the result page is shown, using the flags that SetProposedPowerSupplyUpgrade
 * leaves on the model and the consumption with concurrency factors applied. The page is visible
 * only when no error flag is set, a supply other than the unspecified one is selected, and the
 * consumption is at most 40 A. Its visibility is written on every run. A constraint sending the
 * user back to the consumer page with the error options is returned only when an error flag is
 * set.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;
using JetBrains.Annotations;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Rules
{
    internal class ShowResultPage : BaseRuleTrigger
    {
        public ShowResultPage([NotNull] ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        protected override IConfigurationConstraint GetConfigurationConstraint(
            IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var currentConsumption = StructureHelper.GetCurrentConsumptionWithConcurrencyFactorSum(model);
            var selectedPsu = StructureHelper.GetSelectedPowerSupply(model);
            // A missing sum counts as 0.0, which passes the 40 A limit. For example, 38.5 passes,
            // while 40.1 hides the page even with no error flags, and in that case null is
            // returned.
            var totalConsumptionValue = currentConsumption.HasValue ? currentConsumption.Value : 0.0;
            UserSelectionConfiguratorComposition resultPage = StructureHelper.GetResultPage(model);
            var unspecifiedPsuIsNotSelected = !StructureHelper.IsUnspecifiedPowerSupplySelected(model) &&
                                              selectedPsu != null;
            var currentConsumptionIsValid = totalConsumptionValue <= 40.0;
            var anyErrorsOccured = AnyErrorsOccured(model);
            resultPage.Visible = !anyErrorsOccured &&
                         unspecifiedPsuIsNotSelected &&
                         currentConsumptionIsValid;
            if (anyErrorsOccured)
            {
                var consumptionError = StructureHelper.GetConsumptionErrorOption(model);
                var showPsuUpgradeOption = StructureHelper.GetShowPsuUpgradeOption(model);
                var maxConsumptionReachedErrorOption = StructureHelper.GetMaxConsumptionReachedErrorOption(model);
                var consumerPage = StructureHelper.GetConsumerPage(model);
                var configurationConstraint = new ConfigurationConstraint();
                configurationConstraint.AddOptions(consumptionError, showPsuUpgradeOption, maxConsumptionReachedErrorOption);
                configurationConstraint.AddPages(consumerPage);
                return configurationConstraint;
            }

            return null;
        }

        private bool AnyErrorsOccured(IGraph model)
        {
            return AnyErrorsOnConsumerPage(model);
        }

        private bool AnyErrorsOnConsumerPage(IGraph model)
        {
            var consumptionError = StructureHelper.GetConsumptionErrorOption(model);
            var showPsuUpgradeOption = StructureHelper.GetShowPsuUpgradeOption(model);
            var maxConsumptionReachedErrorOption = StructureHelper.GetMaxConsumptionReachedErrorOption(model);
            // A shown upgrade proposal counts as an error too, since SetProposedPowerSupplyUpgrade
            // sets it only when the chosen supply failed its check.
            return consumptionError.Visible ||
                   showPsuUpgradeOption.Value ||
                   maxConsumptionReachedErrorOption.Visible;
        }
    }
}
