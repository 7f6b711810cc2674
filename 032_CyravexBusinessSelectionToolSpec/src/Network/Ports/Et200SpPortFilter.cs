using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Specific.Network.Ports;

class Et200SpPortFilter : DefaultPortFilter
{
    private ISolutionGraph _solutionGraph;
    private IProductService _productService;

    public Et200SpPortFilter(ISolutionGraph solutionGraph, IProductService productService) : base(solutionGraph)
    {
        _solutionGraph = solutionGraph;
        _productService = productService;
    }

    /// <summary>
    /// The base filter runs first, and the ET200 SP rule only narrows that result further.
    /// </summary>
    public override IEnumerable<Cable> FilterCables(IEnumerable<Cable> cables, Port toBePluggedInPort)
    {
        var baseResult = base.FilterCables(cables, toBePluggedInPort);

        // --------------
        // <filter only for device type "ET200 SP"
        // --------------
        if (ShouldFilter(toBePluggedInPort))
        {
            // Removes the same cable order number that DriveControllerPortFilter removes.
            return baseResult.Where(IsFcRj45);
        }
        // --------------
        // filter only for device type "ET200 SP"
        // --------------/>

        return baseResult;
    }

    // allow plugging of everything BUT the FC L180 to FC R180 cable here
    private static bool IsFcRj45(Cable cable)
    {
        return cable.Mlfb != "6XV1871-5BH10";
    }

    private bool ShouldFilter(Port toBePluggedInPort)
    {
        // the device that holds the port we want to connect to the cable
        Device device = Device(toBePluggedInPort);
        // Without a device, the port is left unfiltered.
        if (device == null)
        {
            return false;
        }

        // Only the interface modules across all plugged racks are considered, and the list is
        // materialised so it can be enumerated twice.
        var interfaceModules = device.GetArticlesAllPluggedInRacks<Module>(_solutionGraph).Where(IsIm).ToList();

        // 1.) if a cpu is plugged in  our device, don't filter
        if (interfaceModules.Any(IsCpu))
        {
            return false;
        }

        // ok, we found an im in our device and no cpu at all

        // 2.) if an xr-j45 is plugged into the im, filter
        return interfaceModules.SelectMany(up => up.GetAccessories(_solutionGraph)).Where(IsXrJ45).Any();
    }

    private static bool IsXrJ45(Article article)
    {
        return article.Mlfb == "6ES7193-6AR00-0AA0";
    }

    private bool IsCpu(Article article)
    {
        return _productService.IsMemberOfArticleGroup(article.Mlfb, "Cpu");
    }

    private bool IsIm(Article article)
    {
        return _productService.IsMemberOfArticleGroup(article.Mlfb, "Interfacemodule");
    }
}
