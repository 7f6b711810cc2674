/*
 * Ties a child slot to one article in its parent slot: the child stays hidden until the parent
 * holds that article, and putting any other article in the parent lists the child for clearing.
 */
using Cyravex.Product.Dalrilin.Configurator.Facts.Slot;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;

namespace Cyravex.Talnedor.Product.Dalrilin.Configurator.Data.DeviceTypeSpecific
{
    internal class SpecialCases
    {
        private const string ContactorConnectorChildSlot = "3RT2_6a";
        private const string ContactorConnectorParentSlot = "3RT2_6";

        public static bool ShouldBeHidden(AvailableSlotFact slot, IEnumerable<SelectedAccessoryFact> selectedAccessoryList)
        {
            if (slot.Name == ContactorConnectorChildSlot)
                return !selectedAccessoryList.Any(a => a.Slot == ContactorConnectorParentSlot && a.Mlfb == "3RT1900-4RE01");
            return false;
        }

        /// <summary>
        /// Yields nothing for any other slot, so callers get an empty sequence rather than null.
        /// </summary>
        public static IEnumerable<string> SlotsToClear(string slot, string newMlfb)
        {
            if (slot == ContactorConnectorParentSlot && newMlfb != "3RT1900-4RE01")
                yield return ContactorConnectorChildSlot;
        }
    }
}
