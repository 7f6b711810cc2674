using System.Collections.Generic;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;


    namespace Cyravex.Product.Dalrilin.Configurator
{
    /// <summary>
    /// Read-only view of the configurator state; listeners react to Changed rather than polling
    /// these queries.
    /// </summary>
    public interface IReadOnlyManager
    {
        bool UseSelectableSlots { get; }
        /// <summary>
        /// Lists the accessory selections held in the named slot.
        /// </summary>
        IEnumerable<AccessorySelection> GetAccessoriesInSlot(string slot);

        IEnumerable<FilterDefinition> GetAccessoryFilters();

        /// <summary>
        ///     Returns the possible filter values for the given filter in the current accessory context.
        /// </summary>
        /// <param name="definition"></param>
        /// <returns>
        ///     The possible values for the given filter
        /// </returns>
        IEnumerable<FilterValue> GetAccessoryFilterValues(FilterDefinition definition);

        IEnumerable<string> GetAvailableAccessoryGroups();

        /// <summary>
        /// Lists the slots that are free to be chosen.
        /// </summary>
        IEnumerable<SlotInformation> GetAvailableSlots();

        IEnumerable<FilterDefinition> GetMainModuleFilters();

        IEnumerable<FilterValue> GetMainModuleFilterValues(FilterDefinition definition);

        /// <summary>
        ///     Returns extended information about all possible variants of the slots in which the given accessories can be
        ///     placed in.
        ///     The given slots are the name of the main module plug in slots
        /// </summary>
        /// <param name="accessories"></param>
        /// <param name="moduleMlfb"></param>
        /// <returns></returns>
        IEnumerable<SlotInformation> GetPossibleSlots(IEnumerable<string> accessories, string moduleMlfb);

        /// <summary>
        /// Gives the range for a filter that is shown as a slider.
        /// </summary>
        IRangeDefinition GetRange(FilterDefinition definition);

        /// <summary>
        ///     Returns the selectable accessories for a given slot
        /// </summary>
        /// <param name="slotName"></param>
        /// <returns></returns>
        IEnumerable<string> GetSelectableAccessories(string slotName);

        /// <summary>
        /// Lists the accessory groups that can still be selected.
        /// </summary>
        IEnumerable<string> GetSelectableAccessoryGroups();

        IEnumerable<string> GetSelectableMainModules();

        IEnumerable<string> GetSelectableSlots();

        IEnumerable<string> GetSelectedAccessories();
        /// <summary>
        /// Returns the accessory group selected at the moment.
        /// </summary>
        string GetSelectedAccessoryGroup();

        /// <summary>
        /// Returns the value chosen for the given filter.
        /// </summary>
        FilterValue GetSelectedFilterValue(FilterDefinition filterId);

        /// <summary>
        /// Lists accessories that sit in no fixed slot, as placed through
        /// AddAccessoryToArbitrarySlot.
        /// </summary>
        IEnumerable<string> GetSelectedLooseAccessories();
        IEnumerable<string> GetSelectedMainModules();

        /// <summary>
        /// Takes the module MLFB and the slot name and returns the details of that slot.
        /// </summary>
        SlotInformation GetSlotInformation(string moduleMlfb, string slotName);

        /// <summary>
        ///     Returns all slots that carry an accessory
        /// </summary>
        /// <returns></returns>
        IEnumerable<SlotInformation> GetSlotsWithArticles();

        /// <summary>
        /// A group may exist and still be disabled under the current selection.
        /// </summary>
        bool IsAccessoryGroupEnabled(string id);

        /// <summary>
        /// ResetFilter turns a filter back on, so a filter can be disabled until it is reset.
        /// </summary>
        bool IsEnabled(FilterDefinition definition);
        /// <summary>
        ///     Notifies that the state of the manager has changed.
        /// </summary>
        event System.EventHandler Changed;
        
    }
}
