/*
 * Estimates failsafe timing for a device and a chosen CPU article number from its plugged and
 * networked I/O modules. TimingData splits modules into those in the device's own racks and those
 * in devices reached over Ethernet or Profibus. It keeps the failsafe input and output modules of
 * each and pairs them with the CPU's safety reaction entries from the product service. It then
 * hands these lists and the CPU base load to FailsafeDeviceTimingDataOld. Only connected modules
 * carry a bus time, which is derived from the total I/O module count.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Business.Calculation.Failsafe;
using Cyravex.Shared.Units;
using ArticleGroup = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Runtime.Failsafe.Feature
{
    internal class FailsafeDeviceAnalyzerOld : IFailsafeDeviceAnalyzer
    {
        private readonly ISolutionGraph _solutionGraph;
        private readonly IProductService _productService;

        public FailsafeDeviceAnalyzerOld(ISolutionGraph solutionGraph, IProductService productService)
        {
            _solutionGraph = solutionGraph;
            _productService = productService;
        }


        public IFailsafeDeviceTimingData TimingData(Device forDevice, string withCpuMlfb)
        {
            // A null or empty article number, or one without safety reaction entries, yields a
            // no-data result; a null number is passed on as an empty string.
            if (string.IsNullOrEmpty(withCpuMlfb) || !_productService.GetSafetyReactionItems(withCpuMlfb).Any())
            {
                return new NoDataAvailableFailsafeDeviceTimingData(forDevice,
                                                                   withCpuMlfb ?? string.Empty);
            }

            var deviceFailsafeDescription = GetFailsafeModules(forDevice.Yield());
            var connectedDevices = forDevice.GetConnectedDevices(new[] { "Ethernet", "Profibus" }, _solutionGraph);
            var connectionFailsafeDescription = GetFailsafeModules(connectedDevices);

            // Bus time counts every I/O module, failsafe or not, on the device and its
            // connections. It stays null when no connected device has failsafe modules.
            var busTime = GetBusTime(deviceFailsafeDescription.TotalIoCount + connectionFailsafeDescription.TotalIoCount, 
                                     !connectionFailsafeDescription.HasFailsafeModules);

            // Listed once because CreateFailsafeTimingItems searches this collection for each
            // module.
            var timingDataItems = _productService.GetSafetyReactionItems(withCpuMlfb).ToList();

            var failsafeInputTimes = 
                CreateFailsafeTimingItems(deviceFailsafeDescription.FailsafeInputModules, connectionFailsafeDescription.FailsafeInputModules, timingDataItems, busTime);

            var failsafeOutputTimes =
                CreateFailsafeTimingItems(deviceFailsafeDescription.FailsafeOutputModules, connectionFailsafeDescription.FailsafeOutputModules, timingDataItems, busTime);

            var rttCpuBaseLoad = _productService.GetArticlePropertyValue(withCpuMlfb, "RttCpuBaseLoad");

            return new FailsafeDeviceTimingDataOld(forDevice,
                                                   withCpuMlfb, 
                                                   rttCpuBaseLoad,
                                                   failsafeInputTimes.ToList(),
                                                   failsafeOutputTimes.ToList());
        }

        /// <summary>
        /// This analyzer reports no safe kinematics capability and no enabled safe kinematics. It
        /// gives a null extra runtime in milliseconds and never flags multi-carrier or SuperTrak
        /// limits.
        /// </summary>
        public bool IsSafeKinematicsCapable(string cpuMlfb)
        {
            return false;
        }

        public bool IsSafeKinematicsEnabled(Device device)
        {
            return false;
        }

        public ValueWithUnit SafeKinematicsDefaultAdditionalRuntime(Device device)
        {
            return ValueWithUnit.CreateNull(Unit.MilliSecond);
        }

        public bool MultiCarrierSystemsUnsupportedOrExceeded(string cpuMlfb, Device device)
        {
            return false;
        }

        public bool SuperTrakUnsupportedOrExceeded(string cpuMlfb, Device device)
        {
            return false;
        }

        /// <summary>
        /// Modules plugged in the device's own racks get a null bus time in seconds, while modules
        /// on connected devices get the computed bus time. The two lists are concatenated with
        /// plugged items first.
        /// </summary>
        private IEnumerable<FailsafeTimingItem> CreateFailsafeTimingItems(IEnumerable<Module> pluggedModules,
                                                                          IEnumerable<Module> connectedModules,
                                                                          ICollection<FailsafeTimingItem> timeData,
                                                                          ValueWithUnit busRunningTime)
        {
            var pluggedItems = CreateFailsafeTimingItems(pluggedModules, timeData, ValueWithUnit.CreateNull(Unit.Second));

            var connectedItems = CreateFailsafeTimingItems(connectedModules, timeData, busRunningTime);

            return pluggedItems.Concat(connectedItems);
        }

        /// <summary>
        /// TotalIoCount is counted eagerly, but the input and output sequences are deferred Where
        /// queries. Each enumeration of them, including every read of HasFailsafeModules, asks the
        /// product service again for each module.
        /// </summary>
        private FailsafeDescription GetFailsafeModules(IEnumerable<Device> ofDevices)
        {
            var allModules = GetIoModules(ofDevices).ToList();
            var failsafeModules = allModules.Where(IsFailsafeModule).ToList();

            return new FailsafeDescription
            {
                TotalIoCount = allModules.Count,
                FailsafeInputModules = failsafeModules.Where(IsInputModule),
                FailsafeOutputModules = failsafeModules.Where(IsOutputModule)
            };
        }

        /// <summary>
        /// Looks up each module's timing by exact article number and takes the first match. A
        /// module with no entry produces no item, and a module listed twice yields two items.
        /// </summary>
        private static IEnumerable<FailsafeTimingItem> CreateFailsafeTimingItems(IEnumerable<Module> modules,
                                                                                 ICollection<FailsafeTimingItem> timeData,
                                                                                 ValueWithUnit busTime)
        {
            foreach (var module in modules)
            {
                var timing = timeData.FirstOrDefault(td => td.Mlfb == module.Mlfb);
                if (timing != null)
                {
                    yield return new FailsafeTimingItem(timing.Mlfb,
                                                        timing.ReactionTimeInput,
                                                        timing.ReactionTimeOutput,
                                                        timing.RuntimeInput,
                                                        timing.RuntimeOutput,
                                                        busTime);
                }
            }
        }

        /// <summary>
        /// A module counts as output when any of its groups is an output group, unless it is also
        /// in the Cpu group. A module in both input and output groups appears in both lists.
        /// </summary>
        private bool IsOutputModule(Module module)
        {
            var groupNames = _productService.GetArticleGroupNames(module.Mlfb).ToList();
            return groupNames.Intersect(ArticleGroup.OutputModules).Any() && !groupNames.Contains("Cpu");
        }

        private bool IsInputModule(Module module)
        {
            var groupNames = _productService.GetArticleGroupNames(module.Mlfb).ToList();
            return groupNames.Intersect(ArticleGroup.InputModules).Any() && !groupNames.Contains("Cpu");
        }

        /// <summary>
        /// Flattens the rack modules of every given device into one sequence, keeping those whose
        /// groups intersect the input/output groups.
        /// </summary>
        private IEnumerable<Module> GetIoModules(IEnumerable<Device> fromDevices)
        {
            return fromDevices.Select(device => device.GetArticlesPluggedInRacks<Module>(_solutionGraph))
                .SelectMany(GetIoModules);
        }
        
        private IEnumerable<Module> GetIoModules(IEnumerable<Module> allDeviceModules)
        {
            return allDeviceModules.Where(IsIoModule);
        }
        
        private bool IsFailsafeModule(Module module)
        {
            return _productService.GetArticlePropertyValue(module.Mlfb, "IsFailsafe").AsBool();
        }

        private bool IsIoModule(Module module)
        {
            return _productService.GetArticleGroupNames(module.Mlfb).ToList().Intersect(ArticleGroup.InputOutputModules).Any();
        }

        /// <summary>
        /// When onlyInCentral is true the result is a null value in milliseconds. Otherwise it is 2
        /// ms up to 300 modules and 4 ms above, so 300 modules give 2 ms and 301 give 4 ms.
        /// </summary>
        private static ValueWithUnit GetBusTime(int totalModuleCount, bool onlyInCentral)
        {
            var busTime = ValueWithUnit.CreateNull(Unit.MilliSecond);

            if (!onlyInCentral)
            {
                busTime = ValueWithUnit.Create((totalModuleCount) <= 300 ? 2 : 4, Unit.MilliSecond);
            }
            return busTime;
        }

        private struct FailsafeDescription
        {
            public int TotalIoCount { get; set; }
            public bool HasFailsafeModules => FailsafeInputModules.Any() || FailsafeOutputModules.Any();
            public IEnumerable<Module> FailsafeInputModules { get; set; }
            public IEnumerable<Module> FailsafeOutputModules { get; set; }
        }
    }
}
