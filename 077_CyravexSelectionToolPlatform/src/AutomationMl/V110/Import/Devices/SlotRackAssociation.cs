/*
 * Pairs a rack with an optional slot position name; both can be changed after construction.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Import.Devices;
internal class SlotRackAssociation
{
    public SlotRackAssociation(string? slotPosition, Rack rack)
    {
        SlotPosition = slotPosition;
        Rack = rack;
    }

    public string? SlotPosition { get; set; }
    public Rack Rack { get; set; }
}
