/*
 * Adds or removes backplane bus modules for ET200_M devices, and runs only after the passed facts
 * of three other auto rules exist. OnDeviceSelected queues each device with its device graph as a
 * pair. Then takes each pair and edits the global solution graph. If the device's
 * ActiveBackplaneBus property is "True", it walks the rack slots and either inserts a bus module
 * under a plugged module or drops a bus module that a neighbour already covers. Otherwise it
 * strips every bus module that the user did not plug. After any change, the device subgraph is
 * replaced, and a passed fact for this rule is always inserted.
 */
namespace Cyravex.SelectionTool.Business.Rules.Et200M.Auto;

using System;
using System.Collections.Generic;
using System.Linq;
using Base;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using static Cyravex.Business.SelectionTool.Model.Mlfbs.Et200M;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Shared.Units;

public class ActiveBackplaneBusModulesAutoRule : BaseDeviceAutoRule
{
    /// <summary>
    /// ProductService returns the "Width" property, which is compared to this value with ==, so the
    /// unit must match as well as the number.
    /// </summary>
    private static readonly ValueWithUnit ModuleWidth80Mm = ValueWithUnit.Create(80, Unit.MilliMeter);

    #region Constructors

    /// <summary>
    /// Creates an instance of type <see cref="ActiveBackplaneBusModulesAutoRule" />.
    /// </summary>
    public ActiveBackplaneBusModulesAutoRule()
    {
        RuleType = "Auto";
    }

    #endregion

    /// <summary>
    /// Walks the slots of the first unplugged rack and, per plugged article, decides between
    /// inserting and removing a bus module. It returns true if any slot changed. Reads come from
    /// deviceGraph for the rack and slots, and from solutionGraph for plugged articles and bus
    /// modules.
    /// </summary>
    private bool AddActiveBackplaneBusModule(
        ISolutionGraph  deviceGraph,
        Device          device,
        ISolutionGraph solutionGraph)
    {
        var modificationApplied = false;
        // Only the first rack is handled; a device without one yields false and no change.
        var rack                = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault();

        if (null == rack)
        {
            return false;
        }

        foreach (var slot in rack.GetSlots(deviceGraph, false))
        {
            var pluggedArticle = slot.PluggedArticle(solutionGraph);

            if (null == pluggedArticle)
            {
                continue;
            }

            var articleGroups = ProductService.GetArticleGroupNames(pluggedArticle.Mlfb).ToList();

            // Articles without article groups and redundancy bundle articles never get their own
            // bus module.
            if (!articleGroups.Any() || InterfaceRedundanzBundles.Contains(pluggedArticle.Mlfb))
            {
                continue;
            }

            // Power supplies are skipped only when redundant interface modules or redundant power
            // supplies are configured. Separator modules are skipped always.
            if ((((device["RedundantInterfacemodule"] as string == bool.TrueString) ||
                  (device["RedundantPowerSupply"] as string == bool.TrueString))
                 && articleGroups.Contains("PowerSupply")) || articleGroups.Contains("SeparatorModule"))
            {
                continue;
            }

            var actualBusModule      = slot.GetArticlesAll(solutionGraph, false).FirstOrDefault(a => ProductService.IsMemberOfArticleGroup(a.Mlfb, "BusModule"));
            var predecessorBusModule = GetPredecessorBusModule(solutionGraph, slot);

            // The same bus module sits under both this slot and the predecessor, so it already
            // spans both and nothing needs doing.
            if ((null != predecessorBusModule) && (null != actualBusModule) && (predecessorBusModule.Id == actualBusModule.Id))
            {
                continue;
            }

            // A slot that has a bus module but no shareable predecessor keeps its bus module
            // unchanged.
            if (null == actualBusModule)
            {
                modificationApplied |= HandleNoBusModuleOnCurrentSlot(device, solutionGraph, predecessorBusModule, pluggedArticle, articleGroups);
            }
            else if (null != predecessorBusModule)
            {
                modificationApplied |= HandleBusModuleOnCurrentSlot(solutionGraph, slot, predecessorBusModule, actualBusModule);
            }
        }

        return modificationApplied;
    }

    private bool CheckArticleWidthFor80Mm(string mlfb)
    {
        return ProductService.GetArticlePropertyValue(mlfb, "Width") == ModuleWidth80Mm;
    }

    private bool CreateAndInsertBusModule(
        Device         device,
        ISolutionGraph solutionGraph,
        Article         module)
    {
        // The article number comes from GetBusModuleMlfbByModuleMlfb, and the CreatedByAutoRule
        // property marks the module as rule-made rather than user-plugged; the method always
        // reports a change.
        var newBusModule = SolutionFactory.CreateAccessory(GetBusModuleMlfbByModuleMlfb(device, module, ProductService));
        newBusModule.AddProperty("CreatedByAutoRule", bool.TrueString);
        module.Add(newBusModule, solutionGraph);
        return true;
    }

    /// <summary>
    /// The first matching check wins: redundant interface module with redundancy configured, then
    /// power supply or interface module, then 80 mm width, then the Siplus group, then separator.
    /// Each of the first three has a Siplus variant. For example, a Siplus power supply hits the
    /// second check and gets "6AG1195-7HA00-2XA0". A Siplus separator module returns at the Siplus
    /// check and never reaches the separator check.
    /// </summary>
    private string GetBusModuleMlfbByModuleMlfb(Device         device, Article module, IProductService productService)
    {
        var articleGroupsAsList        = productService.GetArticleGroupNames(module.Mlfb).ToList();
        var moduleIsPartOfSiplusBundle = articleGroupsAsList.Contains("Siplus");

        var deviceRedundantConfig = IsDeviceRedundancyConfigured(device);

        var redundantInterfaceModule = IsRedundanyInterfaceModule(articleGroupsAsList);
        if (deviceRedundantConfig && redundantInterfaceModule)
        {
            return moduleIsPartOfSiplusBundle ? "6AG1195-7HD10-2XA0" : "6ES7195-7HD10-0XA0";
        }

        var powerSupply    = IsPowerSupplyModule(articleGroupsAsList);
        var interfaceModul = IsInterfaceModule(articleGroupsAsList);
        if (powerSupply || interfaceModul)
        {
            return moduleIsPartOfSiplusBundle ? "6AG1195-7HA00-2XA0" : "6ES7195-7HA00-0XA0";
        }

        if (CheckArticleWidthFor80Mm(module.Mlfb))
        {
            return moduleIsPartOfSiplusBundle ? "6AG1195-7HC00-2XA0" : "6ES7195-7HC00-0XA0";
        }

        if (moduleIsPartOfSiplusBundle)
        {
            return "6AG1195-7HB00-7XA0";
        }

        if (productService.IsMemberOfArticleGroup(module.Mlfb, "SeparatorModule"))
        {
            return "6ES7195-7HG00-0XA0";
        }

        return "6ES7195-7HB00-0XA0";
    }

    /// <summary>
    /// Returns the bus module of the previous slot only if this slot can share it. It returns null
    /// for the first position, a missing predecessor slot, a predecessor without a bus module, or a
    /// bus module already linked from two slots.
    /// </summary>
    private Article GetPredecessorBusModule(
        ISolutionGraph  solutionGraph,
        Slot           slot)
    {
        if (slot.SlotPositionInRack <= 0)
        {
            return null;
        }

        var predecessorSlot = slot.GetPredecessorSlot(solutionGraph, true);
        if (null == predecessorSlot)
        {
            return null;
        }

        var predecessorBusModule =
            predecessorSlot.GetArticlesAll(solutionGraph, false)
                           .FirstOrDefault(
                               a => ProductService.IsMemberOfArticleGroup(a.Mlfb, "BusModule"));

        if (predecessorBusModule == null)
        {
            return null;
        }

        // A bus module with two incoming slots already serves two modules and cannot take a third.
        if (predecessorBusModule.GetSlotsIncoming(solutionGraph).Count() == 2)
        {
            return null;
        }

        return predecessorBusModule;
    }

    /// <summary>
    /// Removes an auto-placed bus module when the predecessor's bus module could serve this slot. A
    /// user-plugged bus module is kept.
    /// </summary>
    private bool HandleBusModuleOnCurrentSlot(
        ISolutionGraph  solutionGraph,
        Slot           slot,
        IArticle       predecessorBusModule,
        Article         currentBusModule)
    {
        if (RuleHelper.IsPluggedByUser(currentBusModule))
        {
            return false;
        }

        // Same predecessor slot lookup that GetPredecessorBusModule already checked for null
        // before returning a module.
        var predecessorModule =
            slot.GetPredecessorSlot(solutionGraph, true).PluggedArticle(solutionGraph);

        if (null == predecessorModule)
        {
            return false;
        }

        // A predecessor holding an interface module, or a single-80 mm bus unit, cannot be shared,
        // so the current bus module stays.
        if (ProductService.GetArticleGroupNames(predecessorModule.Mlfb).Contains("Interfacemodule") ||
            ActivBusModules.GetBusUnitForSingle80MmModule.Contains(predecessorBusModule.Mlfb))
        {
            return false;
        }

        solutionGraph.Remove(currentBusModule);

        return true;
    }

    /// <summary>
    /// With no shareable predecessor, or a predecessor that is a single-80 mm unit, a new bus
    /// module is always created. A predecessor of the interface-module kind gets a new module here
    /// only when this module is neither an interface module nor a power supply. In all other cases
    /// the predecessor's bus module is left to serve this slot.
    /// </summary>
    private bool HandleNoBusModuleOnCurrentSlot(Device         device,
                                                        ISolutionGraph  solutionGraph,
                                                        Article         predecessorBusModule,
                                                        Article         module,
                                                        ICollection<string> moduleArticleGroups)
    {
        var modificationApplied = false;

        if ((null == predecessorBusModule) || ActivBusModules.GetBusUnitForSingle80MmModule.Contains(predecessorBusModule.Mlfb))
        {
            modificationApplied |= CreateAndInsertBusModule(device, solutionGraph, module);
        }
        else
        {
            if (ActivBusModules.GetBusModulesForIm.Contains(predecessorBusModule.Mlfb)
                && (!moduleArticleGroups.Contains("Interfacemodule") && !moduleArticleGroups.Contains("PowerSupply")))
            {
                modificationApplied |= CreateAndInsertBusModule(device, solutionGraph, module);
            }
        }

        return modificationApplied;
    }

    private static bool IsDeviceRedundancyConfigured(Device device)
    {
        return device["RedundantInterfacemodule"] as string == bool.TrueString;
    }

    private static bool IsInterfaceModule(IEnumerable<string> soleUnplugArticleGroupsAsList)
    {
        return soleUnplugArticleGroupsAsList.Contains("Interfacemodule");
    }

    private static bool IsPowerSupplyModule(IEnumerable<string> soleUnplugArticleGroupsAsList)
    {
        return soleUnplugArticleGroupsAsList.Contains("PowerSupply");
    }

    private static bool IsRedundanyInterfaceModule(IEnumerable<string> copySoleUnplugArticleGroupsAsList)
    {
        // Reuses the sequence if it is already a list, so it is not enumerated twice.
        var articleGroupsAsList = copySoleUnplugArticleGroupsAsList as IList<string> ?? copySoleUnplugArticleGroupsAsList.ToList();
        return IsInterfaceModule(articleGroupsAsList) && articleGroupsAsList.Contains("Redundant");
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (null == device)
        {
            return;
        }

        // Then accepts only a two-element array in exactly this order: graph first, then device.
        WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device }, this));
    }

    /// <summary>
    /// Removes all bus modules in the device's racks that were not plugged by the user, including
    /// ones created by this rule. Returns true if any existed.
    /// </summary>
    private bool RemoveActiveBackplanebusModule(ISolutionGraph solutionGraph, Device device)
    {
        var addedBackplaneModules = device.GetArticlesAllPluggedInRacks<Article>(solutionGraph)
                                                .Where(art => ProductService.IsMemberOfArticleGroup(art.Mlfb, "BusModule") && !RuleHelper.IsPluggedByUser(art))
                                                .ToList();

        if (!addedBackplaneModules.Any())
        {
            return false;
        }

        foreach (var module in addedBackplaneModules)
        {
            solutionGraph.Remove(module);
        }

        return true;
    }

    public override void Then()
    {
        base.Then();
        var modificationApplied = false;

        // Changes go to the global solution graph; the device graph is only read and is later
        // replaced from it.
        var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
        if (solutionGraph == null)
        {
            throw new NullReferenceException("solutionGraph");
        }

        foreach (var result in GetWhenResultObjects<object[]>())
        {
            if (result.Length != 2)
            {
                continue;
            }

            if (!(result[0] is ISolutionGraph deviceGraph))
            {
                continue;
            }

            if (!(result[1] is Device device))
            {
                continue;
            }

            // Only the exact string "True" enables the bus; a missing or any other value leads to
            // removal.
            if (device["ActiveBackplaneBus"] as string == bool.TrueString)
            {
                modificationApplied |= AddActiveBackplaneBusModule(deviceGraph, device, solutionGraph);
            }
            else
            {
                modificationApplied |= RemoveActiveBackplanebusModule(solutionGraph, device);
            }

            // modificationApplied is not reset per device, so once set it also triggers the
            // subgraph replacement for every later device in this pass.
            if (modificationApplied)
            {
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
            }
        }

        // Inserted even when there were no results or changes, so rules waiting on this fact can
        // proceed.
        FactLocator.Insert(new RulePassedFact<ActiveBackplaneBusModulesAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // Ordering gate: this rule waits until all three named rules have recorded their passed
        // facts.
        var ruleFactsMet =
            FactLocator.Resolve<IRulePassedFact<UserPluggedActiveBusModuleOnSecondSlotAutoRule>>(this).Any() &&
            FactLocator.Resolve<IRulePassedFact<RedundantPowerSupplyModuleAutoRule>>(this).Any() &&
            FactLocator.Resolve<IRulePassedFact<SeparatorModuleAutoRule>>(this).Any();

        if (!ruleFactsMet)
        {
            return false;
        }

        // Selection is narrowed to devices whose DeviceTypeId is "ET200_M".
        return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
    }
}
