/*
 * Auto rule that keeps an ET200_SP device's "Extension" rack in step with whether a "BA-Send"
 * module is plugged. OnDeviceSelected queues an array of device graph, device and rack. A rack in
 * that array means an extension rack that has no BA-Send module to back it, so it must be removed.
 * A null rack means a BA-Send module exists without an extension rack, so one must be created.
 * Then applies either change to the global solution graph and rebuilds the device subgraph. It
 * finishes with a RulePassedFact.
 */
using System.Collections.Generic;
using System.Linq;

using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto
{
    public class NotExistsEt200AlRackAutoRule : BaseDeviceAutoRule
    {
        /// <summary>
        /// Number of slots given to a newly created extension rack.
        /// </summary>
        private const int SlotCount = 16;
        public const int MustRackCount = 2;

        public NotExistsEt200AlRackAutoRule()
        {
            RuleType = "Auto";
        }

        public const string StandardSlotName = "?";

        /// <summary>
        /// Builds the extension rack from a fixed article with order quantity 0, copying IsOrder
        /// from the device. It attaches the rack to the device, then adds SlotCount slots that all
        /// carry StandardSlotName.
        /// </summary>
        private Rack CreateNewRack(ISolutionGraph solutionGraph, Device device)
        {
            var newRack = SolutionFactory.CreateRack("TST_0000014-ET-200-AL");
            newRack.ProposedOrderQuantity = 0;
            newRack.IsOrder = device.IsOrder;
            newRack.RackType = "Extension";

            device.Add(newRack, solutionGraph, 0);

            var slots = new List<Slot>();
            for (int i = 0; i < SlotCount; i++)
            {
                slots.Add(SolutionFactory.CreateSlot(StandardSlotName));
            }
            newRack.Add(slots.ToArray(), solutionGraph);

            return newRack;
        }

        /// <summary>
        /// Adds the named slots only to a rack that has no slots in the graph; it returns true only
        /// when slots were actually created.
        /// </summary>
        private bool CreateSlots(ISolutionGraph solutionGraph, Rack rack)
        {
            var slots = rack.GetSlots(solutionGraph, false)
                .ToList();
            if (slots.Any())
            {
                return false;
            }

            var newSlots = solutionGraph.CreateSlots(rack, Et200SpHelper.CreateSlotNames(0, 65));
            return newSlots.Any();
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            if (deviceGraph == null)
            {
                return;
            }
            var device = GetDevice(deviceGraph);

            if (device == null)
            {
                return;
            }

            // The first plugged module of the "BA-Send" article group decides which case applies.
            var sendBaRack = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "BA-Send", deviceGraph, ProductService)
                .FirstOrDefault();

            // Without a BA-Send module, an existing extension rack is queued for removal, and a
            // device with no extension rack needs nothing.
            if (sendBaRack == null)
            {
                var extensionRack = device.GetArticlesUnplugged<Rack>(deviceGraph)
                    .FirstOrDefault(item => item.RackType == "Extension");

                if (extensionRack == null)
                {
                    return;
                }
                else
                {
                    WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device, extensionRack }, this));
                    return;
                }
            }

            // With a BA-Send module, a device that already has an extension rack needs nothing;
            // otherwise a null rack entry asks Then to create one.
            var extensionRack2 = device.GetArticlesUnplugged<Rack>(deviceGraph)
                .FirstOrDefault(item => item.RackType == "Extension");

            if (extensionRack2 != null)
            {
                return;
            }

            WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device, null }, this));
        }

        public override void Then()
        {
            base.Then();

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            foreach (var result in GetWhenResultObjects<object[]>())
            {
                var deviceGraph = result[0] as ISolutionGraph;
                var device = result[1] as Device;

                // Entries whose first two elements do not cast to a graph and a device are
                // skipped.
                if (deviceGraph == null || device == null)
                {
                    continue;
                }

                var rack = result[2] as Rack;
                if (rack != null)
                {
                    // The rack is removed from the global graph, so the device subgraph is rebuilt
                    // to reflect the change.
                    solutionGraph.Remove(rack);

                    RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
                }
                else
                {
                    var newRack = CreateNewRack(solutionGraph, device);
                    // The new rack already holds SlotCount slots, so this call only adds slots if
                    // none of them are found in the graph.
                    CreateSlots(solutionGraph, newRack);
                    RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
                }
            }
            FactLocator.Insert(new RulePassedFact<NotExistsEt200AlRackAutoRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }
            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
