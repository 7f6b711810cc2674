/*
 * Checks that, when a DC-UPS is requested, the selected power supply delivers at least 5 A output
 * current. GetConfigurationConstraint first clears the text on the DC-UPS error option. It returns
 * ConfigurationConstraint.None when no DC-UPS is requested or the supply is sufficient. Otherwise
 * it builds a constraint on the power-failure bridging page and the DC-UPS requested option, and
 * writes the same localized text into the DC-UPS error option.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Rules
{
    using System.Collections.Generic;
    using Cyravex.Graph;
    using Cyravex.Shared.Units;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
    using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;

    /// <summary>
    /// Implements the rule 1: "In combination with a DC-UPS no Booster module below 5 A can be selected"
    /// </summary>
    internal class CannotExtendDcUpsWithPsu : BaseRuleTrigger
    {
        /// <summary>
        /// Threshold in amperes. It is turned into a unit value with As(Unit.Ampere) before the
        /// comparison.
        /// </summary>
        private const int MinAllowedOutputCurrent = 5;

        /// <inheritdoc />
        public CannotExtendDcUpsWithPsu(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }

        /// <inheritdoc />
        protected override IConfigurationConstraint GetConfigurationConstraint(
            IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Cleared before any check, so a text set by an earlier failing evaluation disappears
            // once the rule passes or no longer applies.
            ResetErrorText(model);
            if (!ShouldTriggerRun(model))
            {
                return ConfigurationConstraint.None;
            }

            if (!IsRuleViolated(model))
            {
                return ConfigurationConstraint.None;
            }

            var constraint = new ConfigurationConstraint();
            var powerSupplyPage = StructureHelper.GetPowerFailureBridgingPage(model);
            constraint.AddPages(powerSupplyPage);

            var dcUpsOption = StructureHelper.GetDcUsvRequestedOption(model);
            constraint.AddOptions(dcUpsOption);

            string errorText = ServiceWrapper.TextProvider.GetText("PsuAssistant.Rule.CannotExtendDcUsvWithPsuUnder5A");
            constraint.LocalizedErrorText = errorText;
            SetErrorText(errorText, model);

            return constraint;
        }

        private bool IsRuleViolated(IGraph model)
        {
            var dcUpsRequested = StructureHelper.GetDcUsvRequestedOption(model).Value;
            bool powerSupplyAvailable = IsPowerSupplyAvailable(model);

            // ShouldTriggerRun already requires the DC-UPS option, so on that path the result
            // depends only on the output current.
            return dcUpsRequested && !powerSupplyAvailable;
        }

        private bool IsPowerSupplyAvailable(IGraph model)
        {
            var selectedPowerSupply = StructureHelper.GetSelectedPowerSupply(model);
            // Compares the article's OutputCurrent property in amperes. For example, 2.5 A fails
            // and exactly 5 A passes.
            var available = GetOutputCurrent(selectedPowerSupply) >= MinAllowedOutputCurrent.As(Unit.Ampere);

            return available;
        }

        private ValueWithUnit GetOutputCurrent(string articleNumber)
        {
            return ServiceWrapper.ProductService.GetArticlePropertyValue(articleNumber, "OutputCurrent");
        }

        private bool ShouldTriggerRun(IGraph model)
        {
            var dcUpsRequested = StructureHelper.GetDcUsvRequestedOption(model).Value;
            return dcUpsRequested;
        }

        private void ResetErrorText(IGraph model)
        {
            var option = StructureHelper.GetDcUsvErrorOption(model);
            option.Value = string.Empty;
        }

        private void SetErrorText(string errorText, IGraph model)
        {
            var option = StructureHelper.GetDcUsvErrorOption(model);
            option.Value = errorText;
        }
    }
}
