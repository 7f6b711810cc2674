/*
 * Decides which accessory filters to show for the contactor auxiliary switch groups. Every
 * SelectedAccessoryGroupFact is paired with every AvailableFilterFact, and IsVisible keeps the
 * pairs whose filter belongs to the selected group. CreateFact copies the filter id and
 * implementation into a ShowFilterFact.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific
{
    internal class ShowAccessoryFiltersContactorRule : Rule<IProductData>
    {
        private const string AuxiliarySwitchNoDelayGroup = "ConfigurationWizard.IndustrialControls.Contactor.AccessorySelection.AccessoryGroupFilter.AuxiliarySwitchNoDelay";
        private const string AuxiliarySwitchOnDelayGroup = "ConfigurationWizard.IndustrialControls.Contactor.AccessorySelection.AccessoryGroupFilter.AuxiliarySwitchOnDelay";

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
        /// Example: with the on-delay group selected, Anschlussart and the three delayed count
        /// filters are shown, while NumberNOContacts gets no show fact. Anschlussart is the only
        /// filter shared by both groups. Any filter id not listed gets no ShowFilterFact under any
        /// group.
        /// </summary>
        private static bool IsVisible(SelectedAccessoryGroupFact accessoryGroup, AvailableFilterFact filter)
        {
            return filter.FilterId switch
            {
                "AccessorySelection.NumberNOContacts" or "AccessorySelection.NumberNCContacts" or "AccessorySelection.Norms" => accessoryGroup.GroupId == AuxiliarySwitchNoDelayGroup,
                "AccessorySelection.Anschlussart" => accessoryGroup.GroupId == AuxiliarySwitchNoDelayGroup || accessoryGroup.GroupId == AuxiliarySwitchOnDelayGroup,
                "AccessorySelection.OpenersCountDelayed" or "AccessorySelection.ClosersCountDelayed" or "AccessorySelection.SwitcherCountDelayed" => accessoryGroup.GroupId == AuxiliarySwitchOnDelayGroup,
                _ => false
            };
        }
    }
}
