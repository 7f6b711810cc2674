/*
 * Checks whether the selected power supply can carry the total consumption plus reserve. When it
 * cannot, the rule proposes the smallest available supply of the same product line or raises a
 * consumption error. The outcome is written onto the model as flags: the Visible state of both
 * error options, the show-upgrade option's Value, and the proposed upgrade option's Value and
 * Visible state. ShowResultPage reads these flags to decide whether errors exist.
 * ResetProposedUpgrade and SetProposedUpgrade both write the full set, so each run overwrites what
 * the previous run left. A constraint pointing at the consumer page is returned only when no
 * upgrade is found; otherwise the result is null.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;
using JetBrains.Annotations;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Rules
{
    internal class SetProposedPowerSupplyUpgrade : BaseRuleTrigger
    {
        public SetProposedPowerSupplyUpgrade([NotNull] ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        protected override IConfigurationConstraint GetConfigurationConstraint(
            IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            string selectedPowerSupply = StructureHelper.GetSelectedPowerSupply(model);
            // With no supply chosen there is nothing to check, so any earlier proposal and errors
            // are cleared.
            if (selectedPowerSupply == null || string.IsNullOrEmpty(selectedPowerSupply))
            {
                ResetProposedUpgrade(model);
                return null;
            }
            var totalConsumptionOption = StructureHelper.GetTotalConsumptionPlusReserveOption(model);

            // A missing total is treated as 0 A, which passes the 40 A limit for the unspecified
            // supply.
            ValueWithUnit currentConsumption = totalConsumptionOption.HasValue
                ? totalConsumptionOption.Value.As(Unit.Ampere)
                : 0d.As(Unit.Ampere);
            // A valid supply clears all flags, hiding errors that a previous run may have shown.
            if (IsCurrentPowerSupplyValid(model, selectedPowerSupply, currentConsumption))
            {
                ResetProposedUpgrade(model);
                return null;
            }

            string upgradePowerSupplyMlfb;
            if(TryFindUpgrade(selectedPowerSupply, out upgradePowerSupplyMlfb, model))
            {
                SetProposedUpgrade(upgradePowerSupplyMlfb, model);
            }
            else
            {
                // The reset runs first because it hides both error options; the one chosen below
                // is then made visible again. Example: 45 A with no upgrade shows the
                // max-consumption error, and 30 A shows the plain consumption error.
                ResetProposedUpgrade(model);
                var consumptionError = currentConsumption > 40d.As(Unit.Ampere)
                    ? StructureHelper.GetMaxConsumptionReachedErrorOption(model)
                    : StructureHelper.GetConsumptionErrorOption(model);
                var consumerPage = StructureHelper.GetConsumerPage(model);
                consumptionError.Visible = true;
                var configurationConstraint = new ConfigurationConstraint();
                configurationConstraint.AddOptions(consumptionError);
                configurationConstraint.AddPages(consumerPage);
                return configurationConstraint;
            }

            return null;
        }

        private bool IsCurrentPowerSupplyValid(IGraph model, string selectedPowerSupplyMlfb,
            ValueWithUnit requiredOutputCurrent)
        {
            // For the unspecified article only the 40 A limit applies; any other article is valid
            // as long as it is still among the dropdown's available values, whatever the
            // consumption.
            if (IsUnspecifiedPsu(selectedPowerSupplyMlfb))
            {
                ValueWithUnit maxCurrent = 40d.As(Unit.Ampere);
                return requiredOutputCurrent <= maxCurrent;
            }
            var dropDownOption = StructureHelper.GetAvailablePowerSupplyOption(model);
            return dropDownOption.AvailableValues.Contains(selectedPowerSupplyMlfb);
        }

        private void SetProposedUpgrade(string upgradePowerSupplyMlfb, IGraph model)
        {
            var noConcurrencyFactorSelectedError = StructureHelper.GetConsumptionErrorOption(model);
            noConcurrencyFactorSelectedError.Visible = false;
            var maxConsumptionReachedError = StructureHelper.GetMaxConsumptionReachedErrorOption(model);
            maxConsumptionReachedError.Visible = false;
            var showPsuUpgradeOption = StructureHelper.GetShowPsuUpgradeOption(model);
            showPsuUpgradeOption.Value = true;
            var proposedPsuUpgradeOption = StructureHelper.GetProposedPsuUpgrade(model);
            proposedPsuUpgradeOption.Value = upgradePowerSupplyMlfb;
            // Visible is copied from the show flag just set, so the two always agree after this
            // method.
            proposedPsuUpgradeOption.Visible =
                showPsuUpgradeOption.Value;
        }

        private bool IsUnspecifiedPsu(string selectedPowerSupplyMlfb)
        {
            // Compared by exact string equality, case included.
            const string unspecifiedPsu24V = "TALNEDOR_0000012";
            return unspecifiedPsu24V == selectedPowerSupplyMlfb;
        }

        private bool TryFindUpgrade(string forPowerSupplyMlfb, out string result, IGraph model)
        {
            result = string.Empty;
            // The first device type of the article that is a power-supply device type defines the
            // product line; without one, no upgrade is sought.
            var productLine = ServiceWrapper.ProductService.GetDeviceTypeIdsForArticle(forPowerSupplyMlfb)
                .FirstOrDefault(x => DeviceTypes.PowerSupplies.All.Contains(x));
            if (productLine == null)
            {
                return false;
            }

            // Candidates must be among the dropdown's available values, belong to the same product
            // line and pass the 24 V DC check; the lowest OutputCurrent wins, and an empty result
            // means no upgrade.
            var availablePowerSupplies = StructureHelper.GetAvailablePowerSupplyOption(model).AvailableValues
                .Where(mlfb => ServiceWrapper.ProductService.IsMemberOfDeviceType(mlfb, productLine) &&
                               ServiceWrapper.Dc24VoltCalculationService.IsDc24VPowerSupply(mlfb));
            result = availablePowerSupplies.OrderBy(OutputCurrent).FirstOrDefault() ?? string.Empty;
            return !string.IsNullOrEmpty(result);
        }

        private ValueWithUnit OutputCurrent(string psu)
        {
            return ServiceWrapper.ProductService.GetArticlePropertyValue(psu, "OutputCurrent");
        }

        private void ResetProposedUpgrade(IGraph model)
        {
            var noConcurrencyFactorSelectedError = StructureHelper.GetConsumptionErrorOption(model);
            noConcurrencyFactorSelectedError.Visible = false;
            var showPsuUpgradeOption = StructureHelper.GetShowPsuUpgradeOption(model);
            showPsuUpgradeOption.Value = false;
            var proposedPsuUpgradeOption = StructureHelper.GetProposedPsuUpgrade(model);
            proposedPsuUpgradeOption.Value = null;
            proposedPsuUpgradeOption.Visible =
                showPsuUpgradeOption.Value;
            var maxConsumptionReachedError = StructureHelper.GetMaxConsumptionReachedErrorOption(model);
            maxConsumptionReachedError.Visible = false;
        }
    }
}
