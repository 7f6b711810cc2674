/*
 * Shows accessory filters for the motor starter protector. Each selected accessory group is paired
 * with each available filter, and CreateFact copies id and implementation into a ShowFilterFact.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific
{
    internal class ShowAccessoryFiltersMotorStarterProtectorRule : Rule<IProductData>
    {
        private static void CreateFact(ShowFilterFact fact, SelectedAccessoryGroupFact accessoryGroup, AvailableFilterFact filter)
        {
            fact.FilterId = filter.FilterId;
            fact.Implementation = filter.Implementation;
        }

        /// <inheritdoc />
        protected override Evaluator GetEval() =>
            For<SelectedAccessoryGroupFact>()
            .AndFor<AvailableFilterFact>()
            .Where(IsVisible)
            .Assert<ShowFilterFact>(CreateFact);

        /// <summary>
        /// The filter id is not checked, so every available filter is shown while the
        /// AuxiliarySwitch group is selected, and none is shown under any other group.
        /// </summary>
        private static bool IsVisible(SelectedAccessoryGroupFact accessoryGroup, AvailableFilterFact filter)
        {
            return accessoryGroup.GroupId == "ConfigurationWizard.IndustrialControls.MotorStarterProtector.AccessorySelection.AccessoryGroupFilter.AuxiliarySwitch";
        }
    }
}
