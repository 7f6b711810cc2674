/*
 * Builds racks whose slots are tagged through the "Kind" entry as power supply ("PS"), interface
 * module ("IM") or other. The Is…Slot predicates read this tag back later. Slot names come from
 * two name sets. Rack creation always uses the Profibus set. GetSlotNames picks Profinet only when
 * the first plugged interface module is in the "Profinet" group. Redundancy is read from two
 * boolean device keys, and those keys decide how many power supply and interface module slots are
 * created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Specific.IoSystems.Isp
{
    public static class Helper
    {
        public const string SlotKindInterfaceModule = "IM";
        public const string SlotKindPowerSupply = "PS";

        public static readonly IEt200IspSlotNames ProfinetSlotNames = new ProfinetSlotNames();
        public static readonly IEt200IspSlotNames ProfibusSlotNames = new ProfibusSlotNames();

        /// <summary>
        /// Slots are created in this order: power supply, interface module, electronic modules.
        /// Optionally, terminal modules are plugged in from the third electronic slot onward.
        /// </summary>
        public static Rack CreateRack(Device device, ISolutionGraph graph, string rackLength = "6ES7390-1AE80-0AA0",
            int terminalModuleCount = 0)
        {
            var rack = graph.CreateRack(device, rackLength);

            // Spezialisierung: "RackLength" nicht-konstant
            rack.AddProperty("RackLength", "Auto");

            var redundantPowerSupply = NeedsRedundantPowerSupply(device);

            // With a redundant power supply, two slots are created and both are named "1".
            foreach (var slot in graph.CreateSlots(rack, ProfibusSlotNames.PowerSupplySlotNames(redundantPowerSupply)))
            {
                slot["Kind"] = SlotKindPowerSupply;
            }

            var redundantInterfaceModule = NeedsRedundantInterfaceModule(device);

            // Creates slot "2", plus slot "3" when the interface module is redundant.
            foreach (var slot in graph.CreateSlots(rack, ProfibusSlotNames.InterfaceModuleSlotNames(redundantInterfaceModule)))
                slot["Kind"] = SlotKindInterfaceModule;

            // Electronic slots are "4" to "35". Skip(2) makes the first terminal module land in
            // "6", so a count of 3 fills "6", "7" and "8". A count of 0 plugs nothing.
            foreach (var slot in graph
                         .CreateSlots(rack, ProfibusSlotNames.ElectronicModuleSlotNames(redundantInterfaceModule))
                         .Skip(2).Take(terminalModuleCount))
            {
                const string terminalModule = "6ES7134-7SD00-0AB0";
                const string internalConnector = "6ES7193-7CA00-0AA0";
                // Each terminal module gets an internal connector as an accessory.
                var module = graph.CreateModule(slot, terminalModule);
                graph.CreateAccessory(module, internalConnector);
            }

            return rack;
        }

        public static void UnplugAndRemoveSlot(ISolutionGraph graph, Slot slot)
        {
            // If the slot holds a module, the module is unplugged and then plugged directly onto
            // the device. That keeps it in the solution when the slot is removed.
            var module = graph.GetModule(slot);
            if (null != module)
            {
                var device = graph.GetDevice(slot);
                graph.UnPlug(new[] {module});
                graph.Plug(device, new Article[] {module});
            }

            graph.Remove(slot);
        }

        public static bool NeedsRedundantInterfaceModule(Device device)
        {
            return device.GetKeyValueAsBool("RedundantInterfacemodule");
        }

        public static bool NeedsRedundantPowerSupply(Device device)
        {
            return device.GetKeyValueAsBool("RedundantPowerSupply");
        }

        public static void CreatePowerSupplySlot(ISolutionGraph graph, Rack rack, string name, int position)
        {
            graph.CreateSlot(rack, name, position)["Kind"] = SlotKindPowerSupply;
        }

        /// <summary>
        /// Without redundancy this yields "1", "2" and then "4" to "35", which is 34 names. With
        /// both redundancy flags set it yields 36 names.
        /// </summary>
        public static IEnumerable<string> AllProfibusSlotNames(Device device)
        {
            var hasRedundantPowerSupply = device.GetKeyValueAsBool("RedundantPowerSupply");
            var hasRedundantInterfaceModule = device.GetKeyValueAsBool("RedundantInterfacemodule");
            return ProfibusSlotNames.PowerSupplySlotNames(hasRedundantPowerSupply)
                .Concat(ProfibusSlotNames.InterfaceModuleSlotNames(hasRedundantInterfaceModule))
                .Concat(ProfibusSlotNames.ElectronicModuleSlotNames(hasRedundantInterfaceModule));
        }

        public static IEt200IspSlotNames GetSlotNames(IProductService productService, ISolutionGraph graph, Rack rack)
        {
            // Only the first interface module found is checked. With no interface module, the
            // Profibus set is returned.
            var imModule = rack.GetPluggedModules(graph)
                .FirstOrDefault(m => IsInterfaceModule(productService, m.Mlfb));

            if (imModule != null && productService.IsMemberOfArticleGroup(imModule.Mlfb, "Profinet"))
                return ProfinetSlotNames;

            return ProfibusSlotNames;
        }

        public static bool IsInterfaceModule(IProductService productService, string mlfb)
        {
            return productService.IsMemberOfArticleGroup(mlfb, "Interfacemodule");
        }

        public static bool IsPowerSupply(IProductService productService, string mlfb)
        {
            return productService.IsMemberOfArticleGroup(mlfb, "PowerSupply");
        }

        public static bool IsPowerSupplySlot(Slot slot)
        {
            // A missing or non-string "Kind" value gives null, so the result is false.
            return slot["Kind"] as string == SlotKindPowerSupply;
        }

        public static bool IsInterfaceModuleSlot(Slot slot)
        {
            return slot["Kind"] as string == SlotKindInterfaceModule;
        }

        public static bool IsOtherSlot(Slot slot)
        {
            // A null or missing kind counts as "other".
            var kind = slot["Kind"] as string;
            return kind != SlotKindPowerSupply && kind != SlotKindInterfaceModule;
        }
    }

    internal class ProfibusSlotNames : IEt200IspSlotNames
    {
        public IEnumerable<string> ElectronicModuleSlotNames(bool redundantInterfaceModule)
        {
            // Always yields "4" to "35". The redundancy flag has no effect here.
            return Enumerable.Range(4, 32).Select(i => i.ToString());
        }

        public IEnumerable<string> InterfaceModuleSlotNames(bool redundant)
        {
            yield return "2";
            if (redundant)
                yield return "3";
        }

        public IEnumerable<string> PowerSupplySlotNames(bool redundant)
        {
            yield return "1";
            if (redundant)
                yield return "1";
        }
    }

    internal class ProfinetSlotNames : IEt200IspSlotNames
    {
        public IEnumerable<string> ElectronicModuleSlotNames(bool redundantInterfaceModule)
        {
            // Bei der Kapselung "0" für das IM, und bei Redundanz zusätzlich im letzten Steckplatz ist Platz für ein zusätzliches Modul.
            var count = redundantInterfaceModule ? 32 : 31;
            // Yields "2" to "32", or "2" to "33" with a redundant interface module.
            return Enumerable.Range(2, count).Select(i => i.ToString());
        }

        public IEnumerable<string> InterfaceModuleSlotNames(bool redundant)
        {
            // With redundancy the names are "0" and then "1". Otherwise only "1" is yielded.
            if (redundant)
                yield return "0";
            yield return "1";
        }

        public IEnumerable<string> PowerSupplySlotNames(bool redundant)
        {
            // Both power supply slots share the name "PS".
            yield return "PS";
            if (redundant)
                yield return "PS";
        }
    }
}
