/*
 * Gives the ET200_S device type its rack layout, its article admission and its plug rules on top
 * of the shared rack-based factory. Motor starters are refused as articles added on their own.
 * Adding an article whose Siplus property reads true sets the SiplusExtremeRail device property
 * before the base class adds the article. The plug check rejects occupied or disallowed slots,
 * applies an empty-neighbour rule from position 1, and leaves the rest to the catalog filter.
 */
using System.Linq;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Business.SelectionTool.Specific.IoSystems.S;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories
{
    // Helper names the device family's helper class, not this program's Helper namespace.
    using Helper = Cyravex.Business.SelectionTool.Specific.IoSystems.S.Helper;

    internal class Et200SDeviceFactory
        : WithRackDeviceFactory
    {
        public Et200SDeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice)
            : base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
        {
        }

        protected override string DeviceType => "ET200_S";

        protected override void AddRackWithSlotsInternal(Device device)
        {
            Helper.CreateRackAndSlots(device, SolutionGraph);
        }

        public override bool CanAddArticle(string articleMlfb)
        {
            if (ProductService.IsMemberOfArticleGroup(articleMlfb, "MotorStarter"))
            {
                return false;
            }

            return base.CanAddArticle(articleMlfb);
        }

        public override Article AddArticle(string mlfb)
        {
            // The device property is set before the base add, so it is already in place while the
            // article is added. Nothing here resets it when a non-Siplus article follows.
            if (ProductService.GetArticlePropertyValue(mlfb, "Siplus").AsBool())
            {
                SetDeviceProperty("SiplusExtremeRail", "Yes");
            }

            return base.AddArticle(mlfb);
        }

        protected override bool CanPlugInto(Device device, Slot slot, Module module)
        {
            if (slot.HasModule(SolutionGraph))
            {
                return false;
            }

            if (!ProductService.AllowToSelectSlot(slot, module.Mlfb, true, "ET200_S", SolutionGraph))
            {
                return false;
            }

            // From position 1 on, an empty preceding slot blocks interface modules and CPUs and
            // accepts other modules without asking the catalog filter. Motor starters skip this
            // rule and always fall through to the filter.
            if (slot.SlotPositionInRack > 0)
            {
                var previousSlot = SolutionGraph.GetParent<Rack>(slot).GetSlots(SolutionGraph, false).FirstOrDefault(s => s.SlotPositionInRack == slot.SlotPositionInRack - 1);
                if (null != previousSlot && !previousSlot.HasModule(SolutionGraph) && !ProductService.IsMemberOfArticleGroup(module.Mlfb, "MotorStarter"))
                {
                    return !ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule") && !ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu");
                }
            }

            return new CatalogFilterWrapper(ProductService, SolutionGraph, device).CanPlugInto(slot, module);
        }
    }
}
