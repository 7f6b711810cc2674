/*
 * Builds S7-1500 devices, with rack and slots from S71500Helper, and adds its own rules on top of
 * SafeKinematicsWithRackDeviceFactory. A CPU whose article groups include Redundant or
 * HighlyAvailable sets a device property when it is added. CanAddArticle refuses such a CPU once a
 * device exists. Slot placement runs checks in order: the slot must be free, the product service's
 * slot rule must allow it (with an allow flag taken from a fixed list), a rule applies for a slot
 * after an empty neighbour, and the catalog filter decides last.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Business.SelectionTool.Specific.Controller.S71500;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

internal class S71500DeviceFactory : SafeKinematicsWithRackDeviceFactory
{
    /// <summary>
    /// Articles listed here are passed to AllowToSelectSlot with false instead of true. Matching is
    /// by exact string.
    /// </summary>
    private readonly IEnumerable<string> _modulesNotAllowedInSlot = new List<string>
    {
        "6GK7543-1MX00-0XE0"
    };

    public S71500DeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice)
        : base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
    {
    }

    protected override string DeviceType => "S7_1500";

    public override Article AddArticle(string mlfb)
    {
        // The property is set before the base call, so it is already on the device while the base
        // adds the article.
        if (IsCpuAndHighAvailabilityOrRedundancy(mlfb))
        {
            Device.SetProperty("HighAvailabilityAndRedundancy", true);
        }

        return base.AddArticle(mlfb);
    }

    protected override void AddRackWithSlotsInternal(Device device)
    {
        var rack = S71500Helper.CreateRack(SolutionGraph, device);
        S71500Helper.CreateSlots(ProductService, SolutionGraph, rack);
    }

    public override bool CanAddArticle(string articleMlfb)
    {
        // While Device is null this check is skipped. Such a CPU is refused only once a device
        // exists.
        if (Device != null && IsCpuAndHighAvailabilityOrRedundancy(articleMlfb))
        {
            return false;
        }

        return base.CanAddArticle(articleMlfb);
    }

    protected override bool CanPlugInto(Device device, Slot slot, Module module)
    {
        if (slot.HasModule(SolutionGraph))
        {
            return false;
        }

        var isModuleAllowedToPlaceInSlot = IsModuleAllowedToPlaceInSlot(module);

        // The rule name is written out as "S7_1500" here rather than read from DeviceType,
        // although the two have the same value.
        if (!ProductService.AllowToSelectSlot(slot, module.Mlfb, isModuleAllowedToPlaceInSlot, "S7_1500", SolutionGraph))
        {
            return false;
        }

        // From position 3 up, the slot one position lower in the same rack is looked up. Example:
        // slot 5 looks at slot 4. If slot 4 exists and is empty, the result depends only on the
        // module being in neither the Cpu nor the Powermodule group.
        if (slot.SlotPositionInRack >= 3)
        {
            var previousSlot = SolutionGraph.GetParent<Rack>(slot).GetSlots(SolutionGraph).FirstOrDefault(s => s.SlotPositionInRack == slot.SlotPositionInRack - 1);
            if (previousSlot != null && !previousSlot.HasModule(SolutionGraph))
            {
                // This returns false for an article in the Cpu or the Powermodule group; in every
                // other case it returns true and skips the catalog filter.
                return !ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu") && !ProductService.IsMemberOfArticleGroup(module.Mlfb, "Powermodule");
            }
        }

        // Reached when the slot is below position 3, when no previous slot exists, or when the
        // previous slot is occupied.
        return new CatalogFilterWrapper(ProductService, SolutionGraph, device).CanPlugInto(slot, module);
    }

    private bool IsCpuAndHighAvailabilityOrRedundancy(string mlfb)
    {
        if (string.IsNullOrEmpty(mlfb))
        {
            // A null or empty MLFB counts as not such a CPU, without querying the product service.
            return false;
        }

        var moduleArticleGroups = ProductService.GetArticleGroupNames(mlfb).ToList();
        if (!moduleArticleGroups.Contains("Cpu"))
        {
            return false;
        }

        return moduleArticleGroups.Contains("Redundant") || moduleArticleGroups.Contains("HighlyAvailable");
    }

    private bool IsModuleAllowedToPlaceInSlot(Module module)
    {
        if (_modulesNotAllowedInSlot.Contains(module.Mlfb))
        {
            return false;
        }

        return true;
    }
}
