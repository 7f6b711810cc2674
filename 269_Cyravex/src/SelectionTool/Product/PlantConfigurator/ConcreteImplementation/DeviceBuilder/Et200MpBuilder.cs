/*
 * Builds an ET 200MP style device on a single central rack of 33 slots; the constructor adds the
 * fail-safe property and then creates the rack. Each module goes into the first slot the catalog
 * filter accepts, and load power is checked by a shared S7-1500/ET 200MP calculation.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Mp;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Business.SelectionTool.Model.Helper;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder
{
    internal class Et200MpBuilder : BuilderBase
    {
        private readonly Rack _rack;

        public Et200MpBuilder(ServiceWrapper serviceWrapper, ISolutionGraph solutionGraph, DeviceInfo deviceInfo, Project parent) : base(serviceWrapper, solutionGraph, deviceInfo, parent)
        {
            AddFailsafeProperty();

            _rack = CreateRack(true, "Central", 0);
        }

        protected override int RackOrderQuantity => 1;

        protected override bool CanPlugWithAdditionalPlugRestrictions(Slot slot, Module module)
        {
            return CatalogFilter.CanPlugInto(slot, module);
        }

        protected override bool CanUpgradePowerSupply()
        {
            // Power supply upgrades are allowed for every network type except "Profibus".
            return DeviceInfo.NetworkType != "Profibus";
        }

        protected override void CreateSlots(Rack rack)
        {
            // Written out in full because a bare Helper would resolve to the
            // PlantConfigurator.Helper namespace.
            var slots = Cyravex.Business.SelectionTool.Specific.IoSystems.Mp.Helper.CreateSlotNames(33);
            SolutionGraph.CreateSlots(rack, slots);
        }

        protected override Slot GetPluggableSlot(Module module)
        {
            // Returns the first slot, in rack order, that accepts the module, or null when nothing
            // fits.
            return _rack.GetSlots(SolutionGraph).FirstOrDefault(slot =>
                CanPlugInto(slot, module));
        }

        protected override bool LoadPowerExceeded()
        {
            return PlantConfiguratorCalculationHelper.LoadPowerExceededS71500Et200Mp(CalculationService, SolutionGraph, Device);
        }
    }
}
