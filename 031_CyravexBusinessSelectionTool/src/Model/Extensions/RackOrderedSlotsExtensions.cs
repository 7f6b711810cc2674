using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Model.Extensions
{
    /// <summary>
    /// The slots of a rack in the order of their position in the rack (descending: from the last slot back).
    /// </summary>
    public static class RackOrderedSlotsExtensions
    {
        public static IOrderedEnumerable<Slot> GetSlots(this Rack rack, ISolutionGraph graph, bool descending)
        {
            IEnumerable<Slot> slots = rack.GetSlots(graph);
            return descending ? slots.OrderByDescending(slot => slot.SlotPositionInRack) : slots.OrderBy(slot => slot.SlotPositionInRack);
        }
    }
}
