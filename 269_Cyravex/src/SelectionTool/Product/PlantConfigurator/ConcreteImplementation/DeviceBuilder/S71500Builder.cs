/*
 * Sets up one central rack for this device in which every slot type for the rack's type is created
 * up front in position order. Modules go to the first slot of that rack that accepts them, and a
 * catalog filter adds further restrictions on plugging. Communication processors are limited by
 * the MaxCommunicationProcessorCount of the CPU already in the configuration. The module count and
 * load power checks decide when limits are exceeded.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using System.Linq;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder
{
    internal class S71500Builder : BuilderBase
    {
        private readonly Rack _rack;
        public S71500Builder(ServiceWrapper serviceWrapper, ISolutionGraph solutionGraph, DeviceInfo deviceInfo, Project parent) : base(serviceWrapper, solutionGraph, deviceInfo, parent)
        {
            AddFailsafeProperty();

            _rack = CreateRack(true, "Central", 0);
        }

        /// <summary>
        /// One rack is reported for ordering, unlike the zero used by the S7-1200 builder.
        /// </summary>
        protected override int RackOrderQuantity => 1;

        /// <summary>
        /// Modules that are not communication processors are always allowed. A communication
        /// processor is also allowed while no CPU is present. Otherwise the count of communication
        /// processors must stay below the CPU's limit; for example, a limit of 2 with 2 already
        /// present returns false.
        /// </summary>
        protected override bool CanPlugModule(string mlfb)
        {
            if (!ServiceWrapper.IsCommunicationProcessor(mlfb))
            {
                return true;
            }

            var cpu = Modules.FirstOrDefault(module => ServiceWrapper.IsMemberOfArticleGroup(module.Mlfb, "Cpu"));
            if (cpu == null)
            {
                return true;
            }

            var existingCommunicationProcessors = Modules.Select(module => module.Mlfb).Count(mlfb1 => ServiceWrapper.IsCommunicationProcessor(mlfb1));
            var maxAllowed = ServiceWrapper.GetIntPropertyValue(cpu.Mlfb, "MaxCommunicationProcessorCount");
            
            return existingCommunicationProcessors < maxAllowed;
        }

        protected override bool CanPlugWithAdditionalPlugRestrictions(Slot slot, Module module)
        {
            // Plugging rules here come from CatalogFilter.CanPlugInto.
            return CatalogFilter.CanPlugInto(slot, module);
        }

        protected override void CreateSlots(Rack rack)
        {
            // Slot types are filtered by the rack type as well, and none are held back for a CPU.
            var slotTypes = ServiceWrapper.ProductService
                .GetSlotTypes(rack.Mlfb, DeviceInfo.DeviceType.Name, rack.RackType)
                .OrderBy(slot => slot.SlotPositionInRack);

            foreach (var slot in slotTypes.Select(SolutionFactory.CreateSlot))
            {
                rack.Add(slot, SolutionGraph);
            }
        }

        protected override Slot GetPluggableSlot(Module module)
        {
            // Yields null when no slot of the rack accepts the module.
            return _rack.GetSlots(SolutionGraph, false).FirstOrDefault(slot => CanPlugInto(slot, module));
        }

        protected override bool LoadPowerExceeded()
        {
            // The load power check is handled by a shared calculation helper.
            return PlantConfiguratorCalculationHelper.LoadPowerExceededS71500Et200Mp(CalculationService, SolutionGraph, Device);
        }

        protected override bool ModuleCountExceeded()
        {
            // The module count comes straight from Modules rather than from a calculated current
            // value. A count equal to the maximum still passes.
            var maxModuleCount = CalculationService.CalculateValueWithUnit("Limits.ModuleCount.Max", Device, SolutionGraph).AsInt();

            return Modules.Count > maxModuleCount;
        }
    }
}
