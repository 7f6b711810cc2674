/*
 * Pairs a slot position string with a TST rack; the constructor sets both, and either can be
 * reassigned later.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices;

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
