/*
 * Navigates by target id, by target id within a module, or to a plugin sub-module.
 */
using Cyravex.Plugin;

namespace Desktop.Common.UI.Frontend;

public interface ISizerNavigationService
{
    void Navigate(string targetId, string moduleId);

    void Navigate(string targetId);

    void Navigate(PluginSubModule module);
}
