/*
 * When a DC-UPS is requested, checks that the selected power supply's output current, minus the
 * consumption-plus-reserve total, still covers the DC-UPS battery recharge current. IsRuleViolated
 * reads the total. IsOutputCurrentEnough takes the ordered power-failure bridging units and finds
 * the first one with an article number. It then reads that unit's first accessory's article number
 * and count, and asks a DcUpsCalculator for the battery configuration and recharge current. On a
 * violation, the constraint marks the bridging page and the DC-UPS requested option, and the text
 * is also written to the DC-UPS error option.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Rules
{
    using System.Collections.Generic;
    using System.Linq;
    using Cyravex.Graph;
    using Cyravex.Shared.Units;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
    using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation;
    using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;

    /// <summary>
    /// Checks that the output current of the selected power supply covers the consumption plus reserve and the battery recharge current of the DC-UPS.
    /// </summary>
    internal class NotEnoughOutputCurrent : BaseRuleTrigger
    {
        /// <summary>
        /// Created lazily on first use and then reused for every later evaluation by this instance.
        /// </summary>
        private DcUpsCalculator _dcUpsCalculator;

        /// <inheritdoc />
        public NotEnoughOutputCurrent(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }

        /// <inheritdoc />
        protected override IConfigurationConstraint GetConfigurationConstraint(
            IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Short-circuit evaluation keeps the current check from running at all when no DC-UPS
            // is requested.
            if (!ShouldTriggerRun(model) || !IsRuleViolated(model))
            {
                return ConfigurationConstraint.None;
            }

            var constraint = new ConfigurationConstraint();
            var powerSupplyPage = StructureHelper.GetPowerFailureBridgingPage(model);
            constraint.AddPages(powerSupplyPage);

            var dcUpsOption = StructureHelper.GetDcUsvRequestedOption(model);
            constraint.AddOptions(dcUpsOption);

            string warningText = ServiceWrapper.TextProvider.GetText("PsuAssistant.Rule.NotEnoughOutputCurrent");
            constraint.LocalizedErrorText = warningText;
            SetWarningText(warningText, model);

            return constraint;
        }

        private bool IsRuleViolated(IGraph model)
        {
            var currentConsumptionTotal = StructureHelper.GetTotalConsumptionPlusReserveOption(model);
            var enough = IsOutputCurrentEnough(model, currentConsumptionTotal);

            return !enough;
        }

        private bool IsOutputCurrentEnough(IGraph model, UserSelectionConfiguratorOptionalDouble currentConsumptionTotal)
        {
            if (_dcUpsCalculator == null)
            {
                _dcUpsCalculator = DcUpsCalculator.CreateCalculator(ServiceWrapper.ProductService, ServiceWrapper.Configuration);
            }

            var outputCurrent = GetPowerSupplyOutputCurrent(model);
            // The raw number of the total option is taken as amperes.
            var calculatedCurrentConsumptionTotal = ValueWithUnit.Create(currentConsumptionTotal.Value, Unit.Ampere);
            var units = GetUnits(model);
            foreach (var unit in units)
            {
                // Units without an article number are skipped. The first unit that has one decides
                // the result, because the method returns inside the loop.
                if (TryParseArticleMlfb(model, unit, out var articleMlfb))
                {
                    // Only the first ordered accessory is used. A missing accessory yields an
                    // empty accessory article number and a battery count of zero, and these are
                    // passed to the calculator as they are.
                    var accessory = GetAccessories(model, unit).FirstOrDefault();
                    ParseAccessoryMlfb(model, accessory, out var accessoryMlfb);
                    ParseBatteryCount(model, accessory, out var batteryCount);
                    var batteryConfiguration = _dcUpsCalculator.BatteryConfiguration(accessoryMlfb, articleMlfb, batteryCount);
                    var rechargeCurrent = _dcUpsCalculator.RechargeCurrent(new Cyravex.Business.SelectionTool.Model.Article(articleMlfb), batteryConfiguration.TotalCapacity);
                    // Worked example: a 20 A output with a 15 A total leaves 5 A available. A
                    // recharge current of 4 A passes, while 6 A violates the rule.
                    var availableOutputCurrent = outputCurrent - calculatedCurrentConsumptionTotal;

                    // Recharging and consumption current must not be higher than output current
                    var enough = rechargeCurrent <= availableOutputCurrent;
                    return enough;
                }
            }

            // When no unit has an article number, no recharge current is computed and the rule
            // counts as not violated.
            return true;
        }

        private static IEnumerable<UserSelectionConfiguratorListElement> GetAccessories(IGraph model, UserSelectionConfiguratorListElement unit)
        {
            var accessories = StructureHelper.GetUpsAccessoriesOption(model, unit);
            var children = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, accessories);
            return children;
        }

        private static IEnumerable<UserSelectionConfiguratorListElement> GetUnits(IGraph model)
        {
            UserSelectionConfiguratorList units = StructureHelper.GetPowerFailureBridgingUnitsOption(model);
            var children = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, units);
            return children;
        }

        private ValueWithUnit GetPowerSupplyOutputCurrent(IGraph model)
        {
            string selectedPowerSupply = StructureHelper.GetSelectedPowerSupply(model);
            var maxAllowedCurrent = ServiceWrapper.ProductService.GetArticlePropertyValue(
                selectedPowerSupply,
                "OutputCurrent");
            return maxAllowedCurrent;
        }

        /// <summary>
        /// Returns false with an empty string for a null element or for an article number option
        /// that has no value.
        /// </summary>
        private static bool TryParseArticleMlfb(IGraph model, UserSelectionConfiguratorListElement article, out string articleMlfb)
        {
            if (article == null)
            {
                articleMlfb = string.Empty;
                return false;
            }

            var articleNumber = StructureHelper.GetUpsArticleNumberOption(model, article);
            if (!articleNumber.HasValue)
            {
                articleMlfb = string.Empty;
                return false;
            }

            articleMlfb = articleNumber.Value;
            return true;
        }

        /// <summary>
        /// Discards the success flag, so accessoryMlfb is empty whenever the accessory is missing
        /// or has no article number set.
        /// </summary>
        private static void ParseAccessoryMlfb(IGraph model, UserSelectionConfiguratorListElement accessory, out string accessoryMlfb)
        {
            TryParseArticleMlfb(model, accessory, out accessoryMlfb);
        }

        /// <summary>
        /// The count is zero whenever there is no accessory or no count is set.
        /// </summary>
        private static void ParseBatteryCount(IGraph model, UserSelectionConfiguratorListElement accessory, out int batteryCount)
        {
            if (accessory == null)
            {
                batteryCount = 0;
                return;
            }

            var articleCount = StructureHelper.GetUpsArticleCountOption(model, accessory);
            if (!articleCount.HasValue)
            {
                batteryCount = 0;
                return;
            }

            batteryCount = articleCount.Value;
        }

        private bool ShouldTriggerRun(IGraph model)
        {
            var dcUpsRequested = StructureHelper.GetDcUsvRequestedOption(model).Value;
            return dcUpsRequested;
        }

        /// <summary>
        /// The same DC-UPS error option is written by CannotExtendDcUpsWithPsu, which also clears
        /// it before its own checks; this rule only writes to it.
        /// </summary>
        private void SetWarningText(string warningText, IGraph model)
        {
            var option = StructureHelper.GetDcUsvErrorOption(model);
            option.Value = warningText;
        }
    }
}
