using System.Linq;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Business.SelectionTool.Specific.IndustrialControls;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation
{
    /// <summary>
    /// Factory for DALRILIN 3RB2 devices. Racks and slots come from Dalrilin3RB2Helper.
    /// </summary>
    internal class Dalrilin3RB2DeviceFactory : WithRackDeviceFactory
    {
        public Dalrilin3RB2DeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice)
            : base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
        {
        }

        protected override string DeviceType
        {
            get
            {
                return "DALRILIN_3RB2";
            }
        }

        protected override void AddRackWithSlotsInternal(Device device)
        {
            Dalrilin3RB2Helper.CreateConcreteRacksAndSlots(device, SolutionGraph);
        }

        protected override bool CanPlugInto(Device device, Slot slot, Module module)
        {
            if (!IsSlotFree(slot))
            {
                return false;
            }

            if (!ProductService.AllowToSelectSlot(slot, module.Mlfb, true, "DALRILIN_3RB2", SolutionGraph))
            {
                return false;
            }

            // When the slot just before this one is empty, only modules in the Dalrilin group may be
            // plugged, and the catalog filter is then skipped. Slot 0 always goes to the catalog
            // check.
            if (slot.SlotPositionInRack > 0)
            {
                var slots = SolutionGraph.GetParent<Rack>(slot).GetSlots(SolutionGraph, false);
                var previousSlot = slots.FirstOrDefault(s => s.SlotPositionInRack == slot.SlotPositionInRack - 1);

                if (null != previousSlot && !previousSlot.HasModule(SolutionGraph))
                {
                    return ProductService.IsMemberOfArticleGroup(module.Mlfb, "Dalrilin");
                }
            }

            var catalogFilterWrapper = new CatalogFilterWrapper(ProductService, SolutionGraph, device);
            return catalogFilterWrapper.CanPlugInto(slot, module);
        }
    }
}
