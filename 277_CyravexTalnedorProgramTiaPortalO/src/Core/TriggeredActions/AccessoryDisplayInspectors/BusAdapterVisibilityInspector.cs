/*
 * Decides whether the bus adapter option is shown for a device type by comparing two counts over
 * the interface modules of interest. One count is the bus adapters already plugged into those
 * modules in the local solution graph. The other is the number of modules whose accessory
 * structure offers at least one bus adapter. The option stays hidden when there are no articles of
 * interest or when the two counts are equal.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions.AccessoryDisplayInspectors;

internal class BusAdapterVisibilityInspector : VisibilityInspector
{
    public BusAdapterVisibilityInspector(ServiceWrapper serviceWrapper)
        : base(serviceWrapper)
    {
    }

    protected override IEnumerable<Article> FilterArticles(IEnumerable<Article> articles)
    {
        return ServiceWrapper.FilterIms(articles);
    }

    /// <summary>
    /// Lazily yields each module that needs an adapter: its accessory type reader must report an
    /// accessory structure, and the articles listed there must include at least one bus adapter.
    /// Modules without an accessory structure are skipped.
    /// </summary>
    private IEnumerable<Article> GetNecessaryBusAdapter(IEnumerable<Article> interfaceModules)
    {
        foreach (var im in interfaceModules)
        {
            var accessoryTypeReader = ServiceWrapper.AccessoryTypeService.GetAccessoryTypeReader(im.Mlfb);
            if (accessoryTypeReader.HasAccessoryStructure)
            {
                var accessories = accessoryTypeReader.GetArticles().Select(p => new Article(p.Mlfb));
                if (ServiceWrapper.FilterBusAdapter(accessories).Any())
                {
                    yield return im;
                }
            }
        }
    }

    private IEnumerable<Article> GetPluggedInBusAdapter(IEnumerable<Article> ims)
    {
        // A module can carry more than one accessory, so this counts adapters, not modules.
        var plugInBusAdapterAccessories = ims.SelectMany(im => im.GetAccessories(ServiceWrapper.LocalSolutionGraph));
        return ServiceWrapper.FilterBusAdapter(plugInBusAdapterAccessories).ToList();
    }

    public override bool ShouldBeDisplayed(string deviceTypeId)
    {
        var articles = GetArticlesOfInterest(deviceTypeId);
        if (!articles.Any())
        {
            return false;
        }

        var pluggedIn = GetPluggedInBusAdapter(articles);
        var necessary = GetNecessaryBusAdapter(articles);
        // Example: three modules need an adapter and two adapters are plugged in, so 2 != 3 and
        // the option is shown. Only totals are compared, not which module holds which adapter.
        return !(pluggedIn.Count() == necessary.Count());
    }
}
