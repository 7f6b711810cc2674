/*
 * Extension methods that treat a Rack as a node in an ISolutionGraph, where the rack's slots are
 * its outgoing composition edges of type "Slot", each carrying a SlotPositionInRack. The adding
 * methods take the next position from the current slot count, attach the slot with AddEdge, and
 * then set its Source, Target and position through Plug. The device-based Add builds slots from
 * product-service slot types, and only for a rack that has no slots yet. The query methods read
 * slots, plugged modules and articles back in position order. Insert and remove shift or compact
 * the positions of the other slots, and the rack's position in its device is kept as the
 * "RackPositionInDevice" key on the device-to-rack edge.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Model.Extensions
{
    public static class RackExtensions
    {
        public static void Add(this Rack rack, Slot[] slot, ISolutionGraph graph)
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));
            if (null == rack)
                throw new ArgumentNullException(nameof(rack));
            if (slot == null)
                throw new ArgumentNullException(nameof(slot));
            if (!graph.Exists(rack))
                throw new SolutionGraphException("rack does not exist");

            // The first new position is the count of existing slots. With slots at 0, 1 and 2, the
            // first slot in the array gets 3 and the next one gets 4.
            var nextSlotPosition = graph.GetOutgoingEdges(rack, AggregationType.Composition).Where(n => n.Type == "Slot").Cast<Slot>().Count();
            foreach (var s in slot)
            {
                // Each slot goes through the positional Add, which throws if that slot is already
                // in the graph. Slots added before the throw stay attached.
                rack.Add(s, nextSlotPosition, graph);
                nextSlotPosition++;
            }
        }

        public static void Add(this Rack rack, Slot slot, ISolutionGraph graph)
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));
            if (null == rack)
                throw new ArgumentNullException(nameof(rack));
            if (null == slot)
                throw new ArgumentNullException(nameof(slot));
            if (!graph.Exists(rack))
                throw new SolutionGraphException("rack does not exist");

            var nextSlotPosition = graph.GetOutgoingEdges(rack, AggregationType.Composition).Where(n => n.Type == "Slot").Cast<Slot>().Count();
            rack.Add(slot, nextSlotPosition, graph);
        }

        public static void Add(this Rack rack, Slot slot, int slotPositionInRack, ISolutionGraph graph)
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));
            if (null == rack)
                throw new ArgumentNullException(nameof(rack));
            if (null == slot)
                throw new ArgumentNullException(nameof(slot));
            // Refuses a Slot object that is already in the graph, so the same slot cannot be
            // attached twice.
            if (graph.Exists(slot))
                throw new SolutionGraphException("slot exists");

            // The edge is added first, and Plug then sets its Source, Target and position to this
            // rack, overwriting any values the slot already had.
            graph.AddEdge(slot);
            rack.Plug(graph, slot, slotPositionInRack);
        }

        public static void Add(this Rack rack, Device device, IProductService productService, ISolutionGraph graph)
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));
            if (productService == null)
                throw new ArgumentNullException(nameof(productService));
            if (null == device)
                throw new ArgumentNullException(nameof(device));
            if (null == rack)
                throw new ArgumentNullException(nameof(rack));
            if (!graph.Exists(rack))
                throw new SolutionGraphException("rack does not exist");

            // A rack that already has slots is left untouched, so calling this again does not
            // duplicate them.
            if (rack.GetSlots(graph).Any())
                return;

            var slotTypes = productService.GetSlotTypes(rack.Mlfb, device.DeviceTypeId, rack.RackType).ToList();
            if (!slotTypes.Any())
                return;

            // The sort only fixes the order in which slots are appended. Each slot is renumbered
            // to the running count, so product positions 1, 2 and 3 on an empty rack end up as 0,
            // 1 and 2.
            var slots = slotTypes.OrderBy(item => item.SlotPositionInRack).Select(SolutionFactory.CreateSlot);
            foreach (var slot in slots)
            {
                rack.Add(slot, graph);
            }
        }

        public static IEnumerable<Slot> GetAllSlots(this Rack rack, ISolutionGraph graph)
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));
            if (null == rack)
                throw new ArgumentNullException(nameof(rack));

            // Direct slots of the rack are listed first. Sub-slots are appended after them, and
            // only one level down: the slots of modules plugged into the direct slots.
            List<Slot> slots = graph.GetOutgoingEdges(rack, AggregationType.Composition).Where(n => "Slot" == n.Type).Cast<Slot>().ToList();
            var subSlots = new List<Slot>();
            slots.ForEach(slot =>
            {
                // A slot with no plugged module adds no sub-slots.
                Module module = slot.PluggedModule(graph);
                if (null == module)
                    return;
                subSlots.AddRange(module.GetSlotsOutgoing(graph));
            });
            slots.AddRange(subSlots);
            return slots;
        }

        public static IEnumerable<Slot> GetOrderedSlots(this Rack rack, ISolutionGraph graph, bool descending = false)
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));
            if (null == rack)
                throw new ArgumentNullException(nameof(rack));

            if (!descending)
                return rack.GetSlots(graph).OrderBy(slot => slot.SlotPositionInRack);

            return rack.GetSlots(graph).OrderByDescending(slot => slot.SlotPositionInRack);
        }

        public static IEnumerable<Module> GetPluggedModules(this Rack rack, ISolutionGraph graph)
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));
            if (null == rack)
                throw new ArgumentNullException(nameof(rack));

            // Modules come back in slot order. Distinct keeps only the first occurrence, so a
            // module reached from several slots appears once.
            return rack.GetOrderedSlots(graph).Select(slot => new { slot, module = slot.PluggedModule(graph) }).Where(a => null != a.module).Select(a => a.module).Distinct();
        }

        /// <summary>
        /// Because this is an iterator, the null checks run on the first MoveNext, not when the
        /// method is called.
        /// </summary>
        public static IEnumerable<T> GetArticlesPlugged<T>(this Rack rack, ISolutionGraph graph) where T : Article
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));
            if (null == rack)
                throw new ArgumentNullException(nameof(rack));

            // An article reachable from several slots is yielded only once, using T's equality.
            var foundArticles = new HashSet<T>();
            // ToList fixes the slot set before any article is yielded to the caller.
            foreach (Slot slot in rack.GetOrderedSlots(graph).ToList())
            {
                IEnumerable<T> articles = slot.GetArticlesAll(graph).OfType<T>();
                foreach (var article in articles)
                {
                    if (foundArticles.Contains(article))
                        continue;

                    foundArticles.Add(article);
                    yield return article;
                }
            }
        }

        public static int GetPosition(this Rack rack, ISolutionGraph graph)
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));
            if (null == rack)
                throw new ArgumentNullException(nameof(rack));

            // Returns -1 when the rack has no Device parent. It also returns -1 when there is no
            // device-to-rack edge, or when the key gives no integer.
            Device device = graph.GetParent<Device>(rack);
            if (device == null)
                return -1;
            int? position = graph.GetEdges(device, rack).FirstOrDefault()?.GetKeyValueAsInt("RackPositionInDevice");
            return position ?? -1;
        }

        public static Slot GetSlot(this Rack rack, ISolutionGraph graph, Func<Slot, bool> predicate)
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));
            if (null == rack)
                throw new ArgumentNullException(nameof(rack));

            // Returns null when no slot matches.
            return rack.GetSlots(graph, predicate).FirstOrDefault();
        }

        public static Slot GetSlot(this Rack rack, int slotPosition, ISolutionGraph graph)
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));
            if (null == rack)
                throw new ArgumentNullException(nameof(rack));

            return rack.GetSlot(graph, s => s.SlotPositionInRack == slotPosition);
        }

        public static IEnumerable<Slot> GetSlots(this Rack rack, ISolutionGraph graph)
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));
            if (null == rack)
                throw new ArgumentNullException(nameof(rack));

            // The query is lazy and reflects the graph at each enumeration. Callers that change
            // positions while iterating take a ToList snapshot first.
            return graph.GetOutgoingEdges(rack, AggregationType.Composition).Where(n => "Slot" == n.Type).Cast<Slot>();
        }

        public static IEnumerable<Slot> GetSlots(this Rack rack, ISolutionGraph graph, Func<Slot, bool> predicate)
        {
            if (predicate == null)
                throw new ArgumentNullException(nameof(predicate));

            return rack.GetSlots(graph).Where(predicate);
        }

        public static void InsertSlot(this Rack rack, Slot slot, int slotPositionInRack, ISolutionGraph graph)
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));
            if (null == rack)
                throw new ArgumentNullException(nameof(rack));
            if (null == slot)
                throw new ArgumentNullException(nameof(slot));
            if (graph.Exists(slot))
                throw new SolutionGraphException("slot exists");

            // Slots at or after the target position are captured before any position changes, so
            // each one is shifted exactly once.
            List<Slot> slots = rack.GetSlots(graph).Where(s => s.SlotPositionInRack >= slotPositionInRack).OrderBy(s => s.SlotPositionInRack).ToList();
            // The highest allowed position is one past the largest existing position. With slots
            // 0, 1 and 2, inserting at 3 appends and inserting at 4 throws. On an empty rack the
            // default equals the requested position, so the check passes.
            if (rack.GetSlots(graph).Select(s => s.SlotPositionInRack + 1).DefaultIfEmpty(slotPositionInRack).Max() < slotPositionInRack)
                throw new SolutionGraphException("invalid slot position");

            // Inserting at 1 into slots 0, 1 and 2 moves the old 1 to 2 and the old 2 to 3, which
            // leaves position 1 free for the new slot.
            foreach (Slot s in slots)
            {
                s.SlotPositionInRack++;
            }
            // Unlike Plug, an existing Source or Target on the slot is kept, and the rack is used
            // only where one is null.
            slot.Source = slot.Source ?? rack;
            slot.Target = slot.Target ?? rack;
            slot.SlotPositionInRack = slotPositionInRack;
            // The edge is added only after the other slots have been renumbered and the new slot's
            // position is set.
            graph.AddEdge(slot);
        }

        /// <summary>
        /// Sets only the slot's endpoints and position. Callers are responsible for the graph edge.
        /// </summary>
        private static void Plug(this Rack rack, ISolutionGraph graph, Slot slot, int slotPositionInRack)
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));
            if (null == rack)
                throw new ArgumentNullException(nameof(rack));
            if (null == slot)
                throw new ArgumentNullException(nameof(slot));

            slot.Source = rack;
            slot.Target = rack;
            slot.SlotPositionInRack = slotPositionInRack;
        }

        public static void RemoveSlot(this Rack rack, int slotPositionInRack, ISolutionGraph graph)
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));
            if (null == rack)
                throw new ArgumentNullException(nameof(rack));

            // When no slot sits at that position, GetSlot returns null and the overload below
            // throws ArgumentNullException.
            var slot = rack.GetSlot(slotPositionInRack, graph);
            RemoveSlot(rack, slot, graph);
        }

        public static void RemoveSlot(this Rack rack, Slot slot, ISolutionGraph graph)
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));
            if (null == rack)
                throw new ArgumentNullException(nameof(rack));
            if (null == slot)
                throw new ArgumentNullException(nameof(slot));
            if (!graph.Exists(slot))
                throw new SolutionGraphException("slot does not exist");

            // The deleted position is read before removal. Every slot above it then moves down
            // one, so removing 1 from 0, 1, 2, 3 turns 2 into 1 and 3 into 2.
            int deletePosition = slot.SlotPositionInRack;
            List<Slot> largerSlots = rack.GetSlots(graph, s => s.SlotPositionInRack > deletePosition).OrderBy(s => s.SlotPositionInRack).ToList();

            graph.Remove(slot);
            foreach (Slot s in largerSlots)
            {
                s.SlotPositionInRack--;
            }
        }

        public static void RemoveSlots(this Rack rack, IEnumerable<Slot> slots, ISolutionGraph graph)
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));
            if (null == rack)
                throw new ArgumentNullException(nameof(rack));
            if (slots == null)
                throw new ArgumentNullException(nameof(slots));

            // After removing the given slots, the remaining slots are renumbered to close the gaps
            // instead of being shifted by a fixed amount.
            graph.Remove(slots);
            List<Slot> restSlots = rack.GetSlots(graph).OrderBy(s => s.SlotPositionInRack).ToList();
            if (!restSlots.Any())
                return;

            // The lowest remaining slot is pulled down to 0 when it sits higher. A negative
            // position is left unchanged.
            if (restSlots[0].SlotPositionInRack > 0)
                restSlots[0].SlotPositionInRack = 0;

            int restSlotPosition = restSlots[0].SlotPositionInRack;
            // Each slot may sit at most one above its predecessor. Positions 0, 2 and 5 become 0,
            // 1 and 2, and slots sharing a position stay equal.
            foreach (var restSlot in restSlots)
            {
                if (restSlot.SlotPositionInRack > restSlotPosition + 1)
                    restSlot.SlotPositionInRack = restSlotPosition + 1;

                restSlotPosition = restSlot.SlotPositionInRack;
            }
        }

        public static void SetRackPosition(this Rack rack, int rackPosition, ISolutionGraph graph)
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));
            if (null == rack)
                throw new ArgumentNullException(nameof(rack));

            // Negative positions are rejected with a plain Exception, not an argument exception.
            if (0 > rackPosition)
                throw new Exception($"'{nameof(rackPosition)}' is less than 0.");

            Device device = graph.GetParent<Device>(rack);
            // A rack without a parent Device is silently ignored and nothing is stored.
            if (null == device)
                return;

            // The value is written as an invariant-culture string on the first device-to-rack
            // edge, which is the one GetPosition reads. If no such edge exists, nothing is
            // written.
            graph.GetEdges(device, rack).FirstOrDefault()?.SetProperty("RackPositionInDevice", rackPosition.ToString(CultureInfo.InvariantCulture), true);
        }
    }
}
