/*
 * Exposes a custom command definition for binding: Command passes the definition's command
 * straight through, and Text is looked up from the plugin text provider by the definition's text
 * id.
 */
using System.Windows.Input;
using Cyravex.Plugin;
using Cyravex.Windows.Prism;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.ViewModels;

public class AdditionalActionViewModel : ViewModelBase
{
    private readonly CustomCommandDefinition _customCommandDefinition;

    public AdditionalActionViewModel(CustomCommandDefinition customCommandDefinition)
    {
        _customCommandDefinition = customCommandDefinition;
    }

    public ICommand Command => _customCommandDefinition.Command;
    /// <summary>
    /// Resolved on every read, using the locale component's current culture at that moment.
    /// </summary>
    public string? Text => ServiceLocator.Current.GetInstance<IPluginTextProvider>()
        .GetText(_customCommandDefinition.TextId,
            ServiceLocator.Current.GetInstance<Base.Locale.ILocaleAppComponent>().CurrentCulture);
}
