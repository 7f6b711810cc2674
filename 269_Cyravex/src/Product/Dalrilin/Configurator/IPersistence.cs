/*
 * Declares storage for one target device's selections: a main module, accessories held in named
 * slots or in arbitrary slots with counts, and per-id available, minimum and maximum values plus
 * lock state.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator
{
    public interface IPersistence
    {
        Device Device { get; }

        void AddAccessory(string mlfb, Dictionary<string, string> filterValues, string slotName, string accessoryGroup);

        void AddAccessoryToArbitrarySlot(string mlfb, int count);

        IEnumerable<AccessorySelection> GetAccessories();

        MainModuleSelection GetMainModule();
        IEnumerable<ValueWithUnit> GetAvailableValues(string id);
        ValueWithUnit GetMinValue(string id);

        ValueWithUnit GetMaxValue(string id);

        void InitTargetDevice(Device device);
        bool IsWriting();

        void RemoveAccessories(IReadOnlyCollection<string> slotsToClear);

        void RemoveAccessoryFromArbitrarySlot(string mlfb, int count);

        void RemoveMainModule();

        /// <summary>
        /// slotsToClear here is any IEnumerable, whereas RemoveAccessories requires an
        /// IReadOnlyCollection, so only this method accepts a plain sequence.
        /// </summary>
        void ReplaceAccessory(string slotName, string mlfb, int count, Dictionary<string, string> filterValues,
            string accessoryGroup, IEnumerable<string> slotsToClear);

        void ReplaceMainModule(string mlfb, Dictionary<string, string> filterValues);

        bool IsLocked(string id);
    }
}
