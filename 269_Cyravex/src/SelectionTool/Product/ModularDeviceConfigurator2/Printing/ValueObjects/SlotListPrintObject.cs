/*
 * Groups header strings for rack, slot, article number, article text, equipment tag and
 * identifiable text with a list of SlotObject rows, on top of the PrintObjectWithSiemensHeader
 * base.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Printing.ValueObjects
{
    public class SlotListPrintObject : PrintObjectWithSiemensHeader
    {
        public string ArticleNumberHeader { get; set; }

        public string ArticleTextHeader { get; set; }

        public string IdentifiableText { get; set; }

        public string RackHeader { get; set; }

        /// <summary>
        /// Starts as an empty list, so rows can be added without a null check, though the setter
        /// can still replace it, even with null.
        /// </summary>
        public IList<SlotObject> SlotsData { get; set; } = new List<SlotObject>();

        public string SlotHeader { get; set; }

        public string EquipmentTagHeader { get; set; }
    }
}
