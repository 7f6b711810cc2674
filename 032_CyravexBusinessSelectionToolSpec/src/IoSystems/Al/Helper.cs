/*
 * Builds the rack and slot layout for a device in the solution graph: one rack for each rack type,
 * "Central" and then "Extension". CreateConcreteRacksAndSlots gives every slot a final number.
 * CreateRacksAndSlots names only the central rack's first slot and gives the other slots the
 * placeholder "?", then sets rack positions. Both create each rack through CreateNewRack and size
 * it through GetSlotCount. Both then return the racks read back from the device through the graph,
 * not a list collected in the loop.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using System;
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Specific.IoSystems.Al
{
    public static class Helper
    {
        /// <summary>
        /// The central rack's count includes its first slot, which is named "0".
        /// </summary>
        private const int SlotCountCentralRack = 17;
        private const int SlotCountExtensionRack = 16;
        public const string StandardSlotName = "?";
        private const string ImSlotName = "0";
        private const int FirstCentralRackModuleSlotName = 2;
        private const int FirstExtensionRackModuleSlotNmae = 19;
        /// <summary>
        /// The order of this list sets the order in which racks are created and added to the
        /// device.
        /// </summary>
        private static readonly IEnumerable<string> RackTypes =
            new List<string>()
            {
                "Central",
                "Extension"
            };

        /// <summary>
        /// Central slots are named "0" and then 2 to 17, so "1" is never produced. Extension slots
        /// are named 19 to 34.
        /// </summary>
        private static void AddConcreteSlots(ISolutionGraph solutionGraph, Rack rack)
        {
            var rackType = rack.RackType;
            var slotCount = GetSlotCount(rackType);
            var slots = new List<Slot>();
            int slotnameFirstRack = FirstCentralRackModuleSlotName;
            int slotnameSecondRack = FirstExtensionRackModuleSlotNmae;

            for (int i = 0; i < slotCount; i++)
            {
                // The first central slot is named "0" and does not advance the numbering.
                if (i == 0 && rackType == "Central")
                {
                    slots.Add(SolutionFactory.CreateSlot(ImSlotName));
                    continue;
                }

                if (rackType == "Central")
                {
                    slots.Add(SolutionFactory.CreateSlot(slotnameFirstRack.ToString()));
                    slotnameFirstRack++;
                    continue;
                }

                // Only extension racks reach this line. For example, i = 0 gives "19" and i = 15
                // gives "34".
                slots.Add(SolutionFactory.CreateSlot(slotnameSecondRack.ToString()));
                slotnameSecondRack++;
            }

            // All slots are added in one call after the list is complete.
            rack.Add(slots.ToArray(), solutionGraph);
        }

        public static IEnumerable<Rack> CreateConcreteRacksAndSlots(Device device, ISolutionGraph graph)
        {
            // This public overload only swaps the argument order.
            return CreateConcreteRacksAndSlots(graph, device);
        }

        private static IEnumerable<Rack> CreateConcreteRacksAndSlots(ISolutionGraph solutionGraph, Device device)
        {
            foreach (string rackType in RackTypes)
            {
                Rack rack = CreateNewRack(solutionGraph, device, rackType);
                AddConcreteSlots(solutionGraph, rack);
            }

            // The result comes from the device, so it includes every rack it holds there, not only
            // the ones just created.
            return device.GetArticlesUnplugged<Rack>(solutionGraph);
        }

        private static Rack CreateNewRack(ISolutionGraph solutionGraph, Device device, string rackType)
        {
            // Both rack types use the same article. They differ only in RackType and in their
            // slots.
            var rack = SolutionFactory.CreateRack("TST_0000014-ET-200-AL");
            rack.ProposedOrderQuantity = 0;
            // The rack takes its order flag from the device.
            rack.IsOrder = device.IsOrder;
            rack.RackType = rackType;
            device.Add(rack, solutionGraph);
            return rack;

        }

        public static IEnumerable<Rack> CreateRacksAndSlots(Device device, ISolutionGraph graph)
        {
            return CreateRacksAndSlots(graph, RackTypes, device);
        }

        public static IEnumerable<Rack> CreateRacksAndSlots(ISolutionGraph solutionGraph, IEnumerable<string> rackTypes, Device device)
        {
            bool isAnyRackAdded = false;

            // A null list falls back to the default "Central" and "Extension" pair.
            foreach (string rackType in rackTypes ?? RackTypes)
            {
                Rack rack = CreateNewRack(solutionGraph, device, rackType);
                // An unknown type throws here, after its rack has already been added to the
                // device.
                int slotCount = GetSlotCount(rackType);
                var slots = new List<Slot>();

                for (int i = 0; i < slotCount; i++)
                {
                    // Central gives "0" followed by 16 "?" names, for 17 in total. Extension gives
                    // 16 "?" names.
                    slots.Add(SolutionFactory.CreateSlot((rackType == "Central" && i == 0) ? ImSlotName : StandardSlotName));
                }

                rack.Add(slots.ToArray(), solutionGraph);
                isAnyRackAdded = true;
            }

            // Positions are set only if the loop created at least one rack. An empty list skips
            // this step.
            if (isAnyRackAdded)
                ReOrderRackPositions(solutionGraph, device);

            return device.GetArticlesUnplugged<Rack>(solutionGraph);
        }

        private static int GetSlotCount(string rackType)
        {
            switch (rackType)
            {
                case "Central":
                    return SlotCountCentralRack;
                case "Extension":
                    return SlotCountExtensionRack;
                default:
                    throw new ArgumentException("rackType");
            }
        }


        public static bool IsInterfaceModule(IProductService productService, string mlfb)
        {
            return productService.IsMemberOfArticleGroup(mlfb, "Interfacemodule");
        }

        /// <summary>
        /// Central racks get position 0 and extension racks get position 1. Racks of any other type
        /// keep their position.
        /// </summary>
        private static void ReOrderRackPositions(ISolutionGraph solutionGraph, Device device)
        {
            if (solutionGraph == null)
                return;

            if (null == device)
                return;

            foreach (var rack in device.GetArticlesUnplugged<Rack>(solutionGraph))
            {
                switch (rack.RackType)
                {
                    case "Central":
                        rack.SetRackPosition(0, solutionGraph);
                        break;
                    case "Extension":
                        rack.SetRackPosition(1, solutionGraph);
                        break;
                }
            }
        }
    }
}
