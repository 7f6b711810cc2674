/*
 * Load feeder counterpart of the contactor accessory filter rule. It pairs each selected accessory
 * group with each available filter and asserts a ShowFilterFact, copying id and implementation,
 * when the filter belongs to that group. It knows three groups: the no-delay and on-delay
 * auxiliary switch groups for the contactor filters, and a plain auxiliary switch group for the
 * motor starter protector filters.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific
{
    internal class ShowAccessoryFiltersLoadFeederRule : Rule<IProductData>
    {
        private const string AuxiliarySwitchNoDelayGroup = "ConfigurationWizard.IndustrialControls.LoadFeeder.AccessorySelection.AccessoryGroupFilter.AuxiliarySwitchNoDelay";
        private const string AuxiliarySwitchOnDelayGroup = "ConfigurationWizard.IndustrialControls.LoadFeeder.AccessorySelection.AccessoryGroupFilter.AuxiliarySwitchOnDelay";
        /// <summary>
        /// Group for the filters with the _MotorStarterProtector suffix; none of the _Contactor
        /// filters map to it.
        /// </summary>
        private const string AuxiliarySwitchGroup = "ConfigurationWizard.IndustrialControls.LoadFeeder.AccessorySelection.AccessoryGroupFilter.AuxiliarySwitch";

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
        /// Norms and Anschlussart carry no suffix and map to the same groups as in the contactor
        /// rule, but the count filters use _Contactor or _MotorStarterProtector ids. Example:
        /// selecting AuxiliarySwitchGroup shows exactly NumberNOContacts, NumberNCContacts and
        /// NumberSwitchers with the _MotorStarterProtector suffix. Unlisted filter ids never get a
        /// ShowFilterFact.
        /// </summary>
        private static bool IsVisible(SelectedAccessoryGroupFact accessoryGroup, AvailableFilterFact filter)
        {
            return filter.FilterId switch
            {
                "AccessorySelection.NumberNOContacts_Contactor" or "AccessorySelection.NumberNCContacts_Contactor" or "AccessorySelection.Norms" => accessoryGroup.GroupId == AuxiliarySwitchNoDelayGroup,
                "AccessorySelection.Anschlussart" => accessoryGroup.GroupId == AuxiliarySwitchNoDelayGroup || accessoryGroup.GroupId == AuxiliarySwitchOnDelayGroup,
                "AccessorySelection.OpenersCountDelayed_Contactor" or "AccessorySelection.ClosersCountDelayed_Contactor" or "AccessorySelection.SwitcherCountDelayed_Contactor" => accessoryGroup.GroupId == AuxiliarySwitchOnDelayGroup,
                "AccessorySelection.NumberNOContacts_MotorStarterProtector" or "AccessorySelection.NumberNCContacts_MotorStarterProtector" or "AccessorySelection.NumberSwitchers_MotorStarterProtector" => accessoryGroup.GroupId == AuxiliarySwitchGroup,
                _ => false
            };
        }
    }
}
