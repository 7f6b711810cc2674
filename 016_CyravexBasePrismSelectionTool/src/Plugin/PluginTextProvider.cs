/*
 * Passes each plugin text request for an id and culture straight to the plugin repository, with no
 * caching or fallback of its own.
 */
using System.Globalization;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

internal class PluginTextProvider : IPluginTextProvider
{
    public PluginTextProvider(IPluginRepository pluginRepository)
    {
        _pluginRepository = pluginRepository;
    }

    public string GetText(string textId, CultureInfo culture)
    {
        return _pluginRepository.GetText(textId, culture);
    }

    private readonly IPluginRepository _pluginRepository;
}
