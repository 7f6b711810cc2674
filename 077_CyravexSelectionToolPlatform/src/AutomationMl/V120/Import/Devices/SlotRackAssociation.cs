using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Devices;

/// <summary>
/// Pairs a slot position text with the rack it belongs to.
/// </summary>
internal class SlotRackAssociation
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SlotRackAssociation"/> class.
    /// </summary>
    /// <param name="slotPosition">Is the position of the slot of this association.</param>
    /// <param name="rack">Is my rack.</param>
    public SlotRackAssociation(string slotPosition, Rack rack)
    {
        SlotPosition = slotPosition;
        Rack = rack;
    }

    public string SlotPosition { get; set; }
    public Rack Rack { get; set; }
}
