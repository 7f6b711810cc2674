/*
 * Supplies catalogue and limit data for the SinumerikMc motion controller. Controller, CNC
 * software and software lists come from the product service, each taken from one group of the
 * "SinumerikMc" article group over all editions. Connected axis counts turn each AxisType into its
 * device property key and add up the counts reported by every accessor in the motion-control
 * accessor provider. The other members answer with fixed values: empty lists, zero base counts and
 * prices, no panel cap, and a software maximum chosen by article number.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Data_ISinumerikSearchTextProvider = Cyravex.Talnedor.Product.Sinumerik.Core.Data.ISinumerikSearchTextProvider;

// ReSharper disable once CheckNamespace
namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Data;

internal class SinumerikMcDataProvider : SinumerikSearchTextProvider,ISinumerikMcDataProvider
{
    private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
    private readonly IProductService _productService;

    public SinumerikMcDataProvider(
        IProductService productService,
        IMotionControlAccessorProvider motionControlAccessorProvider,
        ILocalizationService localizationService)
        : base(localizationService)
    {
        _productService = productService;
        _motionControlAccessorProvider = motionControlAccessorProvider;
    }

    public IEnumerable<string> CncSoftware()
    {
        return _productService.GetArticleGroupMembers(
            "SinumerikMc",
            EditionsFilterMode.AllEditions,
            new[] { "CncSoftware" });
    }

    /// <summary>
    /// Uses the accessor provider passed in rather than the injected one. Each axis type is mapped
    /// to its property key, then every accessor's count for that key is added. Example: two axis
    /// types, with accessors reporting 1 and 2 for the first and 0 and 3 for the second, give 6.
    /// Empty axisTypes or no accessors give 0.
    /// </summary>
    public int ConnectedAxesCount(
        Device device,
        IEnumerable<AxisType> axisTypes,
        IMotionControlAccessorProvider motionControlAccessorProvider)
    {
        return
            axisTypes
                .Select(AxisTypes.GetDevicePropertyKey)
                .Sum(axisType => motionControlAccessorProvider
                    .Providers
                    .Sum(p => p.GetConnectedAxesCount(device, axisType)));
    }

    /// <summary>
    /// The same sum for a single axis type, taken over the injected accessor provider.
    /// </summary>
    public int ConnectedAxisCount(
        Device device,
        AxisType axisType)
    {
        var count = 0;

        foreach (var p in _motionControlAccessorProvider.Providers)
        {
            count += p.GetConnectedAxesCount(device, AxisTypes.GetDevicePropertyKey(axisType));
        }

        return count;
    }

    public IEnumerable<string> Controllers()
    {
        return _productService.GetArticleGroupMembers(
            "SinumerikMc",
            EditionsFilterMode.AllEditions,
            new[] { "MachineControlUnit" });
    }

    public IEnumerable<string> Ppus()
    {
        return Enumerable.Empty<string>();
    }

    public int MaximumPanelCount(string selectedPpu)
    {
        // No upper bound on panels applies, whatever PPU is passed.
        return int.MaxValue;
    }

    public int MaxSoftware(
        string selectedPpu,
        string mlfb)
    {
        const string McSoftwareAdditionalAxis = "6FC5800-0CA00-0YB0";
        const string McSoftwareAdditionalChannel = "6FC5800-0CC10-0YB0";
        const string McSoftwareSyncAxis = "6FC5800-0CM02-0YB0";

        // Only the three listed article numbers allow more than 0. Any other string, null
        // included, falls to the discard arm and allows 0. selectedPpu is not consulted.
        return mlfb switch
        {
            McSoftwareAdditionalAxis => 5,
            McSoftwareAdditionalChannel => 3,
            McSoftwareSyncAxis => 4,
            _ => 0
        };
    }

    public IEnumerable<string> Software()
    {
        return _productService.GetArticleGroupMembers(
            "SinumerikMc",
            Business.EditionsFilterMode.AllEditions,
            new[] { "Software" });
    }

    /// <summary>
    /// Both base counts are fixed at zero for this controller.
    /// </summary>
    public int BaseModeGroups()
    {
        return 0;
    }

    public int BaseMachiningChannels()
    {
        return 0;
    }

    public List<SoftwareGrouping> GetSoftwareGroupings(string selectedMotionController)
    {
        return new List<SoftwareGrouping>();
    }

    public List<Core.Model.MachineControlPanelFilter> GetAvailableControlPanels(string selectedMotionControllerMlfb)
    {
        return new List<Core.Model.MachineControlPanelFilter>();
    }

    public decimal SoftwarePrice(
        string selectedPpu,
        string mlfb)
    {
        return decimal.Zero;
    }
}
