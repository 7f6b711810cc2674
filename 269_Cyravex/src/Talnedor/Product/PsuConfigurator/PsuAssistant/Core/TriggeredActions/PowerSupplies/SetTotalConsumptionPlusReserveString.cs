/*
 * Builds the displayed text for the total consumption plus reserve on the power-supplies page, or
 * clears and hides it. The text is reset when the consumer page is hidden, or when no consumer is
 * assigned to the PSU and the reserve is unset or zero. Otherwise the total is formatted with two
 * decimals, inserted into a program text template, and shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Shared;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.PowerSupplies
{
    internal class SetTotalConsumptionPlusReserveString(ServiceWrapper serviceWrapper) : TriggeredAction(serviceWrapper)
    {
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Consumers";
                yield return "TotalConsumptionPlusReserve";
                yield return "Consumer.AssignToPsu";
                yield return "Reserve";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var totalConsumptionStringOption = StructureHelper.GetTotalConsumptionPlusReserveStringOption(model, "PowerSupplies");

            if (!StructureHelper.GetConsumerPage(model).Visible)
            {
                ResetOption(totalConsumptionStringOption);
                return;
            }

            var anyAssignToPsuConsumers = StructureHelper.GetAllAssignToPsuConsumers(model).Any();
            var reserveOption = StructureHelper.GetReserveOption(model);
            if (!anyAssignToPsuConsumers)
            {
                // The comparison with double.Epsilon treats only an exact zero as no reserve, so a
                // reserve of 0.5 with no consumers still shows the text.
                if (!reserveOption.HasValue || Math.Abs(reserveOption.Value) < double.Epsilon)
                {
                    ResetOption(totalConsumptionStringOption);
                    return;
                }
            }

            var totalConsumptionPlusReserveOption = StructureHelper.GetTotalConsumptionPlusReserveOption(model);
            // Example: 12.345 becomes "12.35", using the current culture's decimal separator.
            var formatedTotalConsumption = $"{totalConsumptionPlusReserveOption.Value:0.00}";
            totalConsumptionStringOption.Value = ServiceWrapper.GetProgramText("PsuAssistant.PowerSupplies.TotalConsumptionPlusReserve").SimpleFormat(formatedTotalConsumption);
            totalConsumptionStringOption.Visible = true;
        }

        private void ResetOption(UserSelectionConfiguratorOptionalString totalConsumptionStringOption)
        {
            totalConsumptionStringOption.ClearValue();
            totalConsumptionStringOption.Visible = false;
        }
    }
}
