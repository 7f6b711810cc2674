// QuadatoExportPropertyCollector: the ECAD (Quadato) export values that each plug-in supplies for one identifiable of
// the solution, grouped by the plug-in's assembly (missing from the first commit; the property viewer shows them).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.Plugin.TstEcad;
using Cyravex.Shared.TstEcad;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.QuadatoExportPropertiesViewer;

public class QuadatoExportPropertyCollector
{
    private readonly Plugin.IPluginRepository _pluginRepository;
    private readonly Plugin.IPluginGraphAccessorFactory _graphAccessorFactory;

    public QuadatoExportPropertyCollector(Plugin.IPluginRepository pluginRepository, Plugin.IPluginGraphAccessorFactory graphAccessorFactory)
    {
        _pluginRepository = pluginRepository;
        _graphAccessorFactory = graphAccessorFactory;
    }

    /// <summary>
    /// Per plug-in assembly, every export property for which one of its providers gives a value (null values are left out).
    /// </summary>
    public IEnumerable<(Assembly Plugin, IEnumerable<(EcadExportProperty Property, ValueWithUnit Value)> Properties)> GetPropertiesByPlugin(Identifiable identifiable)
    {
        var accessor = _graphAccessorFactory.CreateAccessor(identifiable);
        var allProperties = System.Enum.GetValues(typeof(EcadExportProperty)).Cast<EcadExportProperty>().ToList();

        foreach (var group in _pluginRepository.GetQuadatoExportDataProviders().GroupBy(provider => provider.GetType().Assembly))
        {
            var values = allProperties
                .SelectMany(property => group.Select(provider => (property, Value: Provide(provider, property, accessor))))
                .Where(entry => entry.Value != null && entry.Value.IsNull is false)
                .Select(entry => (entry.property, entry.Value))
                .ToList();

            if (values.Any())
            {
                yield return (group.Key, values);
            }
        }
    }

    private static ValueWithUnit Provide(IQuadatoExportDataProvider provider, EcadExportProperty property, IReadOnlyAccessor accessor)
    {
        return accessor switch
        {
            IReadOnlyExtensibleGroup group => provider.Provide(property, group),
            IReadOnlyDevice device => provider.Provide(property, device),
            IReadOnlyArticle article => provider.Provide(property, article),
            IReadOnlyNetworkInterface networkInterface => provider.Provide(property, networkInterface),
            IReadOnlyNetworkPort port => provider.Provide(property, port),
            _ => null
        };
    }
}
