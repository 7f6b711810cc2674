/*
 * Builds S7-400 devices: it creates racks with slots through S7400Helper, decides whether each new
 * rack is Central or Extension, and checks slot placement. A module needs a free slot that the
 * product service allows, and the catalog filter has the final say. An article matched by IsCp4431
 * is also held below the number of CPUs in its rack.
 */
using System.Linq;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Business.SelectionTool.Specific.Controller.S7400;
using Cyravex.Collections;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

internal class S7400DeviceFactory : WithRackDeviceFactory
{
    /// <summary>
    /// Holds the same graph passed to the base. SetRackType reads this field, while the other
    /// members use the inherited SolutionGraph.
    /// </summary>
    private readonly ISolutionGraph _solutionGraph;

    public S7400DeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice)
        : base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
    {
        _solutionGraph = solutionGraph;
    }

    protected override string DeviceType => "S7_400";

    protected override void AddRackWithSlotsInternal(Device device)
    {
        S7400Helper.CreateRacks(SolutionGraph, device, 1, false).ForEach(rackItem => S7400Helper.CreateSlots(ProductService, SolutionGraph, rackItem));
    }

    private bool CanAddMoreCp4431(Slot slot)
    {
        // Despite its name, the list holds the modules plugged into the slot's rack. Example: 2
        // CPUs and 1 matching module give 1 < 2, so one more is allowed; 2 and 2 refuse it.
        var racks = SolutionGraph.GetRack(slot).GetPluggedModules(SolutionGraph).ToList();

        var cpuCount = racks.Count(IsCpu);
        var cp4431Count = racks.Count(IsCp4431);

        return cp4431Count < cpuCount;
    }

    protected override bool CanPlugInto(Device device, Slot slot, Module module)
    {
        if (!IsSlotFree(slot))
        {
            return false;
        }

        if (!ProductService.AllowToSelectSlot(slot, module.Mlfb, true, DeviceType, SolutionGraph))
        {
            return false;
        }

        if (IsCp4431(module) && !CanAddMoreCp4431(slot))
        {
            return false;
        }

        var filter = new CatalogFilterWrapper(ProductService, SolutionGraph, device);

        return filter.CanPlugInto(slot, module);
    }

    protected override void SetRackType(Rack rack)
    {
        // While no unplugged rack is Central, the rack becomes Central if the catalog offers
        // central slot types for its MLFB, otherwise Extension. Once a Central rack exists, a rack
        // prefers Extension and falls back to Central.
        if (Device.GetArticlesUnplugged<Rack>(_solutionGraph).ToList().All(ra => ra.RackType != "Central"))
        {
            var possibleCentralSlotTypes = ProductService.GetSlotTypes(rack.Mlfb, Device.DeviceTypeId, "Central");
            rack.RackType = possibleCentralSlotTypes.Any() ? "Central" : "Extension";
        }
        else
        {
            var possibleExtendedSlotTypes = ProductService.GetSlotTypes(rack.Mlfb, Device.DeviceTypeId, "Extension");
            rack.RackType = possibleExtendedSlotTypes.Any() ? "Extension" : "Central";
        }
    }

    private static bool IsCp4431(Module module)
    {
        return module.Mlfb == "6GK7443-1UX00-0XE0";
    }

    private bool IsCpu(Module module)
    {
        return ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu");
    }
}
