/*
 * Builds a name for a new element inside a group from a translated text. The names of the group's
 * direct devices and subgroups are passed to ModelHelper.CreateElementName as the names already
 * taken.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Helper;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.PluginWrappers;

internal class PluginNameService : INameService
{
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IPluginTextProvider _pluginTextProvider;

    public PluginNameService(IPluginTextProvider pluginTextProvider,
                             ILocaleAppComponent localeAppComponent)
    {
        _pluginTextProvider = pluginTextProvider;
        _localeAppComponent = localeAppComponent;
    }

    public string CreateName(IGroup group, string textId)
    {
        ArgumentNullException.ThrowIfNull(group, nameof(group));
        ArgumentNullException.ThrowIfNull(textId, nameof(textId));

        IEnumerable<IDevice> devices = group.GetDevices();
        IEnumerable<IGroup> groups = group.GetGroups();

        // The set merges device and subgroup names, so a name used by both counts once.
        HashSet<string> existingNames = new(devices.Select(pc => pc.GetName()).Concat(groups.Select(x => x.GetName())));
        string translatedText = _pluginTextProvider.GetText(textId, _localeAppComponent.CurrentCulture);
        // If the translation for the current culture is null or empty, the raw text id is used as
        // the base name.
        string preformedText = string.IsNullOrEmpty(translatedText) ? textId : translatedText;

        return ModelHelper.CreateElementName(existingNames, "{0}_{1}", preformedText, false);
    }
}
