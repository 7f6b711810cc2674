/*
 * Answers named limit queries for one device type by mapping each string key to a calculation,
 * mostly delegated to the shared CalculationHelper, CalculationHelperDc24V and
 * DetailedCalculationHelper routines. Every calculation reads article data through the
 * ProductService held by the base class. The maximum limits (module count, input and output
 * address space) read a property of the last interface module plugged in the device's racks. An
 * unknown key throws in CalculateAsResult, but CalculateDetails returns an empty table instead.
 */
using System.Data;

using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.IoSystems;

/// <summary>
/// Holds no state of its own beyond what the base class keeps, so one instance can serve any number
/// of devices and solution graphs.
/// </summary>
internal class CalculationServiceEt200Al : CalculationServiceBase
{
    public CalculationServiceEt200Al(IProductService productService)
        : base(productService, null)
    {
    }

    #region Public

    /// <summary>
    /// Key matching is exact and case-sensitive, so a key that differs only in spelling or casing
    /// reaches the default branch and throws CalculationServiceException with the key in its
    /// message.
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
            case "Limist.PowerSegments":
                return CalculatePowerSegements(device, solutionGraph);
            case "Limits.LoadPower.Current":
                // Load power current is never computed here and always comes back as a null value
                // in amperes.
                return CalculateLoadPowerCurrent();
            case "Limits.LoadPower.Max":
                return CalculateLoadPowerMax(device, solutionGraph);
            case "Limits.DeviceDimensionModules.Width":
                return CalculateDeviceDimensionModulesWidth(device, solutionGraph);
            case "Limits.Weight.Current":
                return CalculateDeviceWeight(device, solutionGraph);
            case "Limits.CurrentConsumption":
                // Sums current consumption over the articles plugged in the device's racks, on the
                // 24 V DC basis of that helper.
                return CalculationHelperDc24V.CalculateCurrentConsumptionSummaryForArticlesInRack(ProductService, solutionGraph, device);
            default:
                throw new CalculationServiceException($"Calculation ET 200Al for {valueName} not possible!");
        }
    }

    /// <summary>
    /// Per-article counterpart of the current-consumption summary, resolved in the context of the
    /// article's rack.
    /// </summary>
    public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
    {
        return CalculationHelperDc24V.CalculateCurrentConsumptionInRack(ProductService, solutionGraph, article);
    }

    /// <summary>
    /// Builds a breakdown table for a limit group. Keys here name the group without the .Current or
    /// .Max suffix used by CalculateAsResult.
    /// </summary>
    public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        switch (valueName)
        {
            case "Limits.ModuleCount":
                return DetailedCalculationHelper.CalculateDetailedModuleCount(device, solutionGraph, ProductService);
            case "Limits.PowerLoss":
                return DetailedCalculationHelper.CalculateDetailedModulePowerLoss(device, solutionGraph, ProductService, false);
            case "Limits.AdressSpace":
                // A new CalculationServiceEt200EcoPn is built on the same product service, so this
                // device gets exactly the address-space breakdown that service produces for the
                // same key.
                return new CalculationServiceEt200EcoPn(ProductService).CalculateDetails(valueName, device, solutionGraph);
            case "Limits.CurrentConsumption":
                return CalculationHelperDc24V.CalculateDetailedCurrentConsumptionForArticlesInRack(ProductService, solutionGraph, device, false);
            default:
                // An unsupported key yields an empty table with no columns, not an exception.
                return new DataTable();
        }
    }

    #endregion Public

    #region Private

    /// <summary>
    /// Adds the IO-Link master contribution (output flag false) to the input address space of the
    /// plugged modules, using ValueWithUnit addition. For example, 32 from modules plus 16 from
    /// IO-Link masters gives 48.
    /// </summary>
    private CalculationResult CalculateAddressSpaceInput(Device device, ISolutionGraph solutionGraph)
    {
        var maxAdressSpaceOfIoLinkMaster = CalculationHelper.CalculateAddressSpaceIoLinkMaster(device, solutionGraph, ProductService, false);
        var result = new CalculationResult(CalculationHelper.CalculateAddressSpaceInput(device, solutionGraph, ProductService).ValueWithUnit + maxAdressSpaceOfIoLinkMaster);

        return result;
    }

    /// <summary>
    /// Same as the input case, but the IO-Link master helper is called with true so it returns the
    /// output share.
    /// </summary>
    private CalculationResult CalculateAddressSpaceOutput(Device device, ISolutionGraph solutionGraph)
    {
        var maxAdressSpaceOfIoLinkMaster = CalculationHelper.CalculateAddressSpaceIoLinkMaster(device, solutionGraph, ProductService, true);
        var result = new CalculationResult(CalculationHelper.CalculateAddressSpaceOutput(device, solutionGraph, ProductService).ValueWithUnit + maxAdressSpaceOfIoLinkMaster);

        return result;
    }

    private CalculationResult CalculateDeviceDimensionDepth(Device device, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDeviceDimensionDepth(device, solutionGraph, ProductService);
    }

    private CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDimensionHeight(currentDevice, solutionGraph, ProductService);
    }

    private CalculationResult CalculateDeviceDimensionModulesWidth(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDimensionModulesWidth(currentDevice, solutionGraph, ProductService);
    }

    private CalculationResult CalculateDeviceDimensionWidth(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDeviceDimensionWidth(currentDevice, solutionGraph, ProductService);
    }

    private CalculationResult CalculateDeviceWeight(Device device, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDimensionWeight(device, solutionGraph, ProductService);
    }

    private static CalculationResult CalculateLoadPowerCurrent()
    {
        return new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere));
    }

    /// <summary>
    /// Reads MaxSumCurrent from the first plugged module in the Powermodule group and returns it
    /// unchanged, in whatever unit the product data carries. No plugged modules, or no power
    /// module, gives a null watt value with the default status. Only a power module lacking the
    /// property marks the result Incomplete.
    /// </summary>
    private CalculationResult CalculateLoadPowerMax(Device device, ISolutionGraph solutionGraph)
    {
        var pluggedModules = device.GetArticlesPluggedInRacks<Module>(solutionGraph).ToList();
        if (!pluggedModules.Any()) return new CalculationResult(ValueWithUnit.CreateNull(Unit.Watt));

        // If several power modules are plugged, only the first in enumeration order is consulted.
        var module = pluggedModules.FirstOrDefault(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Powermodule"));
        if (null == module) return new CalculationResult(ValueWithUnit.CreateNull(Unit.Watt));

        var maxwattage = ProductService.GetArticlePropertyValue(module.Mlfb, "MaxSumCurrent");
        if (maxwattage.IsNull) return new CalculationResult(ValueWithUnit.CreateNull(Unit.Watt), CalculationStatus.Incomplete);

        return new CalculationResult(maxwattage);
    }

    /// <summary>
    /// Without an interface module the result is a null bit value with the default status. A module
    /// lacking MaxAdressSpace returns that null property value marked Incomplete.
    /// </summary>
    private CalculationResult CalculateMaxAddressSpaceInput(Device currentDevice, ISolutionGraph solutionGraph)
    {
        Article module = GetInterfaceModule(currentDevice, solutionGraph);
        if (null == module) return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));

        var maxAddressSpace = ProductService.GetArticlePropertyValue(module.Mlfb, "MaxAdressSpace");
        if (maxAddressSpace.IsNull) return new CalculationResult(maxAddressSpace, CalculationStatus.Incomplete);

        return new CalculationResult(maxAddressSpace);
    }

    /// <summary>
    /// Reads the same MaxAdressSpace property as the input maximum, so the input and output limits
    /// always come out equal for a given interface module.
    /// </summary>
    private CalculationResult CalculateMaxAddressSpaceOutput(Device currentDevice, ISolutionGraph solutionGraph)
    {
        Article module = GetInterfaceModule(currentDevice, solutionGraph);
        if (null == module) return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));

        var maxAddressSpace = ProductService.GetArticlePropertyValue(module.Mlfb, "MaxAdressSpace");
        if (maxAddressSpace.IsNull) return new CalculationResult(maxAddressSpace, CalculationStatus.Incomplete);

        return new CalculationResult(maxAddressSpace);
    }

    /// <summary>
    /// Follows the same pattern as the address-space maximums: no interface module gives a null
    /// count, and a missing MaxModuleCount property gives an Incomplete result.
    /// </summary>
    private CalculationResult CalculateMaxModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
    {
        Article module = GetInterfaceModule(currentDevice, solutionGraph);
        if (null == module) return new CalculationResult(ValueWithUnit.CreateNull(Unit.Number));

        var maxModuleCount = ProductService.GetArticlePropertyValue(module.Mlfb, "MaxModuleCount");
        if (maxModuleCount.IsNull) return new CalculationResult(maxModuleCount, CalculationStatus.Incomplete);

        return new CalculationResult(maxModuleCount);
    }

    /// <summary>
    /// Counts the plugged modules whose article groups share no name with NotForModuleCount. For
    /// example, a rack with one interface module, one power module and three I/O modules counts 3.
    /// </summary>
    private CalculationResult CalculateModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return new CalculationResult(ValueWithUnit
            .Create(currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph).Count(mod => !ProductService.GetArticleGroupNames(mod.Mlfb).Intersect(NotForModuleCount).Any()),
                Unit.Number)
        );
    }

    /// <summary>
    /// Iterator property: each access yields a fresh sequence of the group names excluded from the
    /// module count. Adding a group here lowers the current count for every module in that group.
    /// </summary>
    private static IEnumerable<string> NotForModuleCount
    {
        get
        {
            yield return "Powermodule";
            yield return "PowerSupply";
            yield return "Cpu";
            yield return "Interfacemodule";
        }
    }

    private CalculationResult CalculatePowerLoss(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculatePowerLoss(currentDevice, solutionGraph, ProductService);
    }

    private CalculationResult CalculatePowerSegements(Device device, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculatePowerSegments(device, solutionGraph, ProductService, false);
    }

    /// <summary>
    /// Returns the last interface module found in the racks, or null when the helper returns null
    /// or finds none. All three maximum-limit calculations depend on this choice.
    /// </summary>
    private Article GetInterfaceModule(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var interfaceModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(currentDevice, "Interfacemodule", solutionGraph, ProductService);
        if (null == interfaceModules) return null;

        return interfaceModules.LastOrDefault();
    }

    #endregion Private
}
