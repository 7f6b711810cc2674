/*
 * Pairs a slot position string with a rack, and both properties can be reassigned after
 * construction.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices
{
    internal class SlotRackAssociation
    {
        public SlotRackAssociation(string slotPosition, Rack rack)
        {
            SlotPosition = slotPosition;
            Rack = rack;
        }

        public string SlotPosition { get; set; }

        public Rack Rack { get; set; }
    }
}
