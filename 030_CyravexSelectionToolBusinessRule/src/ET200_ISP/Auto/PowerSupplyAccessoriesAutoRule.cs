/*
 * Adds terminal-module accessories to the power-supply modules of ET200_ISP devices.
 * OnDeviceSelected takes the power-supply slots of the device's first rack in slot order. It
 * attaches one article to the module in the first slot and, when the device asks for a redundant
 * supply, another to the module in the second slot. If either addition happened, the device graph
 * is updated for other rules. When iterates ISP devices, marks the rule done and returns true.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Isp;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP.Auto
{
    public class PowerSupplyAccessoriesAutoRule : BaseDeviceAutoRule
    {
        public PowerSupplyAccessoriesAutoRule()
        {
            RuleType = "Auto";
        }

        /// <summary>
        /// Returns true only when an accessory was actually added. An empty slot, or a module that
        /// already carries an accessory with the same article number, leaves the graph untouched.
        /// </summary>
        private bool AddOrReplaceTerminalModule(ISolutionGraph graph,Slot slot, string mlfb)
        {
            var module = slot.PluggedModule(graph);
            if (null == module)
            {
                return false;
            }

            var terminalModule = GetTerminalModule(mlfb);
            // The new accessory is tagged with CreatedByAutoRule before the duplicate check, which
            // compares only the article number.
            terminalModule.AddProperty("CreatedByAutoRule", bool.TrueString);


            if (module.GetAccessories(graph).Any(accessory => accessory.Mlfb == terminalModule.Mlfb))
            {
                return false;
            }
                
            module.Add(terminalModule, graph);
            return true;
        }

        private static Accessory GetTerminalModule(string mlfb)
            => SolutionFactory.CreateAccessory(mlfb);

        /// <summary>
        /// Only the first rack is used, so the device needs at least one rack. Slots that pass
        /// Helper.IsPowerSupplySlot are sorted by SlotPositionInRack, so indexes 0 and 1 are the
        /// two lowest positions.
        /// </summary>
        private static IOrderedEnumerable<Slot> GetPowerSupplySlots(
            ISolutionGraph solutionGraph,
            Device device)
            => device.GetArticlesUnplugged<Rack>(solutionGraph)
                .FirstOrDefault()
                .GetSlots(solutionGraph, Helper.IsPowerSupplySlot)
                .OrderBy(ps => ps.SlotPositionInRack);

        private static bool RedundantPowerSupply(Device device)
        {
            return device.GetKeyValueAsBool("RedundantPowerSupply");
        }

        protected override void OnDeviceSelected(Device device)
        {
            var graph = FactLocator.ResolveGlobal<ISolutionGraph>();
            // Needs at least one power-supply slot, and a second one when RedundantPowerSupply is
            // set, since the slots are indexed directly.
            var powerSupplySlot = GetPowerSupplySlots(graph, device).ToList();

            //Add PseudoArticle 7DA
            var positionChanged = AddOrReplaceTerminalModule(graph, powerSupplySlot[0],
                "6ES7193-7DA20-0AA0");

            // With RedundantPowerSupply set, the second slot also gets an accessory. The |= keeps
            // the flag true if only the first addition changed the graph.
            if (RedundantPowerSupply(device))
            {
                //Add PseudoArticle 7DB
                positionChanged |= AddOrReplaceTerminalModule(graph, powerSupplySlot[1],
                    "6ES7193-7DB20-0AA0");
            }

            //Update rules after added an accessory
            if (positionChanged)
            {
                UpdateDeviceGraphForOtherRules(device);
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            IterateDevices(d => d.DeviceTypeId == "ET200_ISP");

            MarkAsDone<PowerSupplyAccessoriesAutoRule>();

            return true;
        }
    }
}
