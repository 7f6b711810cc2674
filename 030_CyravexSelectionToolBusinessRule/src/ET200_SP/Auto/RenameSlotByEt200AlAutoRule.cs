/*
 * For ET200_SP devices that have a base rack, an extension rack and exactly one plugged interface
 * module, renumbers the extension rack's slots consecutively from a fixed start number. The start
 * is 34 when the interface module is in the "Profibus" article group and 66 for "Profinet".
 * OnDeviceSelected packs the device graph, the device, the start number and the slot list into a
 * four-element array. Then unpacks that array, writes the names as invariant-culture integers, and
 * replaces the device subgraph only when a name actually changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Graph;

using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto
{
    public class RenameSlotByEt200AlAutoRule : BaseDeviceAutoRule
    {
        #region member fields

        /// <summary>
        /// First slot name for a Profibus interface module. Profibus is tested before Profinet, so
        /// a module in both groups starts at 34.
        /// </summary>
        private const int ProfibusAlFirstSlotName = 34;
        private const int ProfinetAlFirstSlotName = 66;

        #endregion

        #region event handling

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            if (null == deviceGraph)
            {
                return;
            }

            Device? device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            List<Rack> racks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();

            // Only the first non-extension rack and the first extension rack are used. If either
            // is missing, the device yields no result.
            Rack? baseUnitRack = racks.FirstOrDefault(rack => rack.RackType != "Extension");
            if (null == baseUnitRack)
            {
                return;
            }

            Rack? extensionUnitrack = racks.FirstOrDefault(rack => rack.RackType == "Extension");
            if (null == extensionUnitrack)
            {
                return;
            }

            // The "as List<Module>" cast yields null for any other list type, and the device is
            // then skipped.
            IList<Module>? interfaceModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(
                device, "Interfacemodule", deviceGraph, ProductService) as List<Module>;

            // No interface module, or more than one, leaves the slots unchanged.
            if (null == interfaceModules || 1 != interfaceModules.Count)
            {
                return;
            }

            Module? interfaceModule = interfaceModules.FirstOrDefault();
            if (null == interfaceModule)
            {
                return;
            }

            List<string> articleGroups = ProductService.GetArticleGroupNames(interfaceModule.Mlfb).ToList();

            // A module in neither group adds no result, so its slot names stay as they are.
            if (true == articleGroups.Contains("Profibus"))
            {
                // The slot list is copied when the device is selected, so Then renames exactly
                // these slots.
                WhenResults.Add(new RuleConstraint(
                    new object[] { deviceGraph, device, ProfibusAlFirstSlotName, extensionUnitrack.GetSlots(deviceGraph, false).ToList() },
                    this));
            }
            else if (true == articleGroups.Contains("Profinet"))
            {
                WhenResults.Add(new RuleConstraint(
                    new object[] { deviceGraph, device, ProfinetAlFirstSlotName, extensionUnitrack.GetSlots(deviceGraph, false).ToList() },
                    this));
            }
        }

        public override void Then()
        {
            base.Then();

            ISolutionGraph? solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            foreach (object[] result in GetWhenResultObjects<object[]>())
            {
                // Results of any other length are ignored.
                if (4 == result.Length)
                {
                    ISolutionGraph? deviceGraph = result[0] as ISolutionGraph;
                    Device? device = result[1] as Device;

                    int slotName = System.Convert.ToInt32(result[2]);

                    IList<Slot>? slots = result[3] as IList<Slot>;

                    if (null != deviceGraph &&
                        null != device &&
                        null != slots)
                    {
                        bool somethingHasBeenChanged = false;

                        // The pre-decrement lets the increment at the top of the loop produce the
                        // start value. With Profinet and three slots the names become "66", "67"
                        // and "68".
                        --slotName;

                        foreach (Slot slot in slots)
                        {
                            ++slotName;

                            string slotNameValue = slotName.ToString(CultureInfo.InvariantCulture);

                            // Names that already match are not rewritten. A correctly numbered
                            // rack leaves the flag false, and no subgraph replacement follows.
                            if (slot.Name != slotNameValue)
                            {
                                somethingHasBeenChanged = true;

                                slot.Name = slotNameValue;
                            }
                        }

                        if (true == somethingHasBeenChanged)
                        {
                            RuleHelper.ReplaceDeviceSubGraph(deviceGraph,
                                device, this, solutionGraph, FactLocator);
                        }
                    }
                }
            }

            // The fact is inserted whether or not any slot was renamed.
            FactLocator.Insert(new RulePassedFact<RenameSlotByEt200AlAutoRule>(), this);
        }

        public override bool When()
        {
            if (false == base.When())
            {
                return false;
            }

            // Da wir jetzt jede Regel nur auf bestimmte Produktbereiche anwenden lassen wollen, prüfen wir im when zunächst, ob ein passender Device-Product-Bereich vorhanden ist

            return IterateDevices(device => device.DeviceTypeId == "ET200_SP");
        }

        #endregion
    }
}
