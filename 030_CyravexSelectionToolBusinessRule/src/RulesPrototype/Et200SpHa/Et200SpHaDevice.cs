/*
 * Wraps an HA device from the solution graph and exposes its racks, terminal blocks, load groups,
 * plugged and unplugged modules and its two interface-module slots as adapter objects for the
 * rules. Reads query the graph on each access, except Racks, which is built once and cached.
 * ReorderSlots and the interface-module setters change the graph directly by plugging, clearing or
 * re-plugging modules.
 */
using System.Collections.Generic;
using System.Linq;

using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.Business.SelectionTool.Specific.IoSystems.SpHa;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;
using Accessory = Cyravex.Business.SelectionTool.Model.Accessory;
using Module = Cyravex.Business.SelectionTool.Model.Module;
using Slot = Cyravex.Business.SelectionTool.Model.Slot;
using Rack = Cyravex.Business.SelectionTool.Model.Rack;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa
{
    internal class Et200SpHaDevice : DeviceBase, IEt200SpHaDevice
    {
        /// <summary>
        /// Rack slot positions: the interface module sits at 1, the redundant one at 0.
        /// </summary>
        private const int ImSlotPosition = 1;
        private const int ImRedundantSlotPosition = 0;

        private readonly Device _device;
        private readonly IEt200SpHaSolutionAdapter _adapter;
        private readonly IDeviceModifier _deviceModifier;
        /// <summary>
        /// Filled on the first read of Racks and never refreshed, so racks added or removed later
        /// are not reflected.
        /// </summary>
        private IReadOnlyList<IRack> _racks;

        public Et200SpHaDevice(
            Device device, IEt200SpHaSolutionAdapter adapter, IRuleEngineServiceWrapper ruleEngineServiceWrapper)
            : base(device, ruleEngineServiceWrapper)
        {
            _device = device;
            _adapter = adapter;
            _deviceModifier = ruleEngineServiceWrapper.DeviceFactoryService.GetDeviceModifier(SolutionGraph, device);
        }

        /// <summary>
        /// Every module plugged anywhere on the device is checked; modules without a terminal-block
        /// accessory map to null before FilterNull.
        /// </summary>
        public IEnumerable<IEt200SpHaTerminalBlock> TerminalBlocks => _device.GetArticlesPluggedAnywhere<Module>(SolutionGraph)
                                                                             .Select(ToTerminalBlock)
                                                                             .FilterNull();

        public IReadOnlyList<IRack> Racks => _racks ??= SolutionGraph.GetRacks(_device).Select(ToRack).ToList();

        /// <summary>
        /// Shifts each module at or right of startSlot one position right, working from the highest
        /// position down so each target slot is emptied before a module moves in. The module in the
        /// highest slot has no slot to its right and is unplugged and plugged onto the device
        /// itself. Example: modules at 3, 4 and 5 with start 3: 5 goes to the device, 4 moves to 5,
        /// 3 moves to 4.
        /// </summary>
        public void ReorderSlots(ISlot startSlot)
        {
            var slots = _device.GetArticlesUnplugged<Rack>(SolutionGraph).First()
                               .GetSlots(SolutionGraph)
                               .Where(slot => slot.SlotPositionInRack >= startSlot.SlotPositionInRack)
                               .OrderByDescending(slot => slot.SlotPositionInRack).ToList();
            var maxSlotPosition = slots.Max(slot => slot.SlotPositionInRack);

            foreach (var slot in slots)
            {
                var module = SolutionGraph.GetModule(slot);
                if (null == module)
                {
                    continue;
                }

                if (slot.SlotPositionInRack == maxSlotPosition)
                {
                    slot.Unplug();
                    SolutionGraph.Plug(_device, module);
                }
                else
                {
                    var slotPositionForRightSlot = slot.SlotPositionInRack + 1;
                    // First throws unless the slot at position plus one is in the collected range.
                    slots.First(slot => slot.SlotPositionInRack == slotPositionForRightSlot)
                         .RePlug(module, SolutionGraph);
                }
            }
        }

        private IEt200SpHaTerminalBlock ToTerminalBlock(Module module)
        {
            var terminalBlockAccessory = GetTerminalBlockAccessory(module);
            if (null == terminalBlockAccessory)
            {
                return null;
            }

            // Single throws unless exactly one module plugged in racks has this id, so a
            // terminal-block module outside the racks fails here.
            return _adapter.CreateTerminalblock(
                terminalBlockAccessory,
                PluggedModules.Single(pm => pm.Id == module.Id));
        }

        private Accessory GetTerminalBlockAccessory(Module module)
        {
            return module.GetAccessories(SolutionGraph)
			             .SingleOrDefault(a => ProductService.IsMemberOfArticleGroup(a.Mlfb, "Terminalblock"));
        }

        public string CarrierModuleMode => Et200SpHaHelper.GetCarrierModuleMode(_device);

        /// <summary>
        /// Recomputed on each read; the cast throws InvalidCastException unless CalculationService
        /// is the HA calculation service.
        /// </summary>
        public IReadOnlyList<IEt200SpHaLoadGroup> LoadGroups =>
            ((Cyravex.SelectionTool.Business.Calculation.IoSystems.CalculationServiceEt200SpHa)CalculationService).GetLoadGroups(_device, SolutionGraph).Select(ToLoadGroup).ToList();

        private IEt200SpHaLoadGroup ToLoadGroup(LoadGroupAccessory loadGroupAccessory)
        {
            return new Et200SpHaLoadGroup(loadGroupAccessory.Modules.Select(ToModule));
        }

        public IEt200SpHaInterfaceModule InterfaceModule
        {
            get
            {
                var slot = _device.GetArticlesUnplugged<Rack>(SolutionGraph).FirstOrDefault()?.GetSlot(ImSlotPosition, SolutionGraph);

                // A missing rack or slot, or a target that is not a Module, yields the adapter's
                // null interface module instead of null.
                if (slot?.Target is not Module module)
                {
                    return _adapter.CreateNullInterfaceModule();
                }

                return _adapter.CreateInterfaceModule(module);
            }
            set => PlugModule(value, ImSlotPosition);
        }

        public IEt200SpHaInterfaceModule RedundantInterfaceModule
        {
            get
            {
                var slot = _device.GetArticlesUnplugged<Rack>(SolutionGraph).FirstOrDefault()?
                                  .GetSlot(ImRedundantSlotPosition, SolutionGraph);

                if (slot?.Target is not Module module)
                {
                    return _adapter.CreateNullInterfaceModule();
                }

                return _adapter.CreateInterfaceModule(module);
            }
            set => PlugModule(value, ImRedundantSlotPosition);
        }

        /// <summary>
        /// A NullModule clears an occupied slot, a module already in the slot is left as is, and
        /// any other module displaces the current occupant before being plugged. Nothing happens
        /// when the device has no rack or the rack has no slot at that position.
        /// </summary>
        private void PlugModule(IEt200SpHaInterfaceModule value, int toSlotPosition)
        {
            var slot = _device.GetArticlesUnplugged<Rack>(SolutionGraph)
                              .FirstOrDefault()?
                              .GetSlot(toSlotPosition, SolutionGraph);

            if (null == slot)
            {
                return;
            }

            if (value is NullModule)
            {
                if (!slot.IsEmpty())
                {
                    _deviceModifier.ClearSlot(slot);
                }

                return;
            }

            var module = SolutionAdapter.ResolveModule(value);
            // Checked before clearing so assigning the current module again does not unplug and
            // re-plug it.
            if (slot.GetArticlesAll(SolutionGraph).Contains(module))
            {
                return;
            }

            if (!slot.IsEmpty())
            {
                _deviceModifier.ClearSlot(slot);
            }
            _deviceModifier.PlugArticle(module, slot);
        }

        /// <summary>
        /// Unlike TerminalBlocks, this covers only modules in racks.
        /// </summary>
        public IEnumerable<IPluggedModule> PluggedModules => _device.GetArticlesAllPluggedInRacks<Module>(
                                                                        SolutionGraph)
                                                                    .Select(ToPluggedModule);
        public IEnumerable<IModule> UnpluggedModules
            => _device.GetArticlesUnplugged<Module>(SolutionGraph).Select(ToModule);

        public IReadOnlyList<Slot> GetSlots(Rack rack) => rack.GetSlots(SolutionGraph).ToList();

        public string GetDefaultBaseUnitMlfbFor20MmCoverModule(bool isPluggedInExGroup)
        {
            return Et200SpHelper.GetDefaultBaseUnitMlfbFor20MmCoverModule(isPluggedInExGroup, ProductService);
        }

        public string GetUniversalPowerCableForReverseStarterIlm() => Et200SpHelper.GetUniversalPowerCableForReverseStarterIlm(ProductService);
    }
}
