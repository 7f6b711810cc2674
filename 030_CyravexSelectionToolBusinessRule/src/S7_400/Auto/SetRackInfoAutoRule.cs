/*
 * Auto rule for S7_400 devices that gives each rack without a RackType the type Central or
 * Extension, then lets RuleHelper set up the slots of every rack. For a plain device, the first
 * untyped rack becomes the central one. For a highly available device, up to two centrals are
 * allowed unless a rack of group RackUr2h is present. If any rack's slots changed, the device
 * subgraph is replaced, and Then records a passed fact for this rule.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.S7_400.Auto
{
    public class SetRackInfoAutoRule : BaseDeviceAutoRule
    {
        public SetRackInfoAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            ISolutionGraph solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            Device device = GetDevice(deviceGraph);
            // A missing or non-string value reads as "False"; a string that is not a boolean text
            // makes bool.Parse throw a FormatException.
            bool highlyAvailable = bool.Parse(device["HighlyAvailable.Cpu.S7_400H"] as string ?? "False");
            var racks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();
            bool autoSetRackType = false;
            // Types set earlier in this loop count for later racks. With untyped racks A and B and
            // no central yet, A becomes Central if its article offers Central slot types, and B
            // then becomes Extension.
            foreach (var rack in racks)
            {
                if (string.IsNullOrEmpty(rack.RackType))
                {
                    if (highlyAvailable)
                        SetHighlyAvailable(device, racks, rack);
                    else
                    {
                        // when no central rack exists yet, set this one as central
                        if (racks.Count(ra => ra.RackType == "Central") < 1)
                        {
                            var centralRackTypes = ProductService.GetSlotTypes(rack.Mlfb, device.DeviceTypeId, "Central");
                            // A rack whose article offers no Central slot types falls back to
                            // Extension. Likewise, in the branch below, a rack without Extension
                            // slot types falls back to Central.
                            rack.RackType = centralRackTypes.Any() ? "Central" : "Extension";
                        }
                        // when there already is a central available, set the other as extension
                        else
                        {
                            var extRackTypes = ProductService.GetSlotTypes(rack.Mlfb, device.DeviceTypeId, "Extension");
                            rack.RackType = extRackTypes.Any() ? "Extension" : "Central";
                        }
                    }
                }

                bool rackSlotsChanged;
                // Runs for every rack, whether typed here or already typed. The out flag is ORed,
                // so a change on any one rack triggers the subgraph replacement.
                RuleHelper.SetAndChangeSlots(ProductService, solutionGraph, device, rack, out rackSlotsChanged);
                autoSetRackType |= rackSlotsChanged;
            }

            if (autoSetRackType)
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
        }

        /// <summary>
        /// E.g. three untyped racks with no UR2H rack become Central, Central, Extension; with a
        /// UR2H rack present, only the first becomes Central.
        /// </summary>
        private void SetHighlyAvailable(Device device, List<Rack> racks, Rack rack)
        {
            if (racks.Any(ra => ProductService.IsMemberOfArticleGroup(ra.Mlfb, "RackUr2h")))
            {
                // the user already chose a ur2-h rack, all other racks must be extension
                if (racks.Count(ra => ra.RackType == "Central") < 1)
                {
                    var centralRackTypes = ProductService.GetSlotTypes(rack.Mlfb, device.DeviceTypeId, "Central");
                    rack.RackType = centralRackTypes.Any() ? "Central" : "Extension";
                }
                else
                {
                    var extRackTypes = ProductService.GetSlotTypes(rack.Mlfb, device.DeviceTypeId, "Extension");
                    rack.RackType = extRackTypes.Any() ? "Extension" : "Central";
                }
            }
            else
            {
                // Without a UR2H rack, two Central racks are allowed before the rest become
                // Extension.
                if (racks.Count(ra => ra.RackType == "Central") < 2)
                {
                    var centralRackTypes = ProductService.GetSlotTypes(rack.Mlfb, device.DeviceTypeId, "Central");
                    rack.RackType = centralRackTypes.Any() ? "Central" : "Extension";
                }
                else
                {
                    var extRackTypes = ProductService.GetSlotTypes(rack.Mlfb, device.DeviceTypeId, "Extension");
                    rack.RackType = extRackTypes.Any() ? "Extension" : "Central";
                }
            }
        }

        public override bool When()
        {
            if (base.When())
            {
                return IterateDevices(d => "S7_400" == d.DeviceTypeId);
            }
            return false;
        }
        /// <summary>
        /// The passed fact is inserted only after the base Then has run.
        /// </summary>
        public override void Then()
        {
            base.Then();

            FactLocator.Insert(new RulePassedFact<SetRackInfoAutoRule>(), this);
        }
    }
}
