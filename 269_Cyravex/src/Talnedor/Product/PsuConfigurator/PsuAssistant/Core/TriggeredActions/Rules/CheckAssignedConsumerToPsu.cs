/*
 * Rejects assigning a consumer that draws more than 3 A to a selected power supply whose output
 * current is below 10 A. It returns null when no supply is selected, when the unspecified supply
 * is selected, or when the supply reaches 10 A. Otherwise it walks the consumers assigned to a
 * supply and stops at the first one over the limit. The resulting constraint covers that
 * consumer's assign option and the consumer list, and flags the consumer page.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Rules
{
    using System.Collections.Generic;
    using Cyravex.Graph;
    using Cyravex.Shared.Units;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
    using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;

    /// <summary>
    /// Implements the rule 6: "If a consumer with a current consumption of a> 3 A is logged into a power supply with a current a <10A,
    /// the consumer cannot / must not be assigned to the associated supply. In case of an error, the consumer page should be displayed."
    /// </summary>
    internal class CheckAssignedConsumerToPsu : BaseRuleTrigger
    {
        /// <inheritdoc />
        public CheckAssignedConsumerToPsu(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }

        /// <inheritdoc />
        protected override IConfigurationConstraint GetConfigurationConstraint(
            IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            string selectedPowerSupply = StructureHelper.GetSelectedPowerSupply(model);
            // An empty selection or the one fixed article number treated as unspecified is not
            // checked against output current, so the rule is skipped.
            if (string.IsNullOrEmpty(selectedPowerSupply) || IsUnspecifiedPsu(selectedPowerSupply))
            {
                return null;
            }

            if (AffectedPowerSupply(selectedPowerSupply))
            {
                var maxAllowedCurrent = ValueWithUnit.Create(3, Unit.Ampere);

                var assignedConsumers = StructureHelper.GetAllAssignToPsuConsumers(model, null);
                foreach (var consumer in assignedConsumers)
                {
                    // Strictly greater: a consumer at exactly 3 A passes, while one at 3.5 A
                    // fails. Only the first offending consumer is reported, because the method
                    // returns inside the loop.
                    if (StructureHelper.GetConsumerCurrentConsumption(model, consumer) > maxAllowedCurrent)
                    {
                        var assignedToPsu = StructureHelper.GetAssignToPsuOption(model, consumer);
                        var consumerList = StructureHelper.GetConsumerList(model);
                        var consumerPage = StructureHelper.GetConsumerPage(model);

                        var constraint = new ConfigurationConstraint();
                        constraint.AddOptions(assignedToPsu);
                        constraint.AddOptions(consumerList);
                        constraint.AddPages(consumerPage);
                        constraint.LocalizedErrorText = ServiceWrapper.GetProgramText("PsuAssistant.Rule.CheckAssignedConsumerToPsu");
                        return constraint;
                    }
                }
            }

            return null;
        }

        private static bool IsUnspecifiedPsu(string selectedPowerSupplyMlfb)
        {
            return "TALNEDOR_0000012" == selectedPowerSupplyMlfb;
        }

        private bool AffectedPowerSupply(string selectedPowerSupplyMlfb)
        {
            var psuOutpuCurrent = ServiceWrapper.ProductService.GetArticlePropertyValue(
                selectedPowerSupplyMlfb,
                "OutputCurrent");
            ValueWithUnit rest = ValueWithUnit.Create(10, Unit.Ampere);
            // Strict comparison: a 5 A supply is affected by the rule, a 10 A supply is not.
            return psuOutpuCurrent < rest;
        }
    }
}
