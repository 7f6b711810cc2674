namespace Cyravex.SelectionTool.Business.Rules.Et200M.Auto;

using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Units;

/// <summary>
/// Auto rule for active backplane bus stations: mirrors a two-slot bus module into the slot to the
/// right of its owner, or unplugs a stale copy. When only passes after
/// ActiveBackplaneBusModulesAutoRule has posted its passed fact.
/// </summary>
public class AutoActiveBusModuleOnSecondSlotAutoRule : BaseDeviceAutoRule
{
    public AutoActiveBusModuleOnSecondSlotAutoRule()
    {
        this.RuleType = "Auto";
    }

    /// <summary>
    /// Returns true whenever the slot holds a two-slot bus module, even if nothing was plugged or
    /// unplugged, so the caller then replaces the device subgraph.
    /// </summary>
    private bool HandleAutoPluggedBusModule(ISolutionGraph solutionGraph, Slot currentSlot)
    {
        var busModule =
            currentSlot.GetArticlesAll(solutionGraph).FirstOrDefault(a => this.ProductService.IsMemberOfArticleGroup(a.Mlfb, "BusModule"));

        if (busModule == null)
        {
            return false;
        }

        // Only main slots get the module plugged. Modules which are for subslots are handled by
        // accessories
        var busModuleSlotCount = this.ProductService.GetArticlePropertyValue(busModule.Mlfb, "SlotCount");
        // A missing SlotCount counts as not two, so the module is skipped.
        if (busModuleSlotCount.IsNull
            || busModuleSlotCount != 2.As(Unit.Number))
        {
            return false;
        }

        // Maybe it was already plugged from an older run - then, only plug it here if this is
        // needed
        if (currentSlot.Target as Article == busModule)
        {
            // Only remove it if is was not really user-plugged
            if (!IsParentModuleDirectlyToTheLeft(
                    solutionGraph,
                    busModule as Accessory,
                    currentSlot))
            {
                // The bus module sits in this slot but is not an accessory of the module directly
                // to the left, so it is a leftover from an earlier run and gets removed.
                currentSlot.Unplug();
            }

            // This bus module should be active, so it has a second slot with the bus module
            // accessory
        }
        else
        {
            var secondSlot = currentSlot.GetSuccessorSlot(solutionGraph);

            // Don't overwrite user made modules or accessories; attention: due to a bug in MT,
            // modules are sometimes plugged into slots which should be free for accessories. Then,
            // the slot has a module and an accessory. So don't consider slots with an accessory as
            // free, also if it has a module plugged (don't know if this also goes the other way
            // round)
            if (secondSlot != null && !secondSlot.HasModuleOrAccessory(solutionGraph))
            {
                // Only when the successor slot is empty; a rack with no slot to the right is left
                // as it is.
                secondSlot.Plug(busModule, solutionGraph);
            }
        }

        return true;
    }

    /// <summary>
    /// All four conditions must hold; an auto-created bus module fails the last one and is still
    /// handled by HandleAutoPluggedBusModule.
    /// </summary>
    private bool IsUserPluggedBusModule(Article slotArticle)
    {
        return (slotArticle as Accessory != null)
               && this.ProductService.IsMemberOfArticleGroup(slotArticle.Mlfb, "BusModule")
               && this.ProductService.IsMemberOfArticleGroup(slotArticle.Mlfb, "PluggableAccessory")
               && RuleHelper.IsPluggedByUser(slotArticle);
    }

    /// <summary>
    ///     Checks whether the accessory is the one used for the second bus module slot of the
    ///     module plugged in the slot directly to the left
    /// </summary>
    private static bool IsParentModuleDirectlyToTheLeft(
        ISolutionGraph solutionGraph,
        Accessory accessory,
        Slot accessorySlot)
    {
        // A missing left neighbour or a non-module there means the accessory has no parent, so it
        // counts as not belonging.
        var predecessorSlot = accessorySlot.GetPredecessorSlot(solutionGraph, true);
        if (predecessorSlot == null)
        {
            return false;
        }

        var parentModule = predecessorSlot.PluggedArticle(solutionGraph) as Module;
        if (parentModule == null)
        {
            return false;
        }

        return parentModule.GetAccessories(solutionGraph).Contains(accessory);
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = this.GetDevice(deviceGraph);
        if (null == device)
        {
            return;
        }

        // Device graph and device are queued as a two-element array; Then skips any result of
        // another shape.
        this.WhenResults.Add(
            new RuleConstraint(
                new object[] { deviceGraph, device },
                this));
    }

    private bool PlugActiveBusModuleInFreeRightSlot(
        ISolutionGraph deviceGraph,
        Device device,
        ISolutionGraph solutionGraph)
    {
        var hasChanges = false;
        var rack = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault();
        if (null == rack)
        {
            return hasChanges;
        }

        var slots = rack.GetSlots(deviceGraph);
        foreach (var slot in slots)
        {
            var slotArticle = slot.PluggedArticle(solutionGraph);
            if (null == slotArticle)
            {
                continue;
            }

            // ABM only deals with ABMs
            if (this.IsUserPluggedBusModule(slotArticle))
            {
                continue;
            }

            // OR keeps the flag true once any slot reported a bus module.
            hasChanges |= this.HandleAutoPluggedBusModule(solutionGraph, slot);
        }

        return hasChanges;
    }

    public override void Then()
    {
        base.Then();

        var hasChanges = false;

        var solutionGraph = this.FactLocator.ResolveGlobal<ISolutionGraph>();
        if (solutionGraph == null)
        {
            // Without the global solution graph nothing can be plugged, so this fails hard rather
            // than skipping.
            throw new NullReferenceException(nameof(solutionGraph));
        }

        var passedResults = this.GetWhenResultObjects<object[]>();

        foreach (var objSet in passedResults)
        {
            if (objSet.Length != 2)
            {
                continue;
            }

            var deviceGraph = objSet[0] as ISolutionGraph;
            var device = objSet[1] as Device;
            if (deviceGraph == null || null == device)
            {
                continue;
            }

            // The property is compared as a string, so only exactly "True" (bool.TrueString)
            // enables the rule.
            if (device["ActiveBackplaneBus"] as string == bool.TrueString)
            {
                hasChanges |= this.PlugActiveBusModuleInFreeRightSlot(deviceGraph, device, solutionGraph);
            }

            // replace device only if there were changes
            if (hasChanges)
            {
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, this.FactLocator);
            }
        }

        // The passed fact is inserted even when no device changed.
        this.FactLocator.Insert(new RulePassedFact <AutoActiveBusModuleOnSecondSlotAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        var passedActiveBackplaneBusModulesAutoRuleFacts =
            this.FactLocator.Resolve<IRulePassedFact<ActiveBackplaneBusModulesAutoRule>>(this);

        if (!passedActiveBackplaneBusModulesAutoRuleFacts.Any())
        {
            return false;
        }

        return this.IterateDevices(d => "ET200_M" == d.DeviceTypeId);
    }
}
