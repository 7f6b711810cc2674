namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// A slot that a rack offers in a device type, as the product data describe it; slots of the
    /// graph are made from it (<see cref="SolutionFactory.CreateSlot(SlotType)"/>).
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("SlotId={SlotId}, SlotName={SlotName}, SlotPositionInRack={SlotPositionInRack}, RackType={RackType}")]
    public class SlotType
    {
        public SlotType(int slotId, string slotName, int slotPositionInRack, string rackType)
        {
            SlotId = slotId;
            SlotName = slotName;
            SlotPositionInRack = slotPositionInRack;
            RackType = rackType;
        }

        public int SlotId { get; }

        public string SlotName { get; }

        public int SlotPositionInRack { get; }

        /// <summary>
        /// Null where the product data name no rack type.
        /// </summary>
        public string RackType { get; }
    }
}
