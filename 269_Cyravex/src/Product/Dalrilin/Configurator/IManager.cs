using System.Collections.Generic;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator
{
    /// <summary>
    /// Writable side of the manager; every mutating call here changes the state that
    /// IReadOnlyManager reports.
    /// </summary>
    public interface IManager: IReadOnlyManager
    {
        void DeselectAccessoryGroup();

        /// <summary>
        /// Takes the MLFB of the module being checked.
        /// </summary>
        bool NeedAuxiliarySwitch(string mlfb);

        /// <summary>
        ///     Persists the selection of filters values in the underlying persistenz-layer
        /// </summary>
        void PersistFilterValues();

        /// <summary>
        /// Clears every accessory held by the named slot.
        /// </summary>
        void RemoveAccessoriesFromSlot(string slotName);

        /// <summary>
        /// Removes an accessory that was placed without a fixed slot, found by its MLFB.
        /// </summary>
        void RemoveAccessoryFromArbitrarySlot(string mlfb);

        /// <summary>
        ///     Removes the main module and all accessory previously selected.
        ///     Also any selected filter values are removed
        /// </summary>
        void RemoveMainModule();

        /// <summary>
        ///    resets the filter value to the default value and the filter to enabled
        /// </summary>
        /// <param name="definition"></param>
        void ResetFilter(
            FilterDefinition definition
        );

        /// <summary>
        /// The slot argument names the target slot for the accessory.
        /// </summary>
        void SelectAccessory(string mlfb, string slot);

        /// <summary>
        /// Returns whether the group was selected.
        /// </summary>
        bool SelectAccessoryGroup(string groupId);

        void SelectFilterValue(FilterValue value);

        /// <summary>
        /// Selects several values in one call instead of one call per value.
        /// </summary>
        void SelectFilterValues(IEnumerable<FilterValue> values);

        /// <summary>
        ///     Selects the given main module and removes all previously selected filter values.
        ///     Also any previously selected accessories are removed
        /// </summary>
        /// <param name="mlfb"></param>
        void SelectMainModule(string mlfb);

        void SelectSlot(string name);

        /// <summary>
        /// Sets the filter values that go with an auxiliary switch.
        /// </summary>
        void SetAuxiliarySwitchFilterValues();
    }
}
