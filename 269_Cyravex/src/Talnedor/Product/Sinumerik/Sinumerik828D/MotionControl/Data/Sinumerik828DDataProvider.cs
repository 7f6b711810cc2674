/*
 * Answers 828D catalog questions for the selection tool. Article lists come from the product
 * service, PPU and CNC-software data come from embedded JSON resources read through
 * GenericJsonLoader, and per-software limits come from BasicDeviceTypeHelper. The basic-device
 * list is cached in _basicDevices. PpuMountingPosition fills that cache only while it is empty,
 * whereas GetAvailableControlPanels reloads it and overwrites it on every call.
 */
using System;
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
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.BasicDevice;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.CncSoftware.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.ControlPanels.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Software.Structure;
using SoftwareFilter = Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure.SoftwareFilter;
using SoftwareGrouping = Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure.SoftwareGrouping;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data;

sealed class Sinumerik828DDataProvider
    : SinumerikSearchTextProvider
    , ISinumerik828DDataProvider
{
    /// <summary>
    /// Resource names passed to GenericJsonLoader.LoadItems, for the software groupings, the CNC
    /// software filters and the basic devices.
    /// </summary>
    private const string SourceFileName = "Cyravex.Tst.Product.Sinumerik.Sinumerik828D.Software.Structure.SoftwareFilters.json";
    private const string CncSourceFileName = "Cyravex.Tst.Product.Sinumerik.Sinumerik828D.CncSoftware.Structure.CncSoftwareFilters.json";
    private const string BasicDeviceJson = "Cyravex.Tst.Product.Sinumerik.Sinumerik828D.BasicDevice.BasicDevices.json";
    private readonly IProductService _productService;
    private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
    private ICncSoftwareFilterLoader _loader;
    /// <summary>
    /// Starts empty, and empty is treated as not yet loaded. If loading yields no devices, every
    /// later mounting lookup loads again.
    /// </summary>
    private List<BasicDeviceItem> _basicDevices = [];

    public Sinumerik828DDataProvider
    (
        IProductService productService,
        ILocalizationService localization,
        IMotionControlAccessorProvider motionControlAccessorProvider,
        ICncSoftwareFilterLoader loader

    )
        : base(localization)
    {
        _productService = productService;
        _motionControlAccessorProvider = motionControlAccessorProvider;
        _loader = loader;
    }

    /// <summary>
    /// Returns the members of the "CncSoftware" article group of the 828D product; the
    /// null-forgiving operator passes the service result through unchecked.
    /// </summary>
    public IEnumerable<string> CncSoftware() =>
        _productService.GetArticleGroupMembers("Sinumerik828D", EditionsFilterMode.Use, "CncSoftware")!;

    /// <summary>
    /// Adds one axis type's connected-axis count over every accessor provider, and gives 0 when
    /// there are none.
    /// </summary>
    public int ConnectedAxisCount(Device device, AxisType axisType)
    {
        var count = 0;
        foreach (var provider in _motionControlAccessorProvider.Providers)
        {
            count += provider.GetConnectedAxesCount(device, AxisTypes.GetDevicePropertyKey(axisType));
        }

        return count;
    }

    public IEnumerable<string> Controllers() => Array.Empty<string>();

    /// <summary>
    /// Sums the connected axes of the given types over the given providers, as the other families' providers do.
    /// </summary>
    public int ConnectedAxesCount(Device device, IEnumerable<AxisType> axisTypes, IMotionControlAccessorProvider motionControlAccessorProvider)
    {
        // Sums over every pair of axis type and provider, using the provider passed in rather than
        // the injected one. For example, with two types and provider counts of 3 and 1 for the
        // first and 2 and 0 for the second, the result is 6.
        return axisTypes.Select(AxisTypes.GetDevicePropertyKey).Sum(axisType => motionControlAccessorProvider.Providers.Sum(p => p.GetConnectedAxesCount(device, axisType)));
    }

    /// <summary>
    /// Returns None when the PPU MLFB matches no basic device or has neither flag set. Horizontal
    /// is checked first, so a device flagged both ways reports Horizontal.
    /// </summary>
    public MountingPosition PpuMountingPosition(string ppu, IGenericJsonLoader loader)
    {
        if (!_basicDevices.Any())
        {
            _basicDevices = BasicDeviceTypeHelper.GetBasicDevices(loader);
        }

        var matchingBasicDevice = _basicDevices.FirstOrDefault(x => x.Mlfb == ppu);
        if (matchingBasicDevice is null)
        {
            return MountingPosition.None;
        }

        if (matchingBasicDevice.MountingPositionHorizontal)
        {
            return MountingPosition.Horizontal;
        }

        if (matchingBasicDevice.MountingPositionVertical)
        {
            return MountingPosition.Vertical;
        }

        return MountingPosition.None;
    }

    public int MaximumPanelCount(string? selectedPpu) => 1;

    public int MaxSoftware(string? selectedPpu, string mlfb) => 1;

    public decimal SoftwarePrice(string? selectedPpu, string mlfb) => 0m;

    public IEnumerable<string> Software() =>
        _productService.GetArticleGroupMembers("Sinumerik828D", EditionsFilterMode.Use, "Software")!;

    /// <summary>
    /// The Base* limits and the two Max*Axis limits read the CNC software data through the injected
    /// _loader. MaxPositioningAxis and MaxInterpolationAxis call the same helper and so always
    /// return the same value.
    /// </summary>
    public int BaseModeGroups(string cncSoftwareMlfb)
        => BasicDeviceTypeHelper.GetBaseModeGroups(cncSoftwareMlfb, _loader);

    public int BaseMachiningChannels(string cncSoftwareMlfb)
        => BasicDeviceTypeHelper.GetBaseMachiningChannels(cncSoftwareMlfb, _loader);

    public int BaseHandlingChannels(string cncSoftwareMlfb)
        => BasicDeviceTypeHelper.GetBaseHandlingChannels(cncSoftwareMlfb, _loader);

    public int BaseAxesCount(string cncSoftwareMlfb)
        => BasicDeviceTypeHelper.GetBaseAxesCount(cncSoftwareMlfb, _loader);

    public int MaxPositioningAxis(string cncSoftwareMlfb)
        => BasicDeviceTypeHelper.GetMaximumAmountAxesSpindlesGroups(cncSoftwareMlfb, _loader);

    public int MaxInterpolationAxis(string cncSoftwareMlfb)
        => BasicDeviceTypeHelper.GetMaximumAmountAxesSpindlesGroups(cncSoftwareMlfb, _loader);

    /// <summary>
    /// Unlike the limits above, the channel and mode-group maxima get only the MLFB and no loader.
    /// </summary>
    public int MaxMachiningChannels(string cncSoftwareMlfb)
        => BasicDeviceTypeHelper.GetMaxMachiningChannels(cncSoftwareMlfb);

    public int MaxHandlingChannels(string cncSoftwareMlfb)
        => BasicDeviceTypeHelper.GetMaxHandlingChannels(cncSoftwareMlfb);

    public int MaxModeGroups(string cncSoftwareMlfb)
        => BasicDeviceTypeHelper.GetMaxModeGroups(cncSoftwareMlfb);

    /// <summary>
    /// Reads the basic-device resource on every call, without touching the cache, and returns every
    /// MLFB in file order with duplicates kept.
    /// </summary>
    public IEnumerable<string> Ppus()
    {
        var items = GenericJsonLoader.LoadItems<BasicDeviceItem>(BasicDeviceJson);
        var list = new List<string>();

        foreach (var item in items)
        {
            list.Add(item.Mlfb);
        }

        return list;
    }

    public IEnumerable<string> CncSoftwareMlfbs() =>
        GenericJsonLoader.LoadItems<CncSoftwareFilter>(CncSourceFileName).Select(i => i.Mlfb);

    /// <summary>
    /// When the text does not parse, TryParse leaves default(T), so the enum member with value zero
    /// comes back; the success flag is ignored.
    /// </summary>
    private static T TryParseEnum<T>(string value) where T : struct, Enum
    {
        Enum.TryParse(value, out T result);
        return result;
    }

    /// <summary>
    /// Flattens the items of every grouping for the controller into one list.
    /// </summary>
    public List<SoftwareFilter> GetAvailableSoftwareFilters(string? selectedMotionController)
    {
        return GetSoftwareGroupings(selectedMotionController)
            .SelectMany(x => x.Items)
            .ToList();
    }

    /// <summary>
    /// The controller MLFB selects a basic device, and the result keeps the control-panel filters
    /// whose BasicDeviceTypes contain that device's Model. An unknown MLFB gives an empty list.
    /// </summary>
    public List<MachineControlPanelFilter> GetAvailableControlPanels(string selectedMotionControllerMlfb)
    {
        var filters = new ControlPanelAccessoriesLoader().LoadFilter();
        var loader = new GenericJsonLoader();
        _basicDevices = BasicDeviceTypeHelper.GetBasicDevices(loader);
        var matchingBasicDevice = _basicDevices.FirstOrDefault(x => x.Mlfb == selectedMotionControllerMlfb);
        if (matchingBasicDevice == null)
        {
            return [];
        }
        return filters.Where(x => x.BasicDeviceTypes.Contains(matchingBasicDevice.Model)).ToList();
    }

    public CncSoftwareFilter GetCncSoftwareFilter(string mlfb)
    {
        // A null, empty or whitespace MLFB returns an empty filter without reading the resource.
        // Otherwise the first match is returned, or a new filter on a miss, so the result is never
        // null.
        if (string.IsNullOrWhiteSpace(mlfb))
        {
            return new CncSoftwareFilter();
        }
        return GenericJsonLoader.LoadItems<CncSoftwareFilter>(CncSourceFileName).FirstOrDefault(x => x.Mlfb == mlfb, new CncSoftwareFilter());
    }

    public List<SoftwareGrouping> GetSoftwareGroupings(ApplicationArea area, SoftwarePackage softwarePackage)
    {
        // Only the first entry matching both area and package counts, and its groupings are copied
        // into a new list. When no entry matches, the result is an empty list.
        var result = GetSoftwareGroupings().FirstOrDefault(x => x.ApplicationArea == area && x.SoftwarePackage == softwarePackage);

        if (result != null)
        {
            return result.Groupings.ToList();
        }

        return [];
    }

    /// <summary>
    /// Re-reads the JSON resource on each call; nothing is cached.
    /// </summary>
    public List<ModelSoftwareGroupings> GetSoftwareGroupings()
    {
        return GenericJsonLoader.LoadItems<ModelSoftwareGroupings>(SourceFileName);
    }

    public List<SoftwareGrouping> GetSoftwareGroupings(string? selectedMotionController)
    {
        return [];
    }

}
