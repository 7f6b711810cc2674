/*
 * Holds one slot row's article number, description, rack, slot and equipment tag as strings, all
 * taken from the constructor.
 */
namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Printing.ValueObjects
{
    public class SlotObject
    {
        /// <summary>
        /// Arguments are stored as given with no checks, so null or empty values pass straight
        /// through.
        /// </summary>
        public SlotObject(string articleNumber, string description, string rack, string slot, string equipmentTag)
        {
            ArticleNumber = articleNumber;
            Description = description;
            Rack = rack;
            Slot = slot;
            EquipmentTag = equipmentTag;
        }

        public string ArticleNumber { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Rack and slot are kept as text rather than numbers.
        /// </summary>
        public string Rack { get; set; }

        public string Slot { get; set; }

        public string EquipmentTag { get; set; }
    }
}
