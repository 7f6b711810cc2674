using System;
using Cyravex.Business.SelectionTool.Services;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.Specific.Network.Ports;
/// <summary>
/// Filter for ports of device type S7 1500 D.
/// </summary>
/// <remarks>
/// CPUs of this device type have:
///     - a X150/160 interface that can **only** be plugged with CABLE PLUG OUTLET TYPE: 145°
///     - a X130 interface that can be plugged with CABLE PLUG OUTLET TYPE: 145°, 180°
///     - a X126 interface that can **only** be plugged with the specific PROFIBUS plugs
/// </remarks>
class DriveControllerPortFilter : IPortFilter
{
    /// <summary>
    /// Flags enum: a port's compatibility is a bitwise combination, tested with HasFlag. Example:
    /// Allow145 | Allow1804X2 = 4 | 1 = 5.
    /// </summary>
    [Flags]
    private enum DriveControllerPortCompability
    {
        AllowNone = 0,
        Allow1804X2 = 1,
        Allow180Non4X2 = 2,
        Allow145 = 4,
        Allow90 = 8,
        AllowSpecificProfibus = 16,
        /// <summary>
        /// AllowAll sets every bit (31). IsCompatible admits every plug for it.
        /// </summary>
        AllowAll = Allow1804X2 | Allow180Non4X2 | Allow145 | Allow90 | AllowSpecificProfibus,
    }

    private ISolutionGraph _solutionGraph;
    private IProductService _productService;
    /// <summary>
    /// Plugs are matched by exact, case-sensitive order number against this set.
    /// </summary>
    private readonly HashSet<string> _exclusivelyAllowedPlugsForProfibus = new HashSet<string>()
    {
        // plug profibus
        "6ES7972-0BB61-0XA0",
        // plug profibus with pg socket
        "6ES7972-0BA61-0XA0"
    };

    public DriveControllerPortFilter(ISolutionGraph solutionGraph, IProductService productService)
    {
        _solutionGraph = solutionGraph;
        _productService = productService;
    }

    /// <summary>
    /// Plugs are filtered only when the port belongs to a CPU article; on any other article they
    /// are returned unchanged.
    /// </summary>
    public IEnumerable<Plug> FilterPlugs(IEnumerable<Plug> plugs, Port toBePluggedInPort)
    {
        // The article comes from the port's network interface; IsRelevantForFilter reads its Mlfb
        // without a null check.
        Article toBePluggedIn = ArticleOfPort(toBePluggedInPort);
        if (!IsRelevantForFilter(toBePluggedIn))
        {
            return plugs;
        }
        DriveControllerPortCompability portCompability = ResolveCompability(toBePluggedInPort);
        // Deferred LINQ query, so IsCompatible runs each time the result is enumerated.
        return plugs.Where(p => IsCompatible(p, portCompability));
    }

    /// <summary>
    /// Unlike FilterPlugs, cables are filtered without the CPU article check, using the interface
    /// name alone.
    /// </summary>
    public IEnumerable<Cable> FilterCables(IEnumerable<Cable> cables, Port toBePluggedInPort)
    {
        // Ports with an unknown interface name resolve to AllowAll, which keeps the Allow1804X2
        // bit, so no cable is removed.
        DriveControllerPortCompability portCompatability = ResolveCompability(toBePluggedInPort);

        IEnumerable<Cable> queryResult = cables;

        // check if connect cable with 180° PlugLodePair arrangement has to be filtered
        if (!portCompatability.HasFlag(DriveControllerPortCompability.Allow1804X2))
        {
            // This cable is dropped from every port whose compatibility lacks the 180° 4X2 bit,
            // for example X150/X160 and X126.
            queryResult = queryResult.Where(cable => cable.Mlfb != "6XV1871-5BH10");
        }

        return queryResult;
    }

    private bool IsAllowedForProfibus(Plug plug)
    {
        return _exclusivelyAllowedPlugsForProfibus.Contains(plug.Mlfb);
    }

    private bool IsCompatible(Plug plug, DriveControllerPortCompability portCompability)
    {
        if (portCompability == DriveControllerPortCompability.AllowAll)
        {
            return true;
        }
        // The Profibus bit is tested next and overrides every outlet-type bit set alongside it.
        if (portCompability.HasFlag(DriveControllerPortCompability.AllowSpecificProfibus))
        {
            return IsAllowedForProfibus(plug);
        }
        // A missing outlet-type property gives null and falls to default, so the plug is rejected.
        // The labels must match the product data text exactly, including the degree sign.
        switch (CablePlugOutletType(plug)?.AsString())
        {
            case "90° Kabelabgang":
                return portCompability.HasFlag(DriveControllerPortCompability.Allow90);
            case "180° Kabelabgang":
                // A 180° plug passes if it is 4X2 and the port allows 4X2, or if it is not 4X2 and
                // the port allows non-4X2. With both bits set, every 180° plug passes.
                bool allowed = false;
                if (portCompability.HasFlag(DriveControllerPortCompability.Allow1804X2))
                {
                    allowed = Is4X2(plug);
                }
                if (portCompability.HasFlag(DriveControllerPortCompability.Allow180Non4X2))
                {
                    allowed = allowed || !Is4X2(plug);
                }
                return allowed;
            case "145° Kabelabgang":
                return portCompability.HasFlag(DriveControllerPortCompability.Allow145);
            default:
                return false;
        }
    }

    private bool Is4X2(Plug plug)
    {
        // Plugs without a PlugLodePairs value count as not 4X2.
        return _productService.GetArticlePropertyValue(plug.Mlfb, "PlugLodePairs")?.ToString().Equals("4X2", StringComparison.OrdinalIgnoreCase)
            ?? false;
    }

    private ValueWithUnit CablePlugOutletType(Plug plug)
    {
        return _productService.GetArticlePropertyValue(plug.Mlfb, "CablePlugOutletType");
    }

    /// <summary>
    /// Resolve port compatability based on the interface name that is defined in the SI XML model.
    /// </summary>
    /// <remarks>
    /// Only these names are relevant: X150/x160, X130, x126. If the port does not have one of these interfaces we allow any connection for the port.
    /// </remarks>
    private DriveControllerPortCompability ResolveCompability(Port forPort)
    {
        NetworkInterface networkInterface = NetworkHelper.GetNetworkInterface(_solutionGraph, forPort);
        // Matching ignores case, so "X130" and "x130" are treated alike. A missing interface also
        // resolves to AllowAll.
        switch (networkInterface?.Name.ToLower())
        {
            case "x150":
            case "x160":
                return DriveControllerPortCompability.Allow145;
            case "x130":
                // X130 admits 145° plugs and 180° plugs of the 4X2 kind only; 90° plugs and 180°
                // non-4X2 plugs are rejected.
                return DriveControllerPortCompability.Allow145 | DriveControllerPortCompability.Allow1804X2;
            case "x126":
                return DriveControllerPortCompability.AllowSpecificProfibus;
            default:
                return DriveControllerPortCompability.AllowAll;
        }
    }

    private bool IsRelevantForFilter(Article article)
    {
        return _productService.IsMemberOfArticleGroup(article.Mlfb, "Cpu");
    }

    private Article ArticleOfPort(Port port)
    {
        NetworkInterface networkInterface = NetworkHelper.GetNetworkInterface(_solutionGraph, port);
        return NetworkHelper.GetArticleForNetworkInterface(_solutionGraph, networkInterface);
    }
}
