/*
 * Builds the signal and device overview for the plant configurator. Central and per-unit module
 * row data become overview rows: combined input/output types are split into separate input and
 * output rows, and each data item also gets one mixed row. One device count row is added.
 * AccumulateData then sums the rows by name and yields exactly one row per entry of
 * OverviewRowNames, in that order. For the plain and failsafe digital/analog rows, it replaces the
 * actual count with signal counts read from the product properties of the modules plugged into the
 * devices' racks.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Graph;
using Device = Cyravex.Business.SelectionTool.Model.Device;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Helper
{
    internal static class OverviewRowHelper
    {
        /// <summary>
        /// Fixes both which rows the result contains and their order. Rows built under any other
        /// name, such as the AnalogInputOutput mixed rows or default-case rows, are grouped but
        /// never emitted.
        /// </summary>
        private static readonly IEnumerable<string> OverviewRowNames = new[]
        {
            Constants.ModuleRow.DigitalInput,
            Constants.ModuleRow.DigitalOutput,
            Constants.ModuleRow.DigitalInputOutput,
            Constants.ModuleRow.AnalogInput,
            Constants.ModuleRow.AnalogOutput,
            Constants.ModuleRow.FailsafeDigitalInput,
            Constants.ModuleRow.FailsafeDigitalOutput,
            Constants.ModuleRow.FailsafeDigitalInputOutput,
            Constants.ModuleRow.FailsafeAnalogInput,
            Constants.Result.DeviceCount
        };

        /// <summary>
        /// Rows named here are emitted with showTarget false; the device count row is built with
        /// target 0.
        /// </summary>
        private static readonly IEnumerable<string> OverviewRowsWithoutTarget = new List<string>
        {
            Constants.Result.DeviceCount
        };

        private static IEnumerable<OverviewRow> AccumulateData(ServiceWrapper service,
            IEnumerable<OverviewRow> allModuleData,
            IEnumerable<Module> allModules)
        {
            // Materialized once because the modules come from a SelectMany over the devices' racks
            // and are summed again for each of the six rows that read signal counts.
            var modules = allModules.ToList();
            var groupedByName = allModuleData.GroupBy(data => data.Name).ToList();

            foreach (var rowName in OverviewRowNames)
            {
                // A name with no built rows gives a null grouping, so target and actual fall back
                // to 0.
                var groupedSignalData = groupedByName.FirstOrDefault(grouping => grouping.Key == rowName);
                var target = groupedSignalData?.Sum(row => row.Target) ?? 0;
                var actual = groupedSignalData?.Sum(row => row.Actual) ?? 0;
                // For DI, DO, AI and AO, the summed actual is discarded and recomputed from
                // non-failsafe modules. The failsafe digital rows read the same
                // DigitalInput/DigitalOutput properties, but only from failsafe modules. All other
                // rows keep the summed actual.
                switch (rowName)
                {
                    case Constants.ModuleRow.DigitalInput:
                    case Constants.ModuleRow.DigitalOutput:
                    case Constants.ModuleRow.AnalogInput:
                    case Constants.ModuleRow.AnalogOutput:
                        actual = modules.Sum(module => GetSignalCount(service, module, rowName, false));
                        break;
                    case Constants.ModuleRow.FailsafeDigitalInput:
                        actual = modules.Sum(module => GetSignalCount(service, module,
                            Constants.ModuleRow.DigitalInput, true));
                        break;
                    case Constants.ModuleRow.FailsafeDigitalOutput:
                        actual = modules.Sum(module => GetSignalCount(service, module,
                            Constants.ModuleRow.DigitalOutput, true));
                        break;
                }

                // Negative when modules provide fewer signals than targeted; e.g. target 24 and
                // actual 16 give -8. For the device count row, target is 0, so unused equals the
                // device count.
                var unused = actual - target;
                var showTarget = !OverviewRowsWithoutTarget.Contains(rowName);

                yield return new OverviewRow(rowName, target, actual, unused, showTarget);
            }
        }

        /// <summary>
        /// Analog types report ActualMixedSignalCount under AnalogInputOutput, and the digital
        /// types listed report it under DigitalInputOutput, with target and unused 0.
        /// FailsafeAnalogInput, FailsafeDigitalInputOutput and unknown types add no row.
        /// </summary>
        private static IEnumerable<OverviewRow> CreateMixedOverviewRows(ModuleRowData data)
        {
            switch (data.ModuleType)
            {
                case Constants.ModuleRow.AnalogInputOutput:
                case Constants.ModuleRow.AnalogInput:
                case Constants.ModuleRow.AnalogOutput:
                    yield return new OverviewRow(Constants.ModuleRow.AnalogInputOutput,
                        0,
                        data.ActualMixedSignalCount,
                        0);
                    yield break;
                case Constants.ModuleRow.DigitalInput:
                case Constants.ModuleRow.DigitalInputOutput:
                case Constants.ModuleRow.DigitalOutput:
                case Constants.ModuleRow.FailsafeDigitalInput:
                case Constants.ModuleRow.FailsafeDigitalOutput:
                    yield return new OverviewRow(Constants.ModuleRow.DigitalInputOutput,
                        0,
                        data.ActualMixedSignalCount,
                        0);
                    break;
            }
        }

        /// <summary>
        /// Combined types become an input row and an output row under the single-direction names.
        /// Single-direction types keep their own name with only input or only output counts. Any
        /// other type reports ModuleCount as both target and actual.
        /// </summary>
        private static IEnumerable<OverviewRow> CreateNormalOverviewRows(ModuleRowData data)
        {
            // Unused per direction is actual minus target; e.g. 32 actual and 20 target inputs
            // give 12.
            var unusedSignalCountInput = data.ActualSignalCountInput - data.TargetSignalCountInput;
            var unusedSignalCountOutput = data.ActualSignalCountOutput - data.TargetSignalCountOutput;
            switch (data.ModuleType)
            {
                case Constants.ModuleRow.AnalogInputOutput:
                    yield return new OverviewRow(Constants.ModuleRow.AnalogInput,
                        data.TargetSignalCountInput, data.ActualSignalCountInput,
                        unusedSignalCountInput);

                    yield return new OverviewRow(Constants.ModuleRow.AnalogOutput,
                        data.TargetSignalCountOutput,
                        data.ActualSignalCountOutput,
                        unusedSignalCountOutput);
                    break;
                case Constants.ModuleRow.FailsafeDigitalInputOutput:
                    yield return new OverviewRow(
                        Constants.ModuleRow.FailsafeDigitalInput,
                        data.TargetSignalCountInput, data.ActualSignalCountInput, unusedSignalCountInput);

                    yield return new OverviewRow(
                        Constants.ModuleRow.FailsafeDigitalOutput,
                        data.TargetSignalCountOutput,
                        data.ActualSignalCountOutput, unusedSignalCountOutput);
                    break;
                case Constants.ModuleRow.DigitalInputOutput:
                    yield return new OverviewRow(
                        Constants.ModuleRow.DigitalInput,
                        data.TargetSignalCountInput, data.ActualSignalCountInput, unusedSignalCountInput);

                    yield return new OverviewRow(
                        Constants.ModuleRow.DigitalOutput,
                        data.TargetSignalCountOutput,
                        data.ActualSignalCountOutput, unusedSignalCountOutput);
                    break;
                case Constants.ModuleRow.AnalogInput:
                case Constants.ModuleRow.DigitalInput:
                case Constants.ModuleRow.FailsafeDigitalInput:
                case Constants.ModuleRow.FailsafeAnalogInput:
                    yield return new OverviewRow(data.ModuleType,
                        data.TargetSignalCountInput,
                        data.ActualSignalCountInput,
                        unusedSignalCountInput);
                    break;
                case Constants.ModuleRow.AnalogOutput:
                case Constants.ModuleRow.DigitalOutput:
                case Constants.ModuleRow.FailsafeDigitalOutput:
                    yield return new OverviewRow(data.ModuleType,
                        data.TargetSignalCountOutput,
                        data.ActualSignalCountOutput,
                        unusedSignalCountOutput);
                    break;
                default:
                    yield return new OverviewRow(data.ModuleType,
                        data.ModuleCount,
                        data.ModuleCount,
                        0);
                    break;
            }
        }

        private static IEnumerable<OverviewRow> CreateOverviewRows(ModuleRowData data)
        {
            return CreateNormalOverviewRows(data).Concat(CreateMixedOverviewRows(data));
        }

        private static IEnumerable<OverviewRow> GetDeviceCountOverviewRows(IEnumerable<Device> allDevices)
        {
            yield return new OverviewRow(Constants.Result.DeviceCount, 0, allDevices.Count(), 0);
        }

        /// <summary>
        /// The module row data and the device count row are collected eagerly; only the final
        /// aggregation in AccumulateData is deferred, so its service queries rerun on each
        /// enumeration of the result.
        /// </summary>
        public static IEnumerable<OverviewRow> GetOverviewData(ServiceWrapper service, ISolutionGraph solutionGraph, IGraph model, IEnumerable<Device> allDevices)
        {
            var result = new List<OverviewRow>();
            var centralModuleRowData = ModuleRowDataHelper.GetCentralModuleRowData(service, model);
            var decentralModuleRowData = ModuleRowDataHelper.GetModuleRowDataForAllUnits(service, model);

            result.AddRange(centralModuleRowData.SelectMany(CreateOverviewRows));
            result.AddRange(decentralModuleRowData.SelectMany(CreateOverviewRows));

            // Reuses a list passed by the caller, so the sequence is not enumerated twice for the
            // count and the plugged modules.
            var devices = allDevices as IList<Device> ?? allDevices.ToList();
            result.AddRange(GetDeviceCountOverviewRows(devices));

            var modulesInAllDevices = devices.SelectMany(device => device.GetArticlesPluggedInRacks<Module>(solutionGraph));

            return AccumulateData(service, result, modulesInAllDevices);
        }

        /// <summary>
        /// A non-failsafe request counts only non-failsafe modules, and a failsafe request only
        /// failsafe ones. A module that IsFailsafe1200Cpu reports as true is counted only for
        /// non-failsafe requests, whatever IsFailsafe says.
        /// </summary>
        private static int GetSignalCount(ServiceWrapper service, Module module, string signalType, bool failsafe)
        {
            if (failsafe != service.IsFailsafe(module.Mlfb) && !service.IsFailsafe1200Cpu(module.Mlfb))
            {
                return 0;
            }
            if (service.IsFailsafe1200Cpu(module.Mlfb) && failsafe)
            {
                return 0;
            }
            // The signal type selects the property name; a module without that property
            // contributes 0.
            var propertyName = DatabaseMappings.ModuleTypeSignalCountPropertyMapping[signalType];
            return service.HasProperty(module.Mlfb, propertyName) ? service.GetIntPropertyValue(
                module.Mlfb,
                propertyName) : 0;
        }
    }
}
