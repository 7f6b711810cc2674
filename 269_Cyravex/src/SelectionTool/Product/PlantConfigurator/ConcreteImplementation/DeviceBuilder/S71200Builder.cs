/*
 * Sets up one central rack for this device and decides where modules go and when its limits are
 * exceeded. CreateSlots fills a rack only with slot types up to the CPU slot position. Once a
 * module from the Cpu article group is plugged, OnModulePlugged adds the following slot types,
 * capped by that CPU's MaxModuleCount. Placement and both limit checks work against the rack held
 * in _rack.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using System.Linq;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder
{
    internal class S71200Builder : BuilderBase
    {
        private readonly Rack _rack;

        public S71200Builder(ServiceWrapper serviceWrapper, ISolutionGraph solutionGraph, DeviceInfo deviceInfo, Project parent) : base(serviceWrapper, solutionGraph, deviceInfo, parent)
        {
            AddFailsafeProperty();

            _rack = CreateRack(true, "Central", 0);
        }

        /// <summary>
        /// Zero is reported as the rack order quantity for this device type.
        /// </summary>
        protected override int RackOrderQuantity => 0;

        /// <summary>
        /// Evaluates the named calculation for this device within the solution graph and converts
        /// the result to an int.
        /// </summary>
        private int CalculateInt(string calculationType)
        {
            return CalculationService.CalculateValueWithUnit(calculationType, Device, SolutionGraph).AsInt();
        }

        /// <summary>
        /// Power supply upgrades are never offered for this device type.
        /// </summary>
        protected override bool CanUpgradePowerSupply()
        {
            return false;
        }

        protected override void CreateSlots(Rack rack)
        {
            // After ordering by position, TakeWhile keeps slots up to and including the CPU slot;
            // for example, with a CPU slot position of 1 and positions 0, 1, 2, 3, only 0 and 1
            // are created here.
            var slotTypes = ServiceWrapper.ProductService
                .GetSlotTypes(rack.Mlfb, DeviceInfo.DeviceType.Name)
                .OrderBy(slot => slot.SlotPositionInRack)
                .TakeWhile(slot => slot.SlotPositionInRack <= ServiceWrapper.S71200SlotPositionOfCpuSlot);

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
            var currentValue = CalculateDoubleValue("Limits.BackplaneBusCurrent.Current");
            var maxValue = CalculateDoubleValue("Limits.BackplaneBusCurrent.Max");

            // The comparison is strict, so a bus current exactly at the maximum still passes.
            return currentValue > maxValue;
        }

        protected override bool ModuleCountExceeded()
        {
            var maxModuleCount = CalculateInt("Limits.ModuleCount.Max");
            var currentModuleCount = CalculateInt("Limits.ModuleCount.Current");

            // A current count equal to the maximum is allowed; only a count above it is reported.
            return currentModuleCount > maxModuleCount;
        }

        protected override void OnModulePlugged(Module module)
        {
            // Only plugging a CPU opens up further slots; any other module leaves the rack
            // unchanged.
            if (!ServiceWrapper.IsMemberOfArticleGroup(module.Mlfb, "Cpu"))
            {
                return;
            }

            // SkipWhile keeps only the positions after the CPU slot, which are the slots
            // CreateSlots left out.
            var slotTypes = ServiceWrapper.ProductService
                .GetSlotTypes(_rack.Mlfb, DeviceInfo.DeviceType.Name)
                .OrderBy(slot => slot.SlotPositionInRack)
                .SkipWhile(slot => slot.SlotPositionInRack <= ServiceWrapper.S71200SlotPositionOfCpuSlot);

            var maxModuleCount = ServiceWrapper.GetIntPropertyValue(module.Mlfb, "MaxModuleCount");

            // Take caps the added slots at the CPU's MaxModuleCount; for example, with a maximum
            // of 3 and remaining positions 2 to 9, only slots 2, 3 and 4 are added, and a maximum
            // of 0 adds none.
            foreach (var slot in slotTypes.Take(maxModuleCount).Select(SolutionFactory.CreateSlot))
            {
                _rack.Add(slot, SolutionGraph);
            }
        }
    }
}
