/*
 * Produces rule icons for plugins. An accessor or an id is resolved to an Identifiable in the
 * solution graph, the icon size is translated through the Size lookup, and both are handed to
 * RuleIconFactory.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.Plugin.Wpf.Controls;
using static Cyravex.Plugin.Wpf.Converters.Lookup;
using Cyravex.Plugin.Wpf.Services;
using Cyravex.Windows.Controls.Icons;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

internal class PluginRuleIconViewer : IRuleIconViewer
{
    public PluginRuleIconViewer(IGraphAccessorServices graphAccessor)
    {
        _graphAccessor = graphAccessor;
    }

    /// <summary>
    /// Only the accessor's Id is used; the object itself is looked up again in the graph.
    /// </summary>
    public object GetIcon(IReadOnlyAccessor accessor, IconSize size)
    {
        ArgumentNullException.ThrowIfNull(accessor);
        IconSizes iconTargetSize = GetIconTargetSize(size);
        Identifiable? identifiable = _graphAccessor.SolutionGraph.GetIdentifiable<Identifiable>(accessor.Id);
        return RuleIconFactory.Create(identifiable, iconTargetSize);
    }

    public object GetIcon(string id, IconSize size)
    {
        if (string.IsNullOrEmpty(id))
        {
            throw new ArgumentNullException(nameof(id));
        }

        IconSizes iconTargetSize = GetIconTargetSize(size);
        Identifiable? identifiable = _graphAccessor.SolutionGraph.GetIdentifiable<Identifiable>(id);
        return RuleIconFactory.Create(identifiable, iconTargetSize);
    }

    /// <summary>
    /// A size missing from the Size lookup yields default(IconSizes) instead of an error.
    /// </summary>
    private static IconSizes GetIconTargetSize(IconSize size)
    {
        Size.TryGetValue(size, out IconSizes iconTargetSize);
        return iconTargetSize;
    }

    private readonly IGraphAccessorServices _graphAccessor;
}
