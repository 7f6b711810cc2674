/*
 * Computes the limit values (module count, dimensions, address space, rack counts, power loss, bus
 * current and current consumption) for a device whose racks and modules are held in the solution
 * graph, reading article properties through ProductService. CalculateAsResult maps a value name to
 * one CalculationResult and CalculateDetails maps a value name to a DataTable breakdown; many
 * branches pass straight to shared CalculationHelper or CalculationHelperDc24V routines. Maximums
 * that depend on the CPU use the first module found in the "Cpu" article group. A missing CPU
 * gives a null value with default status, while a CPU lacking the needed property gives
 * Incomplete.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Shared.Units;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Calculation.Controller
{
  internal partial class CalculationServiceS7300 : CalculationServiceBase
  {
    /// <summary>
    /// Article group names that keep a module out of the current module count; a module is skipped
    /// when any one of its group names matches any entry here.
    /// </summary>
    private static readonly IEnumerable<string> NotPeripheryModules = new List<string>{"Cpu", "PowerSupply", "ActivationModule"};

    #region Constructor

    /// <summary>
    /// The injected product service is handed to the base class and reached through ProductService
    /// by every non-static calculation below.
    /// </summary>
    public CalculationServiceS7300(IProductService productService) : base(productService)
    {
    }

    #endregion Constructor

    #region Calculate

    /// <summary>
    /// Height is taken from the helper variant that leaves accessories out.
    /// </summary>
    public override ValueWithUnit CalculateModulesHeight(Rack rack, ISolutionGraph solutionGraph)
    {
      return CalculationHelper.CalculateModulesHeightWithoutAccessories(rack, solutionGraph, ProductService);
    }

    public override ValueWithUnit CalculateModulesWidth(Rack rack, ISolutionGraph solutionGraph)
    {
      return CalculationHelper.CalculateModulesWidth(rack, solutionGraph, ProductService);
    }

    /// <summary>
    /// Address space for a module's analog inputs, in whole bytes. When the module has no
    /// AnalogInputCount property, a null value in bits is returned. Without a known resolution each
    /// channel counts as 10 bits, so 2 channels give 20 bits, which is 2.5 bytes and rounds up to
    /// 3.
    /// </summary>
    private ValueWithUnit CalculateAddressSpaceAnalogInput(Module countModule)
    {
      var analogInputCount = ProductService.GetArticlePropertyValue(countModule.Mlfb, "AnalogInputCount");

      if (analogInputCount.IsNull)
      {
        return ValueWithUnit.CreateNull(Unit.Bit);
      }

      var bitWidthPerChannel = CalculationHelper.GetAnalogInputResolution(countModule.Mlfb, ProductService).DefaultIfNull(10.As(Unit.Bit));
      var addressSpaceInput = bitWidthPerChannel * analogInputCount;
      return addressSpaceInput.AsUnit(Unit.Byte).Ceiling();
    }

    /// <summary>
    /// Same scheme as the analog inputs, but with no default: whatever resolution the helper
    /// returns is multiplied by AnalogOutputCount as is.
    /// </summary>
    private ValueWithUnit CalculateAddressSpaceAnalogOutput(Module countModule)
    {
      var analogOutputCount = ProductService.GetArticlePropertyValue(countModule.Mlfb, "AnalogOutputCount");

      if (analogOutputCount.IsNull)
      {
        return ValueWithUnit.CreateNull(Unit.Bit);
      }

      var bitWidthPerChannel = CalculationHelper.GetAnalogOutputResolution(countModule.Mlfb, ProductService);
      var addressSpaceOutput = bitWidthPerChannel * analogOutputCount;
      return addressSpaceOutput.AsUnit(Unit.Byte).Ceiling();
    }

    /// <summary>
    /// Multiplies the module's DigitalInputCount by the bit-width value created below, then
    /// converts to bytes and rounds up; a missing count returns before that.
    /// </summary>
    private ValueWithUnit CalculateAddressSpaceDigitalInput(Module countModule)
    {
      var digitalInputCount = ProductService.GetArticlePropertyValue(countModule.Mlfb, "DigitalInputCount");

      if (digitalInputCount.IsNull)
      {
        return digitalInputCount * ValueWithUnit.CreateNull(Unit.Bit);
      }
      var bitWidthPerChannel = ValueWithUnit.CreateNull(Unit.Bit);
      var addressSpaceInput = digitalInputCount * bitWidthPerChannel;
      var ceilNumber = addressSpaceInput.AsUnit(Unit.Byte).Ceiling();
      return ceilNumber;
    }
    
    /// <summary>
    /// Digital outputs take one bit per channel, so 12 outputs give 12 bits, which is 1.5 bytes and
    /// rounds up to 2.
    /// </summary>
    private ValueWithUnit CalculateAddressSpaceDigitalOutput(Module countModule)
    {
      var digitalOutputCount = ProductService.GetArticlePropertyValue(countModule.Mlfb, "DigitalOutputCount");

      if (digitalOutputCount.IsNull)
      {
        return digitalOutputCount * ValueWithUnit.CreateNull(Unit.Bit);
      }
      var bitWidthPerChannel = ValueWithUnit.Create("1", Unit.Bit);
      var addressSpaceOutput = digitalOutputCount * bitWidthPerChannel;
      var ceilNumber = addressSpaceOutput.AsUnit(Unit.Byte).Ceiling();
      return ceilNumber;
    }
    

    #endregion Calculate
    
    #region CalculateAsResult

    private CalculationResult CalculateBackplaneBusCurrent(Device device, ISolutionGraph solutionGraph)
    {
      return CalculationHelper.CalculateBackplaneBusCurrentForS7300OrS7MEc(device, solutionGraph, ProductService);
    }

    private CalculationResult CalculateDeviceDimensionDepth(Device device, ISolutionGraph solutionGraph)
    {
      return CalculationHelper.CalculateDeviceDimensionDepth(device, solutionGraph, ProductService);
    }

    /// <summary>
    /// Device height is the summed rack heights plus one gap between each pair of neighbouring
    /// racks; the tallest plugged module wins if it is higher. Example: two 125 mm racks with a 60
    /// mm distance give 250 + 1 × 60 = 310 mm, but a 350 mm module makes the result 350 mm.
    /// </summary>
    private CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph)
    {
      // Racks zusammenrechnen
      var plugInRacks = currentDevice.GetArticlesUnplugged<Rack>(solutionGraph).ToList();
      var dimensionHeight = plugInRacks.Select(rack => 
        ProductService.GetArticlePropertyValue(rack.Mlfb, "Height")).DefaultIfEmpty(
        ValueWithUnit.CreateNull(Unit.Meter)).Sum();
      // The rack distance is read from the device's own settings as a string and read as
      // millimetres.
      var rackDistance = currentDevice["DistanceBetweenRacks.Value"];
      // Without a distance the summed rack heights are returned as Incomplete, and the module
      // comparison is not reached.
      if (ObjectHelper.IsStringAndNullOrEmpty(rackDistance))
      {
        return new CalculationResult(dimensionHeight, CalculationStatus.Incomplete);
      }

      var isolatedRackDistance = ValueWithUnit.Create(rackDistance as string, Unit.MilliMeter);
      dimensionHeight += ValueWithUnit.Create(plugInRacks.Count - 1, Unit.Number) * isolatedRackDistance;

      // Module schauen welches höher ist
      var dimensionHeightModules = currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph)
        .Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Height"))
        .DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Meter)).Max();
      if (dimensionHeightModules > dimensionHeight)
      {
        return new CalculationResult(dimensionHeightModules);
      }

      return new CalculationResult(dimensionHeight);
    }

    private CalculationResult CalculateDeviceDimensionModulesWidth(Device currentDevice, ISolutionGraph solutionGraph)
    {
      return CalculationHelper.CalculateDimensionModulesWidth(currentDevice, solutionGraph, ProductService);
    }
    
    private CalculationResult CalculateDeviceDimensionWidth(Device currentDevice, ISolutionGraph solutionGraph)
    {
      return CalculationHelper.CalculateDeviceDimensionWidth(currentDevice, solutionGraph, ProductService);
    }

    /// <summary>
    /// Static because the current rack count comes from the solution graph alone and needs no
    /// product data.
    /// </summary>
    private static CalculationResult CalculateLimitsExtensionRackCountCurrent(Device device, ISolutionGraph solutionGraph)
    {
      return new CalculationResult(CalculationHelper.CalculateLimitsExtensionRackCountCurrent(device, solutionGraph));
    }

    /// <summary>
    /// The maximum number of extension racks is the CPU's MaxRackCount minus one, so a MaxRackCount
    /// of 4 gives 3. A missing CPU or a MaxRackCount of zero gives a null value with default
    /// status.
    /// </summary>
    private CalculationResult CalculateLimitsExtensionRackCountMax(Device device, ISolutionGraph solutionGraph)
    {
      var cpu = device.GetPluggedModulesInRacksByArticleGroup("Cpu", solutionGraph, ProductService).FirstOrDefault();
      if (null == cpu)
      {
        return new CalculationResult(ValueWithUnit.CreateNull(Unit.Number));
      }

      var extensionRackCountDefine = ProductService.GetArticlePropertyValue(cpu.Mlfb, "MaxRackCount");
      // Only a null reference counts as missing here; the result is then marked Incomplete.
      if (null == extensionRackCountDefine)
      {
        return new CalculationResult(ValueWithUnit.CreateNull(Unit.Number), CalculationStatus.Incomplete);
      }
      if (extensionRackCountDefine.AsInt() == 0)
      {
        return new CalculationResult(ValueWithUnit.CreateNull(Unit.Number));
      }
      return new CalculationResult(extensionRackCountDefine - ValueWithUnit.Create(1, Unit.Number));
    }

    /// <summary>
    /// The maximum input address space is the CPU's value as is; the property key string must match
    /// the catalog spelling exactly as written.
    /// </summary>
    private CalculationResult CalculateMaxAddressSpaceInput(Device currentDevice, ISolutionGraph solutionGraph)
    {
      var cpuModule = GetCpuModule(currentDevice, solutionGraph);
      if (cpuModule == null)
      {
        return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
      }
      var addressSpaceInputCpu = ProductService.GetArticlePropertyValue(cpuModule.Mlfb, "AdressSpaceInput");
      // A CPU without the property gives its null value flagged Incomplete rather than a plain
      // null result.
      return addressSpaceInputCpu.IsNull 
        ? new CalculationResult(addressSpaceInputCpu, CalculationStatus.Incomplete) 
        : new CalculationResult(addressSpaceInputCpu);
    }

    private CalculationResult CalculateMaxAddressSpaceOutput(Device currentDevice, ISolutionGraph solutionGraph)
    {
      var cpuModule = GetCpuModule(currentDevice, solutionGraph);
      if (cpuModule == null)
      {
        return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
      }
      var addressSpaceOutputCpu = ProductService.GetArticlePropertyValue(cpuModule.Mlfb, "AdressSpaceOutput");
      return addressSpaceOutputCpu.IsNull 
        ? new CalculationResult(addressSpaceOutputCpu, CalculationStatus.Incomplete) 
        : new CalculationResult(addressSpaceOutputCpu);
    }

    /// <summary>
    /// Maximum module count is modules per rack times rack count, both read from the CPU, e.g. 8
    /// per rack × 4 racks = 32.
    /// </summary>
    private CalculationResult CalculateMaxModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
    {
      var cpuModule = GetCpuModule(currentDevice, solutionGraph);
      if (null == cpuModule)
      {
        return new CalculationResult(ValueWithUnit.CreateNull(Unit.Number));
      }

      var moduleCountPerRack = ProductService.GetArticlePropertyValue(cpuModule.Mlfb, "MaxModuleCountPerRack");
      var maxRackCount = ProductService.GetArticlePropertyValue(cpuModule.Mlfb, "MaxRackCount");

      // The per-rack value is checked first, so when both properties are missing the returned null
      // is the per-rack one.
      if (moduleCountPerRack.IsNull)
      {
        return new CalculationResult(moduleCountPerRack, CalculationStatus.Incomplete);
      }
      if (maxRackCount.IsNull)
      {
        return new CalculationResult(maxRackCount, CalculationStatus.Incomplete);
      }
      return new CalculationResult(moduleCountPerRack*maxRackCount);
    }

    /// <summary>
    /// Counts only peripheral modules plugged in the device's racks, leaving out every module that
    /// belongs to a NotPeripheryModules group.
    /// </summary>
    private CalculationResult CalculateModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
    {
      // wir zählen die Module bei S7300 und PC ohne Netzteil, Cpu und Batterie
      var plugges = currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph)
        .Where(module => ! ProductService.GetArticleGroupNames(module.Mlfb).Intersect( NotPeripheryModules).Any()).Count();
      return new CalculationResult(ValueWithUnit.Create(plugges, Unit.Number));
    }

    private CalculationResult CalculatePowerLoss(Device currentDevice, ISolutionGraph solutionGraph)
    {
      return CalculationHelper.CalculatePowerLoss(currentDevice, solutionGraph, ProductService);
    }

    /// <summary>
    /// Returns the first module found in the "Cpu" group, or null when none is plugged or the
    /// lookup yields no sequence.
    /// </summary>
    private Article GetCpuModule(Device currentDevice, ISolutionGraph solutionGraph)
    {
      var modules = currentDevice.GetPluggedModulesInRacksByArticleGroups(new List<string> { "Cpu" }, solutionGraph, ProductService);
      return modules == null ? null : modules.FirstOrDefault();
    }

    /// <summary>
    /// Detail keys are the parent names without ".Current", ".Max" or dimension suffixes; an
    /// unknown key gives an empty table instead of an exception.
    /// </summary>
    public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
    {
      switch (valueName)
      {
        case "Limits.ModuleCount":
          return device.CalculateDetailedModuleCount(solutionGraph, ProductService);
        case "Limits.DeviceDimension":
          return device.CalculateDetailedModuleDimensions(solutionGraph, ProductService);
        case "Limits.InputOutputSignals":
          return CalculateDetailedDigitalAnalogInputOutput(device, solutionGraph, ProductService);
        case "Limits.PowerLoss":
          return device.CalculateDetailedModulePowerLoss(solutionGraph, ProductService);
        case "Limits.AdressSpace":
          return device.CalculateDetailedAddressSpaceWithStandartResolution(solutionGraph, ProductService);
        case "Limits.BackplaneBusCurrent":
          return device.CalculateDetailedBackplaneBusCurrentForS7300AndS7mEC(solutionGraph, ProductService);
        case "Limits.ExtensionRackCount":
          return device.CalculateDetailedExtensionRackCount(solutionGraph, ProductService);
        case "Limits.CurrentConsumption":
          return CalculationHelperDc24V.CalculateDetailedCurrentConsumptionForArticlesInRack(ProductService, solutionGraph, device);
        default:
          return new DataTable();
      }
    }

    /// <summary>
    /// Each value name selects one calculation; the ".Sketch" keys share the height and
    /// module-width calculations with their dimension counterparts.
    /// </summary>
    public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
    {
      switch (valueName)
      {
        case "Limits.ModuleCount.Current":
          return CalculateModuleCount(device, solutionGraph);
        case "Limits.ModuleCount.Max":
          return CalculateMaxModuleCount(device, solutionGraph);
        case "Limits.DeviceDimension.Width":
          return CalculateDeviceDimensionWidth(device, solutionGraph);
        case "Limits.DeviceDimension.Height":
        case "Limits.Sketch.Height":
          return CalculateDeviceDimensionHeight(device, solutionGraph);
        case "Limits.DeviceDimension.Depth":
          return CalculateDeviceDimensionDepth(device, solutionGraph);
        case "Limits.PowerLoss.Typic":
          return CalculatePowerLoss(device, solutionGraph);
        case "Limits.AdressSpaceIn.Current":
          return CalculateAddressSpaceInput(device, solutionGraph);
        case "Limits.AdressSpaceIn.Max":
          return CalculateMaxAddressSpaceInput(device, solutionGraph);
        case "Limits.AdressSpaceOut.Current":
          return CalculateAddressSpaceOutput(device, solutionGraph);
        case "Limits.AdressSpaceOut.Max":
          return CalculateMaxAddressSpaceOutput(device, solutionGraph);
        case "Limits.InputOutputSignals":
          return CalculateInputOutputSignals(device, solutionGraph, ProductService);
        case "Limits.BackplaneBusCurrent":
          return CalculateBackplaneBusCurrent(device, solutionGraph);
        case "Limits.ExtensionRackCount.Current":
          return CalculateLimitsExtensionRackCountCurrent(device, solutionGraph);
        case "Limits.ExtensionRackCount.Max":
          return CalculateLimitsExtensionRackCountMax(device, solutionGraph);
        case "Limits.DeviceDimensionModules.Width":
        case "Limits.Sketch.Width":
          return CalculateDeviceDimensionModulesWidth(device, solutionGraph);
        case "Limits.CurrentConsumption":
          return CalculationHelperDc24V.CalculateCurrentConsumptionSummaryForArticlesInRack(ProductService, solutionGraph, device);
      }
      // Reached only when no case matched, so every unknown value name ends in an exception here.
      throw new CalculationServiceException("Calculation Controller-300 for " + valueName + " not possible!");
    }

    /// <summary>
    /// A CPU keeps its in-rack current consumption result unchanged; every other article's result
    /// is passed through CalculateNormalFromMax before being returned.
    /// </summary>
    public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
    {
      var calculationResult = CalculationHelperDc24V.CalculateCurrentConsumptionInRack(ProductService, solutionGraph, article);
      return ProductService.IsMemberOfArticleGroup(article.Mlfb, "Cpu")
        ? calculationResult : CalculationHelperDc24V.CalculateNormalFromMax(calculationResult);
    }

    #endregion CalculateAsResult

  }
}
