/*
 * Names the module slots of ET200_AL racks according to how the device's interface module connects
 * to each rack. OnDeviceSelected queues one five-element result per rack: device graph, device,
 * rack, start number and a fixed name. The fixed name is the placeholder when no suitable
 * connection exists, and empty when numbering applies. Then walks those results, renames the slots
 * chosen by GetRenameSlot, collects each device graph that actually changed and replaces it once
 * in the global solution graph. It inserts a pass fact for the rule even when there were no
 * results.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Collections;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.ET200Al.Auto
{
    public class RenameSlotsAutoRule
        : BaseDeviceAutoRule
    {
        /// <summary>
        /// Placeholder name written to every renamable slot of a rack when no numbering can be
        /// derived for it.
        /// </summary>
        public const string PreferredSlotName = "?";

        /// <summary>
        /// Startwert vom Name der ersten Baugruppe im Zentralbrett
        /// </summary>
        public const int StartSlotNameCentralRack = 2;

        /// <summary>
        /// Startwert vom Name der ersten Baugruppe im Erweiterungsbrett (19|20|21|22)
        /// </summary>
        public const int StartSlotNameExtensionRack = 19;

        /// <summary>
        /// Picks the slots to be named, in the order GetSlots returns them. A central rack loses
        /// its first slot, an extension rack keeps all of its slots, and any other rack type, a
        /// null argument or a rack without slots gives an empty list. Example: a central rack with
        /// slots s0 to s3 returns s1, s2 and s3.
        /// </summary>
        private IEnumerable<Slot> GetRenameSlot(ISolutionGraph deviceGraph, Rack rack)
        {
            if (null == deviceGraph || null == rack)
            {
                return new List<Slot>();
            }

            var result = rack.GetSlots(deviceGraph).ToList();

            if (!result.Any())
            {
                return new List<Slot>();
            }

            switch (rack.RackType)
            {
                case "Central":
                    result.RemoveAt(0);
                    break;
                case "Extension":
                    return result;
                default:
                    return new List<Slot>();
            }

            return result;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            if (null == deviceGraph)
            {
                return;
            }

            var device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }

            var racks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();

            if (!racks.Any())
            {
                return;
            }

            // Only the first plugged module of article group Interfacemodule is used; without one,
            // every rack gets the placeholder.
            var interfaceModule = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule", deviceGraph, ProductService).FirstOrDefault();

            if (null == interfaceModule)
            {
                //Namen der Baugruppen-Plätze zurücksetzen
                SetPreferredSlotName(deviceGraph, device, racks);
                return;
            }

            // identifiableIsTarget is false, so connections are taken with the interface module on
            // the non-target side; their targets are matched to racks below.
            var interfaceConnections = deviceGraph.GetConnections(interfaceModule, identifiableIsTarget: false).ToList();

            if (!interfaceConnections.Any())
            {
                //Namen der Baugruppen-Plätze zurücksetzen
                SetPreferredSlotName(deviceGraph, device, racks);
                return;
            }

            foreach (var rack in racks)
            {
                // A connection belongs to this rack when its target is an Identifiable whose
                // parent Rack in the device graph is this rack; the first such connection is used.
                var interfaceConnectionOnSlot = interfaceConnections
                    .Where(item => item.Target is Identifiable)
                        .FirstOrDefault(item => deviceGraph.GetParent<Rack>(item.Target as Identifiable) == rack);

                if (null == interfaceConnectionOnSlot)
                {
                    WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device, rack, 0, PreferredSlotName }, this));
                    continue;
                }

                var subSourceId = interfaceConnectionOnSlot.GetStringProperty("SubSourceId");

                // SubSourceId 0 numbers from StartSlotNameCentralRack and 1 from
                // StartSlotNameExtensionRack. Any other value, including null, queues nothing, so
                // that rack's slot names stay as they are.
                switch (subSourceId)
                {
                    case "0":
                        WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device, rack, StartSlotNameCentralRack, string.Empty }, this));
                        break;
                    case "1":
                        WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device, rack, StartSlotNameExtensionRack, string.Empty }, this));
                        break;
                }
            }
        }

        /// <summary>
        /// Queues the placeholder for every given rack; the caller has already checked that the
        /// list is not empty.
        /// </summary>
        private void SetPreferredSlotName(ISolutionGraph deviceGraph, Device device, IEnumerable<Rack> racks)
        {
            if (null == deviceGraph || null == device)
            {
                return;
            }

            foreach (var rack in racks)
            {
                WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device, rack, 0, PreferredSlotName }, this));
            }
        }

        public override void Then()
        {
            base.Then();

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            var whenResults = GetWhenResultObjects<object[]>();

            var graphesToReplace = new HashSet<ISolutionGraph>();

            foreach (var whenResult in whenResults)
            {
                if (whenResult.Length == 5)
                {
                    var deviceGraph = whenResult[0] as ISolutionGraph;
                    var device = whenResult[1] as Device;
                    var rack = whenResult[2] as Rack;
                    // The start position was queued as a boxed int, which Convert.ToInt32 turns
                    // back into a number.
                    var slotPosition = Convert.ToInt32(whenResult[3]);
                    var slotName = whenResult[4].ToString();

                    if (null != deviceGraph && null != device && null != rack)
                    {
                        var renameSlots = GetRenameSlot(deviceGraph, rack).ToList();

                        if (renameSlots.Any())
                        {
                            foreach (var slot in renameSlots)
                            {
                                // A non-empty fixed name overrides numbering, so with the
                                // placeholder every slot gets the same name; otherwise names count
                                // up from the start value. Example: a central rack with four slots
                                // and SubSourceId 0 names its last three slots 2, 3 and 4. An
                                // extension rack with four slots and SubSourceId 1 gets 19 to 22.
                                var newSlotName = slotPosition.ToString(CultureInfo.InvariantCulture);

                                if (!string.IsNullOrEmpty(slotName))
                                {
                                    newSlotName = slotName;
                                }

                                // Only a real name change marks the graph, so a rerun with names
                                // already correct replaces no subgraph.
                                if (slot.Name != newSlotName)
                                {
                                    slot.Name = newSlotName;
                                    graphesToReplace.Add(deviceGraph);
                                }

                                slotPosition++;
                            }
                        }
                    }
                }
            }

            // The HashSet means a device graph with several changed racks is replaced once; the
            // device is looked up again from the graph rather than taken from the result.
            graphesToReplace.ForEach(deviceGraph =>
            {
                //Replace Graph for RuleHelper
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, GetDevice(deviceGraph), this, solutionGraph, FactLocator);
            });

            // The pass fact is inserted even when nothing was renamed.
            FactLocator.Insert(new RulePassedFact<RenameSlotsAutoRule>(), this);
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => "ET200_AL" == d.DeviceTypeId);
        }
    }
}
