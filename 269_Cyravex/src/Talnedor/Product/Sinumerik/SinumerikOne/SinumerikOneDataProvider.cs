/*
 * Answers Sinumerik One selection questions. Per-controller limits and RAM extension data come
 * from BasicDeviceTypeHelper, keyed by the controller mlfb. Software option order numbers and
 * prices come from a JSON list of CncSoftwareFilter records, and software groupings come from a
 * second JSON file. Axis counts are summed over every accessor of the injected motion-control
 * accessor provider, and article lists come from the product service. The class holds only
 * readonly fields and each lookup calls its loader again, so the methods need no call order.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.CncSoftware.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.BasicDevice;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Panels.Structure;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Software.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne;

/// <summary>
/// The base class receives the localization service. This class itself stores only the product
/// service and the accessor provider.
/// </summary>
internal class SinumerikOneDataProvider : SinumerikSearchTextProvider, ISinumerikOneDataProvider
{
    /// <summary>
    /// JSON source of ModelSoftwareGroupings, read by the parameterless GetSoftwareGroupings.
    /// </summary>
    private const string SourceFileName = "Cyravex.Tst.Product.Sinumerik.SinumerikOne.Software.Structure.SoftwareFilters.json";
    /// <summary>
    /// JSON source of CncSoftwareFilter records, matched on their Mlfb by all CNC software lookups
    /// below.
    /// </summary>
    private const string CncSourceFileName = "Cyravex.Tst.Product.Sinumerik.SinumerikOne.CncSoftware.Structure.CncSoftwareFilters.json";
    private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
    private readonly IProductService _productService;

    public SinumerikOneDataProvider(IProductService productService, ILocalizationService localizationService, IMotionControlAccessorProvider motionControlAccessorProvider)
        : base(localizationService)
    {
        _productService = productService;
        _motionControlAccessorProvider = motionControlAccessorProvider;
    }

    /// <summary>
    /// Each accessor reports its own connected count for the device property key derived from
    /// axisType, and the counts are added. With no accessors the result is 0; with two accessors
    /// reporting 3 and 2 it is 5.
    /// </summary>
    public int ConnectedAxisCount(Device device, AxisType axisType)
    {
        var result = 0;
        foreach (var motionControlAxisAccessor in _motionControlAccessorProvider.Providers)
        {
            result += motionControlAxisAccessor.GetConnectedAxesCount(device, AxisTypes.GetDevicePropertyKey(axisType));
        }

        return result;
    }

    /// <summary>
    /// This and the following Max and RAM extension methods pass the controller mlfb straight to
    /// BasicDeviceTypeHelper and add no logic of their own.
    /// </summary>
    public int MaxInterpolationAxis(string mlfb)
    {
        return BasicDeviceTypeHelper.GetMaximumInterpolationAxesOfMcu(mlfb);
    }

    public int MaxPositioningAxis(string mlfb)
    {
        return BasicDeviceTypeHelper.GetMaximumPositioningAxesOfMcu(mlfb);
    }

    public int MaxPlcAuxiliaryAxis(string mlfb)
    {
        return BasicDeviceTypeHelper.GetMaximumPlcAuxiliaryAxesOfMcu(mlfb);
    }

    public int MaxMachiningChannels(string mlfb)
    {
        return BasicDeviceTypeHelper.GetMaximumMachiningChannelsOfMcu(mlfb);
    }

    public int MaxModeGroups(string mlfb)
    {
        return BasicDeviceTypeHelper.GetMaximumModeGroupsOfMcu(mlfb);
    }

    public int MaxAxesTotal(string mlfb)
    {
        return BasicDeviceTypeHelper.GetMaximumAxesTotalOfMcu(mlfb);
    }

    public int MaxExtensionCncRamCount(string mlfb)
    {
        return BasicDeviceTypeHelper.GetCncRamExtensionMax(mlfb);
    }

    /// <summary>
    /// Unlike the count and mlfb lookups, the size lookups also pass the shared
    /// GenericJsonLoader.Static instance to the helper.
    /// </summary>
    public double CncRamExtensionSize(string mlfb)
    {
        return BasicDeviceTypeHelper.GetCncRamExtensionSize(GenericJsonLoader.Static, mlfb);
    }

    public string CncRamExtensionMlfb(string mlfb)
    {
        return BasicDeviceTypeHelper.GetCncRamExtensionMlfb(mlfb);
    }

    public int MaxExtensionPlcRamCount(string mlfb)
    {
        return BasicDeviceTypeHelper.GetPlcRamExtensionMax(mlfb);
    }

    public double PlcRamExtensionSize(string mlfb)
    {
        return BasicDeviceTypeHelper.GetPlcRamExtensionSize(GenericJsonLoader.Static, mlfb);
    }

    public string PlcRamExtensionMlfb(string mlfb)
    {
        return BasicDeviceTypeHelper.GetPlcRamExtensionMlfb(mlfb);
    }

    /// <summary>
    /// Flattens the Items of every grouping chosen for the controller, so a null controller yields
    /// an empty list.
    /// </summary>
    public List<SoftwareFilter> GetAvailableSoftwareFilters(string selectedMotionController)
    {
        return GetSoftwareGroupings(selectedMotionController).SelectMany(x => x.Items).ToList();
    }

    /// <summary>
    /// A blank mlfb or an mlfb with no matching record both yield a new default CncSoftwareFilter,
    /// so callers never receive null here.
    /// </summary>
    public CncSoftwareFilter GetCncSoftwareFilter(string mlfb)
    {
        if (string.IsNullOrWhiteSpace(mlfb))
            return new CncSoftwareFilter();

        return GenericJsonLoader.LoadItems<CncSoftwareFilter>(CncSourceFileName).FirstOrDefault(x => x.Mlfb == mlfb, new CncSoftwareFilter());
    }

    /// <summary>
    /// This and the following option lookups find the record whose Mlfb equals the CNC software
    /// order number. They return null, for both order numbers and prices, when no record matches.
    /// </summary>
    public string GetCompatibleSiAxesSpindleSoftware(string cncSoftware)
    {
        return GenericJsonLoader.LoadItems<CncSoftwareFilter>(CncSourceFileName).FirstOrDefault(x => x.Mlfb == cncSoftware)?.SafetyIntegratedAxisSpindleSoftwareMlfb;
    }

    public decimal? GetPriceCompatibleSiAxesSpindleSoftware(string cncSoftware)
    {
        return GenericJsonLoader.LoadItems<CncSoftwareFilter>(CncSourceFileName).FirstOrDefault(x => x.Mlfb == cncSoftware)?.SafetyIntegratedAxisSpindleSoftwarePrice;
    }

    public string GetCompatibleMultiSiAxesSpindleSoftware(string cncSoftware)
    {
        return GenericJsonLoader.LoadItems<CncSoftwareFilter>(CncSourceFileName).FirstOrDefault(x => x.Mlfb == cncSoftware)?.SafetyIntegratedMultiAxisPackageSoftwareMlfb;
    }

    public decimal? GetPriceCompatibleMultiSiAxesSpindleSoftware(string cncSoftware)
    {
        return GenericJsonLoader.LoadItems<CncSoftwareFilter>(CncSourceFileName).FirstOrDefault(x => x.Mlfb == cncSoftware)?.SafetyIntegratedMultiAxisPackageSoftwarePrice;
    }

    public string GetCompatibleIntAxesSoftware(string cncSoftware)
    {
        return GenericJsonLoader.LoadItems<CncSoftwareFilter>(CncSourceFileName).FirstOrDefault(x => x.Mlfb == cncSoftware)?.AdditionalInterpolationAxisAndSpindleMlfb;
    }

    public decimal? GetPriceCompatibleIntAxesSoftware(string cncSoftware)
    {
        return GenericJsonLoader.LoadItems<CncSoftwareFilter>(CncSourceFileName).FirstOrDefault(x => x.Mlfb == cncSoftware)?.AdditionalInterpolationAxisAndSpindlePrice;
    }

    public string GetCompatiblePosAxesSoftware(string cncSoftware)
    {
        return GenericJsonLoader.LoadItems<CncSoftwareFilter>(CncSourceFileName).FirstOrDefault(x => x.Mlfb == cncSoftware)?.AdditionalPosAxis;
    }

    public decimal? GetPriceCompatiblePosAxesSoftware(string cncSoftware)
    {
        return GenericJsonLoader.LoadItems<CncSoftwareFilter>(CncSourceFileName).FirstOrDefault(x => x.Mlfb == cncSoftware)?.AdditionalPosAxisPrice;
    }

    public string GetCompatibleChannelSoftware(string cncSoftware)
    {
        return GenericJsonLoader.LoadItems<CncSoftwareFilter>(CncSourceFileName).FirstOrDefault(x => x.Mlfb == cncSoftware)?.AdditionalChannel;
    }

    public decimal? GetPriceCompatibleChannelSoftware(string cncSoftware)
    {
        return GenericJsonLoader.LoadItems<CncSoftwareFilter>(CncSourceFileName).FirstOrDefault(x => x.Mlfb == cncSoftware)?.AdditionalChannelPrice;
    }

    public string GetCompatibleMultiAxesSpindleSoftware(string cncSoftware)
    {
        return GenericJsonLoader.LoadItems<CncSoftwareFilter>(CncSourceFileName).FirstOrDefault(x => x.Mlfb == cncSoftware)?.MultiAxisPackageSoftwareMlfb;
    }

    public decimal? GetPriceCompatibleMultiAxesSpindleSoftware(string cncSoftware)
    {
        return GenericJsonLoader.LoadItems<CncSoftwareFilter>(CncSourceFileName).FirstOrDefault(x => x.Mlfb == cncSoftware)?.MultiAxisPackageSoftwarePrice;
    }

    /// <summary>
    /// Maps the controller to its model and keeps the groupings for that model. If none exist, it
    /// falls back to the groupings whose Model is null. For example, a controller whose model has
    /// no entry receives the model-independent groupings.
    /// </summary>
    public List<SoftwareGrouping> GetSoftwareGroupings(string selectedMotionController)
    {
        if (selectedMotionController == null)
            return [];
        var selectedControllerModel = BasicDeviceTypeHelper.GetModelOfMcu(selectedMotionController);
        var softwareGroupingsForControllers = GetSoftwareGroupings();
        var controllerGroupings = softwareGroupingsForControllers.Where(modelSoftwareGrouping => selectedControllerModel == modelSoftwareGrouping.Model).ToList();

        if (!controllerGroupings.Any())
            controllerGroupings = softwareGroupingsForControllers.Where(modelSoftwareGrouping => modelSoftwareGrouping.Model == null).ToList();

        return controllerGroupings.SelectMany(modelGrouping => modelGrouping.Groupings).ToList();
    }

    /// <summary>
    /// Returns the raw per-model entries. Selection by controller happens in the overload above.
    /// </summary>
    public List<ModelSoftwareGroupings> GetSoftwareGroupings()
    {
        return GenericJsonLoader.LoadItems<ModelSoftwareGroupings>(SourceFileName);
    }

    /// <summary>
    /// Returns an empty list for every controller.
    /// </summary>
    public List<MachineControlPanelFilter> GetAvailableControlPanels(string selectedMotionControllerMlfb)
    {
        return [];
    }

    /// <summary>
    /// Adds the safety-flagged axis count of each accessor. With no accessors the result is 0.
    /// </summary>
    public int GetAxesWithSafetyFlagsCount(Device device)
    {
        return _motionControlAccessorProvider.Providers.Sum(accessor => accessor.GetAxesWithSafetyFlagsCount(device));
    }

    /// <summary>
    /// Returns the same fixed order number on every call.
    /// </summary>
    public string GetIntegratedSafetyAxisLicenseMlfb()
    {
        return "6FC5800-0BK00-0YB0";
    }

    /// <summary>
    /// This and Controllers and Software list the members of one article group of the SinumerikOne
    /// product, with editions filtering set to Use.
    /// </summary>
    public IEnumerable<string> CncSoftware()
    {
        return _productService.GetArticleGroupMembers("SinumerikOne", EditionsFilterMode.Use, "CncSoftware");
    }

    /// <summary>
    /// Uses the accessor provider passed in, not the injected one. Counts are added per axis type,
    /// so a type listed twice is counted twice.
    /// </summary>
    public int ConnectedAxesCount(Device device, IEnumerable<AxisType> axisTypes, IMotionControlAccessorProvider motionControlAccessorProvider)
    {
        return axisTypes.Select(AxisTypes.GetDevicePropertyKey).Sum(axisType => motionControlAccessorProvider.Providers.Sum(p => p.GetConnectedAxesCount(device, axisType)));
    }

    public IEnumerable<string> Controllers()
    {
        return _productService.GetArticleGroupMembers("SinumerikOne", EditionsFilterMode.Use, "MachineControlUnit");
    }

    public IEnumerable<string> Ppus()
    {
        // No panel processing units are offered, so this sequence is always empty.
        return Enumerable.Empty<string>();
    }

    /// <summary>
    /// Calls the panel maximums loader on every call, then looks up the limit for the selected
    /// unit.
    /// </summary>
    public int MaximumPanelCount(string selectedPpu)
    {
        return PanelMaximumsLoader.Load().MaximumFor(selectedPpu);
    }

    /// <summary>
    /// Always returns 1, whatever the unit and mlfb.
    /// </summary>
    public int MaxSoftware(string selectedPpu, string mlfb)
    {
        return 1;
    }

    public IEnumerable<string> Software()
    {
        return _productService.GetArticleGroupMembers("SinumerikOne", EditionsFilterMode.Use, "Software");
    }

    /// <summary>
    /// Both base counts are the constant 1.
    /// </summary>
    public int BaseModeGroups()
    {
        return 1;
    }

    public int BaseMachiningChannels()
    {
        return 1;
    }
}
