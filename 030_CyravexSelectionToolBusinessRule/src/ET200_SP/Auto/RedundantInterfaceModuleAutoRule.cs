/*
 * Keeps the two interface-module slots of a redundant ET200SP device in step. It acts only on
 * devices whose "Redundancy" property is truthy and that have a redundant interface module in slot
 * position 1 or 2. If the change-tracking transaction shows a redundant module was just removed
 * and at most one remains, every redundant interface module on the first rack is removed together
 * with its accessories. Otherwise the module in the selected slot (or in slot 1 by default) is
 * copied to the other slot, slot 1 gets a base unit, and the bus adapter is copied. Either path
 * ends by updating the device graph for the rules that follow.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Cyravex.Collections;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto;

/// <summary>
/// Modifies the selected products if redundant interface module is required.
/// <list type="bullet">
///     <item>Copies interface module and additional bus adapter from one single IM to both</item>
///     <item>Removes interface modules from base unit and recreates it from devices empty base unit</item>
/// </list>
/// </summary>
public class RedundantInterfaceModuleAutoRule : BaseDeviceAutoRule
{
    /// <summary>
    /// Property key whose value is copied between the two interface modules, so both keep the same
    /// accessory selection.
    /// </summary>
    private const string AccessoryType = "ET200SP_InterfaceModule_Redundancy";
    
    public RedundantInterfaceModuleAutoRule()
    {
        RuleType = "Auto";
    }

    protected override void OnDeviceSelected(Device device)
    {
        if (!ObjectExtension.IsTruthy(device.GetProperty("Redundancy")) || !HasRedundantIm(device))
        {
            return;
        }

        // Only the device's first rack is handled; slot positions 1 and 2 are expected on it.
        Rack rack = SolutionGraph.GetRacks(device).First();
        
        // Checked before copying, so a removal of one module clears both slots instead of being
        // undone by copying the other one back.
        if (HasModulesBeenRemoved(device, out IList<Module>? removedModules) && removedModules.Any(IsRedundantIm))
        {
            List<Module> rackModules = rack.GetPluggedModules(SolutionGraph).Where(IsRedundantIm).ToList();
            
            // Accessories are removed before their modules, while they can still be reached
            // through GetAccessories.
            SolutionGraph.Remove(rackModules.SelectMany(im => im.GetAccessories(SolutionGraph)));
            SolutionGraph.Remove(rackModules);
            UpdateDeviceGraphForOtherRules(device);
            return;
        }

        // Null when no state-machine service is registered or no slot is selected.
        Slot? minimumPin = FactLocator.ResolveGlobal<Cyravex.Business.SelectionTool.Services.IStateMachineClientBusiness>()?.GetSelectedSlot();
        Slot outgoingInterfaceModuleSlot = rack.GetSlots(SolutionGraph).First(s => s.SlotPositionInRack == 1);
        Slot incomingInterfaceModuleSlot = rack.GetSlots(SolutionGraph).First(s => s.SlotPositionInRack == 2);

        // Example: selected slot at position 2 gives origin 2 and target 1. A null or any other
        // selected slot gives origin 1 and target 2.
        Slot originModuleSlot = (minimumPin == incomingInterfaceModuleSlot || minimumPin == outgoingInterfaceModuleSlot) ? minimumPin : outgoingInterfaceModuleSlot;
        Slot targetModuleSlot = originModuleSlot == incomingInterfaceModuleSlot ? outgoingInterfaceModuleSlot : incomingInterfaceModuleSlot;
        
        CopyInterfaceModule(originModuleSlot, targetModuleSlot);
        // Always targets slot position 1, whichever side was the origin. It runs after the copy so
        // that the slot holds a module.
        SetBaseUnit(outgoingInterfaceModuleSlot);
        // Runs after CopyInterfaceModule because the target module may have just been recreated
        // and the adapter must attach to the new one.
        CopyBusAdapter(originModuleSlot, targetModuleSlot);
        
        UpdateDeviceGraphForOtherRules(device);
    }

    private void CopyInterfaceModule(Slot originSlot, Slot targetSlot)
    {
        void CopyAccessorySelectionRestoreProperty(Module? origin, Module? target)
        {
            target?.SetProperty(AccessoryType, origin?.GetProperty(AccessoryType), true);
        }
        
        Module? originInterfaceModule = originSlot.PluggedModule(SolutionGraph);
        Module? targetInterfaceModule = targetSlot.PluggedModule(SolutionGraph);

        // Equal Mlfb (including both slots empty) means no module is replaced. Only the
        // accessory-selection property is synced, and only when both modules exist.
        if (originInterfaceModule?.Mlfb == targetInterfaceModule?.Mlfb)
        {
            if (originInterfaceModule != null && targetInterfaceModule != null)
            {
                CopyAccessorySelectionRestoreProperty(originInterfaceModule, targetInterfaceModule);
            }
            return;
        }

        if (targetInterfaceModule != null)
        {
            SolutionGraph.Remove(targetInterfaceModule);
        }

        if (null == originInterfaceModule)
        {
            return;
        }
        
        // The new module gets the origin's article number, its accessory-selection property and
        // its network interfaces and ports.
        var newInterfaceModule = SolutionGraph.CreateModule(targetSlot, originInterfaceModule.Mlfb);
            
        CopyAccessorySelectionRestoreProperty(originInterfaceModule, newInterfaceModule);
            
        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(newInterfaceModule, SolutionGraph, ProductService);
    }

    private void CopyBusAdapter(Slot originSlot, Slot targetSlot)
    {
        var originInterfaceModule = originSlot.PluggedModule(SolutionGraph);
        var targetInterfaceModule = targetSlot.PluggedModule(SolutionGraph);
        
        var originBusAdapter = originInterfaceModule?.GetAccessories(SolutionGraph).FirstOrDefault(IsBusAdapter);
        var targetBusAdapter = targetInterfaceModule?.GetAccessories(SolutionGraph).FirstOrDefault(IsBusAdapter);

        // Also true when neither side has a bus adapter, in which case nothing changes.
        if (originBusAdapter?.Mlfb == targetBusAdapter?.Mlfb)
        {
            return;
        }
        
        if (targetBusAdapter != null)
        {
            SolutionGraph.Remove(targetBusAdapter);
        }

        if (null == originBusAdapter)
        {
            return;
        }

        var newBusAdapter = new Accessory(originBusAdapter.Mlfb);
        SolutionGraph.AddAccessory(targetInterfaceModule, newBusAdapter);
        
        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(newBusAdapter, SolutionGraph, ProductService);
    }
    
    private void SetBaseUnit(Slot slot)
    {
        var interfaceModule = slot.PluggedModule(SolutionGraph);
        
        // Does nothing if the slot is empty or its module already has an accessory that
        // Et200SpHelper recognises as a base unit.
        if (interfaceModule == null || interfaceModule.GetAccessories(SolutionGraph).Any(baseUnit => Et200SpHelper.IsBaseUnit(ProductService, baseUnit.Mlfb)))
        {
            return;
        }
        
        SolutionGraph.AddAccessory(interfaceModule, new Accessory("6ES7193-6BR00-0HM0"));
    }
    
    private bool HasModulesBeenRemoved(Device device, out IList<Module>? removedModules)
    {
        // Counts redundant interface modules in positions 1 and 2. Two or more means both are
        // still present, so no removal is reported.
        var modulesBaused = device.GetArticlesPluggedInRacks<Module>(SolutionGraph).Count(module => IsRedundantIm(module) && module.GetSlotIncoming(SolutionGraph).SlotPositionInRack is 1 or 2);

        if (modulesBaused > 1)
        {
            removedModules = null;
            return false;
        }
        
        var recordingService = FactLocator.ResolveGlobal<Cyravex.ComponentModel.IChangeTrackingService>();
        removedModules = new List<Module>();
        
        // A local copy is needed because C# does not allow an out parameter to be captured inside
        // the lambda below.
        IList<Module>? list = removedModules;
        // Scans every object recorded in the current change-tracking transaction, not only changes
        // on this device. The caller filters the result for redundant modules.
        recordingService.Manager.Transaction.RecordingStrategy.RecordedObjects.ForEach(o =>
        {
            if (RecordContainsRemovedModule(o, out Module changedModule))
            {
                list.Add(changedModule);
            }
        });
        
        removedModules = list;

        return removedModules.Any();
    }
    
    private bool IsRedundantIm(Module module) => Et200SpHelper.IsRedundantInterfaceModule(ProductService, module.Mlfb);
    
    private bool IsBusAdapter(Article article) => Et200SpHelper.IsBusAdapter(ProductService, article.Mlfb);
    
    private bool HasRedundantIm(Device device) => device.GetArticlesPluggedInRacks<Module>(SolutionGraph).Any(module => IsRedundantIm(module) && module.GetSlotIncoming(SolutionGraph).SlotPositionInRack is 1 or 2);
    
    public override bool When()
    {
        bool result = base.When();
        result = result && IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        
        return result;
    }
    
    /// <summary>
    /// A record counts as a removal when its first item is a Module and its second is
    /// NotifyCollectionChangedAction.Remove. Example: [module, Remove] returns true. [module, Add]
    /// or [module] returns false but still sets changedModule. An empty record returns false with
    /// changedModule null.
    /// </summary>
    internal static bool RecordContainsRemovedModule(IEnumerable<object> record, out Module changedModule)
    {
        changedModule = null;
        var recordList = record.ToList();

        if (recordList.FirstOrDefault() is not Module rmModul)
        {
            return false;
        }

        changedModule = rmModul;
        
        if (recordList.Count <= 1)
        {
            return false;
        }
        
        object objNotifyCollectionChangedAction = recordList[1];
        return objNotifyCollectionChangedAction is NotifyCollectionChangedAction action && action == NotifyCollectionChangedAction.Remove;
    }
}
