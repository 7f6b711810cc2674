/*
 * Builds rack devices whose type id is given per instance and which must carry a base module.
 * AddArticle adds a base module directly. For any other article, it first plugs a default base
 * module when none is present, but only for device types that have a default. CanPlugInto allows
 * one base module per device. It admits other modules only beside a base module or when they
 * measure current or voltage, and the catalog filter then makes the final decision.
 */
using System.Linq;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Business.SelectionTool.Specific.IndustrialControls;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation
{
    internal class SimocodeDeviceFactory : WithRackDeviceFactory
    {
        private readonly IIndustrialControlAnalyzer _deviceAnalyzer;

        public SimocodeDeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice, string deviceTypeId)
            : base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
        {
            DeviceType = deviceTypeId;
            _deviceAnalyzer = new IndustrialControlAnalyzer();
        }

        protected override string DeviceType { get; }

        protected override void AddRackWithSlotsInternal(Device device)
        {
            var rack = CreateRack(SolutionGraph, device);
            CreateSlots(ProductService, SolutionGraph, rack, device.DeviceTypeId);
        }

        public override Article AddArticle(string mlfb)
        {
            FactoryHasDevice();
            // Base modules skip the automatic default, so the requested one is used instead.
            if (IsBaseModule(mlfb))
            {
                return base.AddArticle(mlfb);
            }

            if (!IsBaseModuleAlreadyPlugged(Device))
            {
                PlugBaseModule();
            }

            return base.AddArticle(mlfb);
        }

        private void PlugBaseModule()
        {
            var bestWorkingBaseModuleMlfb = BestWorkingSimocodeBaseModuleMlfb();
            // Device types without a default base module get an empty string, and nothing is
            // plugged.
            if (!string.IsNullOrEmpty(bestWorkingBaseModuleMlfb))
            {
                base.AddArticle(bestWorkingBaseModuleMlfb);
            }
        }

        private string BestWorkingSimocodeBaseModuleMlfb()
        {
            if (DeviceType == "SimocodeProV")
            {
                return "3UF7011-1AU00-0";
            }

            if (DeviceType == "SimocodeProS")
            {
                return "3UF7020-1AB01-0";
            }

            return string.Empty;
        }

        private static Rack CreateRack(ISolutionGraph solutionGraph, Device device)
        {
            // The rack is created through the graph. It is kept out of the proposed order quantity
            // but marked for order, and its length is set to automatic.
            var rack = solutionGraph.CreateRack(device, "6ES5710-8MA11");
            rack.ProposedOrderQuantity = 0;
            rack.IsOrder = true;
            rack.SetProperty("RackLength", "Auto", true);
            return rack;
        }

        private static void CreateSlots(IProductService productService, ISolutionGraph solutionGraph, Rack rack, string deviceType)
        {
            // Slot types come from the product service for this rack and device type. They are
            // created in ascending slot position, so the order in the rack matches the position.
            var slots = productService
                .GetSlotTypes(rack.Mlfb, deviceType, rack.RackType)
                .OrderBy(slot => slot.SlotPositionInRack).Select(SolutionFactory.CreateSlot);
            foreach (var slot in slots)
            {
                rack.Add(slot, solutionGraph);
            }
        }

        protected override bool CanPlugInto(Device device, Slot slot, Module module)
        {
            if (slot.HasModule(SolutionGraph))
            {
                return false;
            }

            if (!ProductService.AllowToSelectSlot(slot, module.Mlfb, true, device.DeviceTypeId, SolutionGraph))
            {
                return false;
            }

            // This one device type skips the base-module and measuring rules; only occupancy and
            // slot permission apply.
            if (device.DeviceTypeId == "SimocodeMCP")
                return true;

            var baseModulePlugged = IsBaseModuleAlreadyPlugged(device);
            var isBasemodule = IsBaseModule(module.Mlfb);
            // A second base module is refused once one is plugged.
            if (baseModulePlugged && isBasemodule)
            {
                return false;
            }

            // Passes when a base module is already present or the module is itself one; otherwise
            // only a current or voltage measuring module gets through to the catalog filter. For
            // example, with no base module plugged, a module that is neither a base nor a
            // measuring module returns false here.
            var isBaseModule = baseModulePlugged || isBasemodule;
            var isCurrentModule = _deviceAnalyzer.IsCurrentOrVoltageMeasuringModule(ProductService, module);

            if (!isBaseModule && !isCurrentModule)
            {
                return false;
            }

            var catalogFilterWrapper = new CatalogFilterWrapper(ProductService, SolutionGraph, device);
            return catalogFilterWrapper.CanPlugInto(slot, module);
        }

        private bool IsBaseModuleAlreadyPlugged(Device device)
        {
            return _deviceAnalyzer.GetBaseModule(device, SolutionGraph, ProductService) != null;
        }

        private bool IsBaseModule(string mlfb)
        {
            return ProductService.IsMemberOfArticleGroup(mlfb, "BaseUnit");
        }
    }
}
