/*
 * Recomputes the total current option as reserve plus the concurrency-weighted consumption sum
 * whenever either trigger option changes. A missing reserve counts as zero, but a missing
 * consumption sum sets the total to zero. So reserve 2.0 with sum 5.5 gives 7.5, no reserve with
 * 5.5 gives 5.5, and reserve 2.0 with no sum gives 0.
 */
using Cyravex.Business.App;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Consumers
{
    /// <summary>
    /// Sets the total load current on rail (reserve + sum). 
    /// Triggered by either adding a consumer or changing the reserve value
    /// </summary>
    internal class SetTotalConsumptionPlusReserve : TriggeredAction
    {
        public SetTotalConsumptionPlusReserve(ServiceWrapper serviceWrapper) : base(serviceWrapper) {}
        
        /// <summary>
        /// TotalConsumptionPlusReserve, which Execute writes, is not among these triggers.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Reserve";
                yield return "CurrentConsumptionWithConcurrencyFactorSum";
            }
        }
        
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var reserveOption = StructureHelper.GetReserveOption(model);
            var totalConsumptionPlusReserveOption = StructureHelper.GetTotalConsumptionPlusReserveOption(model);
            var consumptionSumOption = StructureHelper.GetCurrentConsumptionWithConcurrencyFactorSum(model);

            // changedOptions is ignored, and the total is always recomputed from the current model
            // values.
            totalConsumptionPlusReserveOption.Value = GetTotalConsumptionPlusReserve(reserveOption, consumptionSumOption);
        }

        private static double GetTotalConsumptionPlusReserve(UserSelectionConfiguratorOptionalDouble reserveOption, UserSelectionConfiguratorOptionalDouble currentConsumption)
        {
            var reserveValue = 0.0;
            if (reserveOption.HasValue)
            {
                reserveValue = reserveOption.Value;
            }
            
            // A reserve alone never produces a total; without a consumption sum the result is 0.
            return currentConsumption.HasValue ? reserveValue + currentConsumption.Value : 0;
        }
    }
}
