/*
 * Derives failsafe timing figures for a device and a chosen CPU article number, and answers CPU
 * capability checks for safe kinematics and multi-carrier or shuttle systems. TimingData collects
 * IO modules from the device's own racks and from devices reached over Profinet or Profibus. It
 * keeps the failsafe ones, splits them into input and output modules, and pairs each with the
 * CPU's safety reaction entry of the same article number. Local modules get a null bus time and
 * bus modules share one bus time. The two lists, the CPU base load and the failsafe cycle time
 * from a load calculator are handed to FailsafeDeviceTimingData.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.SelectionTool.Business.Calculation.Failsafe;
using Cyravex.Collections;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.PropertyGrid;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.Shared.Units;

using Module = Cyravex.Business.SelectionTool.Model.Module;
using ArticleGroup = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Runtime.Failsafe;

internal class FailsafeDeviceAnalyzer : IFailsafeDeviceAnalyzer
{
    private readonly ISolutionGraph _solutionGraph;
    private readonly IProductService _productService;
    private readonly ICpuLoadCalculatorFactory _calculatorFactory;

    public FailsafeDeviceAnalyzer(ISolutionGraph solutionGraph, IProductService productService,
        ICpuLoadCalculatorFactory calculatorFactory)
    {
        _solutionGraph = solutionGraph;
        _productService = productService;
        _calculatorFactory = calculatorFactory;
    }



    /// <summary>
    /// Returns the no-data variant when the CPU article number is null or empty, or when the
    /// product service lists no safety reaction items for it. Otherwise those items become the
    /// lookup table for every module found.
    /// </summary>
    public IFailsafeDeviceTimingData TimingData(Device forDevice, string withCpuMlfb)
    {
        if (string.IsNullOrEmpty(withCpuMlfb) || !_productService.GetSafetyReactionItems(withCpuMlfb).Any())
        {
            return new NoDataAvailableFailsafeDeviceTimingData(forDevice, withCpuMlfb ?? string.Empty);
        }

        // lokale und verbunde Failsafe-Module
        var ownFailsafeModules = GetFailsafeModules(forDevice.Yield());
        // Modules of devices reached over either bus type count as bus modules and get the bus
        // time computed below.
        var connectedDevices = forDevice.GetConnectedDevices(new[] { "Profinet", "Profibus" }, _solutionGraph);
        var busFailsafeModules = GetFailsafeModules(connectedDevices);

        // The bus time uses the IO count of both sets together, non-failsafe IO modules included.
        // It is null when the connected devices hold no failsafe module.
        var busRunningTime = GetBusTime(ownFailsafeModules.TotalIoCount + busFailsafeModules.TotalIoCount,
            !busFailsafeModules.HasFailsafeModules);

        var itemList = _productService.GetSafetyReactionItems(withCpuMlfb).ToList();

        // The first list holds local and bus input modules and the second holds local and bus
        // output modules, in the order FailsafeDeviceTimingData takes them as inputModules and
        // outputModules.
        var busFailsafeTimingItems = CreateFailsafeTimingItems(ownFailsafeModules.FailsafeInputModules,
            busFailsafeModules.FailsafeInputModules, itemList, busRunningTime);

        var localFailsafeTimingItems = CreateFailsafeTimingItems(ownFailsafeModules.FailsafeOutputModules,
            busFailsafeModules.FailsafeOutputModules, itemList, busRunningTime);

        // The base load is added to the doubled module runtimes inside FailsafeDeviceTimingData.
        var baseLoad = _productService.GetArticlePropertyValue(withCpuMlfb, "RttCpuBaseLoad");
            
        var calculator = _calculatorFactory.CreateLoadCalculator(withCpuMlfb, forDevice, _solutionGraph);

        var failsafeCycleTime = calculator.FailsafeCycleTime();


        return new FailsafeDeviceTimingData(forDevice, withCpuMlfb, baseLoad, failsafeCycleTime,
            busFailsafeTimingItems.ToList(), localFailsafeTimingItems.ToList());
    }

    /// <summary>
    /// Returns false for a missing article number, otherwise the truthiness of the CPU's safe
    /// kinematics property.
    /// </summary>
    public bool IsSafeKinematicsCapable(string cpuMlfb)
    {
        if (string.IsNullOrEmpty(cpuMlfb))
        {
            return false;
        }

        var capability = _productService.GetArticlePropertyValue(cpuMlfb, "MotionControlSimaticSafeKinematics");
        var capable = capability.IsTruthy();
        return capable;
    }

    public bool IsSafeKinematicsEnabled(Device device)
    {
        var safeKinematics = device.GetKeyValueAsBool("SimaticSafeKinematics");
        return safeKinematics;
    }

    /// <summary>
    /// Reads the default of the AdditionalRuntimeSafeKinematics setting from the device family's
    /// Safety properties. A missing setting or an unparsable default yields 0 ms; a default of
    /// "1.5" gives 1.5 ms.
    /// </summary>
    public ValueWithUnit SafeKinematicsDefaultAdditionalRuntime(Device device)
    {

        // The device's "Safety" property set, as 031 DevicePropertiesHelper reads a context's set.
        var deviceFamily = _productService.GetDeviceFamily(device.DeviceTypeId);
        var deviceProperties =
            _productService.GetXmlProperties(deviceFamily, new DeviceType(device.DeviceTypeId, deviceFamily), "Safety");
        var prop = deviceProperties.FirstOrDefault(p => p.SettingName.Equals("AdditionalRuntimeSafeKinematics"));
        var result = double.TryParse(prop?.DefaultValue, out var r) ? r : 0;
        return result.As(Unit.MilliSecond);

    }

    /// <summary>
    /// Missing keys count as 0. Returns true when either count is strictly above the CPU limit,
    /// e.g. 12 carriers against a limit of 10, even if the segments are within range.
    /// </summary>
    public bool MultiCarrierSystemsUnsupportedOrExceeded(string cpuMlfb, Device device)
    {
        var carriers = device.GetKeyValueAsInt("MultiCarrierSystemCarriersNumber") ?? 0;
        var segments = device.GetKeyValueAsInt("MultiCarrierSystemSegmentsNumber") ?? 0;

        //Limited by THIS CPU
        var carriersLimit = _productService.GetArticlePropertyValue(cpuMlfb, "MotionControlFcsCarriersMax");
        var segmentsLimit = _productService.GetArticlePropertyValue(cpuMlfb, "MotionControlFcsSegmentsMax");

        return carriers > carriersLimit.AsInt() || segments > segmentsLimit.AsInt();
    }

    /// <summary>
    /// Same rule for shuttles: a missing key counts as 0, and only a count strictly above the CPU's
    /// shuttle limit returns true.
    /// </summary>
    public bool SuperTrakUnsupportedOrExceeded(string cpuMlfb, Device device)
    {
        var shuttles = device.GetKeyValueAsInt("SuperTrakShuttlesNumber") ?? 0;

        //Limited by THIS CPU
        var currentLimit = _productService.GetArticlePropertyValue(cpuMlfb, "MotionControlFcsShuttlesMax");
        return  shuttles > currentLimit.AsInt();
    }

    /// <summary>
    /// Local modules get a null bus time in seconds and connected ones get the given bus time;
    /// local items come first in the result.
    /// </summary>
    private IEnumerable<FailsafeTimingItem> CreateFailsafeTimingItems(IEnumerable<Module> pluggedModules,
        IEnumerable<Module> connectedModules, ICollection<FailsafeTimingItem> timeData, ValueWithUnit busRunningTime)
    {
        var localActualTimes = CreateFailsafeTimingItems(pluggedModules, timeData, ValueWithUnit.CreateNull(Unit.Second));
        var busActualTimes = CreateFailsafeTimingItems(connectedModules, timeData, busRunningTime);
        return localActualTimes.Concat(busActualTimes);
    }

    /// <summary>
    /// TotalIoCount counts every IO module, failsafe or not. The input and output sequences stay
    /// lazy, so each enumeration queries the product service again.
    /// </summary>
    private FailsafeDescription GetFailsafeModules(IEnumerable<Device> ofDevices)
    {
        var allDeviceModules = GetIoModules(ofDevices).ToList();
        var failsafeModules = allDeviceModules.Where(IsFailsafeModule).ToList();
        return new FailsafeDescription
        {
            TotalIoCount = allDeviceModules.Count,
            FailsafeInputModules = failsafeModules.Where(IsInputModule),
            FailsafeOutputModules = failsafeModules.Where(IsOutputModule)
        };
    }

    /// <summary>
    /// Each module takes the first reaction entry with the same article number. Modules without an
    /// entry are dropped, and a module type plugged twice yields two items.
    /// </summary>
    private static IEnumerable<FailsafeTimingItem> CreateFailsafeTimingItems(IEnumerable<Module> modules,
        ICollection<FailsafeTimingItem> timeData, ValueWithUnit busTime)
    {
        foreach (var module in modules)
        {
            var timeItem = timeData.FirstOrDefault(td => td.Mlfb == module.Mlfb);
            if (timeItem is not null)
            {
                yield return new FailsafeTimingItem(timeItem.Mlfb, timeItem.ReactionTimeInput,
                    timeItem.ReactionTimeOutput, timeItem.RuntimeInput, timeItem.RuntimeOutput, busTime);
            }
        }
    }

    /// <summary>
    /// Modules whose groups include Cpu are excluded even when they also belong to an output group.
    /// </summary>
    private bool IsOutputModule(Module module)
    {
        var articleGroupNames = _productService.GetArticleGroupNames(module.Mlfb).ToList();
        return articleGroupNames.Intersect(ArticleGroup.OutputModules).Any() &&
               !articleGroupNames.Contains("Cpu");
    }

    /// <summary>
    /// Same rule as IsOutputModule, applied to the input module groups.
    /// </summary>
    private bool IsInputModule(Module module)
    {
        var articleGroupNames = _productService.GetArticleGroupNames(module.Mlfb).ToList();
        return articleGroupNames.Intersect(ArticleGroup.InputModules).Any() &&
               !articleGroupNames.Contains("Cpu");
    }

    /// <summary>
    /// Flattens the modules plugged in each device's racks and keeps only those in an IO article
    /// group.
    /// </summary>
    private IEnumerable<Module> GetIoModules(IEnumerable<Device> fromDevices)
    {
        return fromDevices
            .Select(device =>
                device.GetArticlesPluggedInRacks<Module>(_solutionGraph))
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
        return _productService.GetArticleGroupNames(module.Mlfb).ToList().Intersect(ArticleGroup.InputOutputModules)
            .Any();
    }

    /// <summary>
    /// Null when the failsafe modules are only local. Otherwise 2 ms up to 300 IO modules and 4 ms
    /// above, so 300 modules give 2 ms and 301 give 4 ms.
    /// </summary>
    private static ValueWithUnit GetBusTime(int totalModuleCount, bool onlyInCentral)
    {
        var result = ValueWithUnit.CreateNull(Unit.MilliSecond);
        if (!onlyInCentral) result = ValueWithUnit.Create(totalModuleCount <= 300 ? 2 : 4, Unit.MilliSecond);
        return result;
    }

    /// <summary>
    /// HasFailsafeModules enumerates the lazy module sequences again each time it is read.
    /// </summary>
    private struct FailsafeDescription
    {
        public int TotalIoCount { get; set; }
        public bool HasFailsafeModules => FailsafeInputModules.Any() || FailsafeOutputModules.Any();
        public IEnumerable<Module> FailsafeInputModules { get; set; }
        public IEnumerable<Module> FailsafeOutputModules { get; set; }
    }
}
