using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Mp;
using System.Linq;

using ArticleGroupNames = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

// Helper names the device family's helper class, not this program's Helper namespace.
using Helper = Cyravex.Business.SelectionTool.Specific.IoSystems.Mp.Helper;

internal class Et200MpDeviceFactory(
    ITstServiceWrapper tstServiceWrapper,
    ISolutionGraph solutionGraph,
    bool modifyExistingDevice)
    : WithRackDeviceFactory(tstServiceWrapper, solutionGraph, modifyExistingDevice)
{
    protected override string DeviceType => "ET200_MP";

    protected override void AddRackWithSlotsInternal(Device device)
    {
        Helper.CreateRackEt200Mp(device, SolutionGraph);
    }

    // From ET200M, there are restrictions on putting modules into certain slots
    protected override bool CanPlugInto(Device device, Slot slot, Module module)
    {
        if (slot.HasModule(SolutionGraph))
        {
            return false;
        }

        // DeviceCreationService doesn't check CheckEt200mSlotPlugInRule, so we need to do it here
        if (!ProductService.AllowToSelectSlot(slot, module.Mlfb, true, "ET200_MP", SolutionGraph))
        {
            return false;
        }

        // _CPU_ or _IM_ or _PM_ modules can only be placed in given slots
        // NOTE: ET200MP CPUs are not members of the 'Cpu' article group, therefore, we cannot use "IsCpu"!!!
        if (slot.SlotPositionInRack >= 3)
        {
            var precedingSlot = SolutionGraph.GetParent<Rack>(slot)
                .GetSlots(SolutionGraph)
                .FirstOrDefault(s => s.SlotPositionInRack == slot.SlotPositionInRack - 1);

            if (null != precedingSlot && !precedingSlot.HasModule(SolutionGraph))
            {
                return !ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupNames.CPU)
                  && !ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupNames.Interfacemodule)
                  && !ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupNames.Powermodule);
            }
        }

        // Reached for low positions or when the preceding slot is occupied or missing.
        var catalogFilterWrapper = new CatalogFilterWrapper(ProductService, SolutionGraph, device);
        return catalogFilterWrapper.CanPlugInto(slot, module);
    }
}
