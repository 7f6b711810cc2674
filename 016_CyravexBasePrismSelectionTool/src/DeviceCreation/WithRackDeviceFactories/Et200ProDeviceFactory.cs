/*
 * Supplies the ET200_PRO rules to the shared rack-based device factory: Et200ProHelper builds the
 * rack and its slots, and CanPlugInto decides whether a module may go into a slot. The plug check
 * rejects occupied slots and slots the product service disallows for ET200_PRO. From position 2 on
 * it applies a rule for an empty preceding slot, and otherwise it leaves the decision to the
 * catalog filter.
 */
using System.Linq;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Pro;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories
{
    internal class Et200ProDeviceFactory
        : WithRackDeviceFactory
    {
        public Et200ProDeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice)
            : base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
        {
        }

        protected override string DeviceType => "ET200_PRO";

        protected override void AddRackWithSlotsInternal(Device device)
        {
            Et200ProHelper.CreateRackAndSlots(device, SolutionGraph);
        }

        protected override bool CanPlugInto(Device device, Slot slot, Module module)
        {
            if (slot.HasModule(SolutionGraph))
            {
                return false;
            }

            if (!ProductService.AllowToSelectSlot(slot, module.Mlfb, true, "ET200_PRO", SolutionGraph))
            {
                return false;
            }

            // From position 2 on, if the slot just before exists and is empty, CPUs, interface
            // modules and power modules are refused and every other module is accepted without the
            // catalog filter. For example, slot 3 with slot 2 empty accepts an ordinary module
            // directly.
            if (slot.SlotPositionInRack >= 2)
            {
                var previousSlot = SolutionGraph.GetParent<Rack>(slot).GetSlots(SolutionGraph, false).FirstOrDefault(s => s.SlotPositionInRack == slot.SlotPositionInRack - 1);

                if (null != previousSlot && !previousSlot.HasModule(SolutionGraph))
                {
                    return !ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu") && !ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule") && !ProductService.IsMemberOfArticleGroup(module.Mlfb, "Powermodule");
                }
            }

            return new CatalogFilterWrapper(ProductService, SolutionGraph, device).CanPlugInto(slot, module);
        }
    }
}
