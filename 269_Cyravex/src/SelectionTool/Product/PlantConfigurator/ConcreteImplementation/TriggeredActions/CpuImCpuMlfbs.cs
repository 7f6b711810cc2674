/*
 * Recomputes the CPU article-number choices when control, communication, reserve, failsafe, module
 * or signal settings change. Execute empties the CPU option if no control device type is chosen.
 * Otherwise GetFilteredMlfbs takes the device type's Cpu group and narrows it by network type,
 * failsafe, combined address space and communication-processor count, then drops Redundant
 * members. For S7_1200 the network filter is skipped and a module-count check runs last. The
 * result becomes the option's values, and the device type is stored under "DeviceType".
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class CpuImCpuMlfbs : TriggeredAction
    {
        public CpuImCpuMlfbs(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Control";
                yield return "Communication";
                yield return "Reserve";
                yield return "Failsafe";
                yield return "Modules";
                yield return "UnitModules";
                yield return "SignalCount";
                yield return "ModuleMlfb";
            }
        }

        /// <summary>
        /// Empties the list and removes the DeviceType entry, so no device type from an earlier run
        /// stays on the option.
        /// </summary>
        private void ClearAvailableValues(UserSelectionConfiguratorOptionalString mlfbOption)
        {
            SetAvailableValuesAndSelectValue(mlfbOption, ConstantLists.Empty);
            mlfbOption.TryRemove("DeviceType");
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var cpuMlfbOption = model.GetCpuMlfbOption();
            if (!model.HasControlDeviceType())
            {
                ClearAvailableValues(cpuMlfbOption);

                return;
            }

            var deviceType = model.GetSelectedControlDeviceType();

            var availableMlfbs = this.GetFilteredMlfbs(model, deviceType);

            SetAvailableValuesAndSelectValue(cpuMlfbOption, availableMlfbs);
            // Records which device type the list was built for; ClearAvailableValues removes this
            // key again.
            cpuMlfbOption["DeviceType"] = deviceType;
        }

        /// <summary>
        /// Adds two address spaces: the central rows sized for the CPU device type, and all units'
        /// rows sized for the inside periphery device type. Only CPUs that can hold the sum are
        /// kept. For example, 100 central inputs plus 60 peripheral inputs require 160.
        /// </summary>
        private IEnumerable<string> FilterByAddressSpace(IEnumerable<string> mlfbs, IGraph model, string deviceType)
        {
            var centralModuleRowData = ModuleRowDataHelper.GetCentralModuleRowData(ServiceWrapper, model);
            var addressSpace = ModuleRowDataHelper.GetAddressSpace(ServiceWrapper, centralModuleRowData, deviceType);

            var peripheryDeviceTypeInsideSlotDevice = model.GetSelectedPeripheryInsideDeviceType();
            var moduleRowDataForAllUnits = ModuleRowDataHelper.GetModuleRowDataForAllUnits(ServiceWrapper, model);
            var addressSpaceFromPeripheral = ModuleRowDataHelper.GetAddressSpace(
                ServiceWrapper, 
                moduleRowDataForAllUnits, 
                peripheryDeviceTypeInsideSlotDevice);
            var newAddressSpace = new AddressSpacePair(
                addressSpace.Input + addressSpaceFromPeripheral.Input,
                addressSpace.Output + addressSpaceFromPeripheral.Output);

            return MlfbHelper.FilterByAddressSpace(this.ServiceWrapper, mlfbs, deviceType, newAddressSpace);
        }

        private static IEnumerable<string> RemoveModules(
            IEnumerable<string> moduleMlfbs, 
            IEnumerable<string> mlfbsToRemove)
        {
            // Keeps the order of moduleMlfbs and drops every entry that also appears in
            // mlfbsToRemove.
            return moduleMlfbs.Where(mlfb => !mlfbsToRemove.Contains(mlfb));
        }

        private IEnumerable<string> FilterByCommunicationProcessorCount(IEnumerable<string> mlfbs, IGraph model)
        {
            var communicationRows = ModuleRowDataHelper.GetCentralModuleRowData(this.ServiceWrapper, model)
                .Where(row => row.IsCommunication)
                .Where(row => ServiceWrapper.IsCommunicationProcessor(row.Mlfb));

            // Total of communication processors plugged centrally, counted by each matching row's
            // ModuleCount.
            var count = communicationRows.Sum(row => row.ModuleCount);

            return mlfbs.Where(mlfb => SupportsEnoughCommunicationProcessors(mlfb, count));
        }

        private IEnumerable<string> FilterByIoModuleCount(IEnumerable<string> mlfbs, IGraph model)
        {
            var rowsPluggedLeft = ModuleRowDataHelper.GetCentralModuleRowData(this.ServiceWrapper, model)
                .ToList()
                .Where(PluggedRightOfCpu);
            // Sums ModuleCount over central rows that have any slot right of the CPU slot. A CPU
            // stays only if its MaxModuleCount is at least that sum, so 8 modules pass a limit of
            // 8 but not a limit of 7.
            var moduleCount = rowsPluggedLeft.Sum(row => row.ModuleCount);
            // As an iterator, this whole method, including the row query and property lookups,
            // runs only when the result is enumerated.
            foreach (var mlfb in mlfbs)
            {
                var maxModuleCount = ServiceWrapper.GetIntPropertyValue(mlfb, "MaxModuleCount");
                if (moduleCount <= maxModuleCount)
                {
                    yield return mlfb;
                }
            }
        }

        private IEnumerable<string> GetFilteredMlfbs(IGraph model, string deviceType)
        {
            var cpuAvailableMlfbs = this.ServiceWrapper.GetArticleGroupMembers(deviceType, "Cpu").ToList();
            var redundantMlfbs = this.ServiceWrapper.GetArticleGroupMembers(deviceType, "Redundant");
            var networkType = model.GetSelectedNetworkType();
            IEnumerable<string> networkFilteredMlfbs;

            // The S7-1200 is not filtered by network type. All CPUs available for the family are available for selection.
            if (deviceType != "S7_1200")
            {
                networkFilteredMlfbs = MlfbHelper.FilterByNetworkType(this.ServiceWrapper, cpuAvailableMlfbs, networkType);
            }
            else
            {
                networkFilteredMlfbs = cpuAvailableMlfbs;
            }

            var failsafeSelected = model.IsFailsafeSelected();
            var failsafeMlfbs = MlfbHelper.FilterByFailsafe(this.ServiceWrapper, networkFilteredMlfbs, failsafeSelected);
            var addressSpaceFiltered = this.FilterByAddressSpace(failsafeMlfbs, model, deviceType);

            // ToList makes the chain of filters run here once, before redundant CPUs are removed.
            var ioModuleFiltered = this.FilterByCommunicationProcessorCount(addressSpaceFiltered, model).ToList();

            var availableMlfbs = RemoveModules(ioModuleFiltered, redundantMlfbs);

            // For the S7-1200 the I/O module count filter runs on the list after redundant CPUs
            // are removed.
            return deviceType != "S7_1200"
                ? availableMlfbs
                : this.FilterByIoModuleCount(availableMlfbs, model);
        }

        /// <summary>
        /// True when any slot the module can occupy has a higher rack position than the S7-1200 CPU
        /// slot position.
        /// </summary>
        private bool PluggedRightOfCpu(ModuleRowData row)
        {
            var position = ServiceWrapper.S71200SlotPositionOfCpuSlot;
            return ServiceWrapper.ProductService.GetSlotAssignment(row.Mlfb).Any(slot => slot.SlotPositionInRack > position);
        }

        /// <summary>
        /// A CPU without a MaxCommunicationProcessorCount property has no limit. Otherwise the
        /// limit must be at least count, so a limit of 2 rejects 3 processors and accepts 2.
        /// </summary>
        private bool SupportsEnoughCommunicationProcessors(string mlfb, int count)
        {
            return !ServiceWrapper.HasProperty(mlfb, "MaxCommunicationProcessorCount")
                   || !(ServiceWrapper.GetIntPropertyValue(mlfb, "MaxCommunicationProcessorCount") < count);
        }
    }
}
