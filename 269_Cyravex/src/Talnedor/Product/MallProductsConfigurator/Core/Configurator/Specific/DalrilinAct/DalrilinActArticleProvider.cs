/*
 * Lists a device's articles in one of two ways, depending on whether unplugged Rack articles exist
 * in the solution graph. Without racks it returns the device's modules and accessories. With racks
 * it returns only the modules plugged into those racks, in rack order.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.DalrilinAct;

/// <summary>
/// Chooses which articles are listed for a DALRILIN ACT device, depending on whether it has racks.
/// </summary>
internal sealed class DalrilinActArticleProvider : IArticleProvider
{
    private readonly ISolutionGraph _solutionGraph;

    public DalrilinActArticleProvider(ISolutionGraph solutionGraph)
    {
        _solutionGraph = solutionGraph;
    }

    public IEnumerable<Article> GetArticles(Device fromDevice)
    {
        // Sorted by graph position and materialised, so the Count check below and the later
        // SelectMany both use the same ordered set.
        var racks = fromDevice.GetArticlesUnplugged<Rack>(_solutionGraph)
            .OrderBy(r => r.GetPosition(_solutionGraph))
            .ToList();

        // Only a device with no racks falls back to the module and accessory list. A device with
        // racks but nothing plugged in yields an empty sequence.
        if (racks.Count == 0)
        {
            return fromDevice.GetArticlesUnpluggedWithOrderOnly<Article>(_solutionGraph, true)
                .Where(a => a is Module or Accessory);
        }

        // Evaluated lazily, so GetPluggedModules is called only when the caller enumerates. The
        // modules come out rack by rack in the sorted order.
        var pluggedModules = racks.SelectMany(r => r.GetPluggedModules(_solutionGraph));

        return pluggedModules;
    }
}
