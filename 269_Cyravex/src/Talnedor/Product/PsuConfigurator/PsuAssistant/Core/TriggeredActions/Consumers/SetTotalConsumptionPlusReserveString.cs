/*
 * Formats the total current option to two decimals and inserts it into a program text, writing the
 * result to a string option. Among the triggers, CurrentConsumptionMaxSum and Reserve are never
 * read here; only the total option is.
 */
using Cyravex.Graph;
using Cyravex.Shared;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Consumers
{
    /// <summary>
    /// Sets the total load current on rail (reserve + sum) as a formatted, translated string 
    /// </summary>
    internal class SetTotalConsumptionPlusReserveString : TriggeredAction
    {
        public SetTotalConsumptionPlusReserveString(ServiceWrapper serviceWrapper) : base(serviceWrapper) { }
        
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Reserve";
                yield return "TotalConsumptionPlusReserve";
                yield return "CurrentConsumptionMaxSum";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var totalConsumptionPlusReserveOption = StructureHelper.GetTotalConsumptionPlusReserveOption(model);
            // The "0.00" format turns 7.5 into "7.50". Interpolation uses the current culture, so
            // the decimal separator follows it.
            var formatted = $"{totalConsumptionPlusReserveOption.Value:0.00}";

            // The string option is looked up with the "Consumers" argument.
            var consumersPage = StructureHelper.GetTotalConsumptionPlusReserveStringOption(model, "Consumers");
            consumersPage.Value = StringFormatter.SimpleFormat(ServiceWrapper.GetProgramText("PsuAssistant.PowerSupplies.TotalConsumptionPlusReserve"), formatted);
        }
    }
}
