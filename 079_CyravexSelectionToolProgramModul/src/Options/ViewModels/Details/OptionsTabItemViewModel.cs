/*
 * Base class for every options tab. The constructor resolves shared services from the service
 * locator into internal fields that subclasses use directly. It keeps LocalizedHeader in step with
 * the current culture by looking Header up in the text provider, once at construction and again on
 * every CultureChanged event. Reset removes that subscription, so a tab that has been reset stops
 * following culture changes.
 */
namespace Cyravex.SelectionTool.Program.Modules.Options.ViewModels.Details;

using System.Diagnostics.CodeAnalysis;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Base.Services;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Windows.Prism;

/// <summary>
/// The services held in these fields are only referenced by the tab, not owned, so the tab does not
/// dispose them.
/// </summary>
[SuppressMessage("Microsoft.Usage", "CA2213: DisposableFieldsShouldBeDisposed",
    Justification = "use API map source saves the reference of the mapSource object but don't get ownership.")]
public class OptionsTabItemViewModel : ViewModelBase
{
    internal IAppSettings AppSettings;
    internal ICommercialService CommercialService;
    internal IEditionsService EditionsService;
    internal ILocaleAppComponent LocaleAppComponent;
    internal IPluginRepository PluginRepository;
    internal IShortcutService ShortcutService;
    internal ITextProvider<string> TextProvider;
    private string _localizedHeader;

    /// <summary>
    /// Header is a text key. All services must be resolved before SetHeaderText runs, because it
    /// reads TextProvider.
    /// </summary>
    protected OptionsTabItemViewModel(string header)
    {
        Header = header;
        TextProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
        AppSettings = ServiceLocator.Current.GetInstance<IAppSettings>();
        LocaleAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
        EditionsService = ServiceLocator.Current.GetInstance<IEditionsService>();
        CommercialService = ServiceLocator.Current.GetInstance<ICommercialService>();
        ShortcutService = ServiceLocator.Current.GetInstance<IShortcutService>();
        PluginRepository = ServiceLocator.Current.GetInstance<IPluginRepository>();

        LocaleAppComponent.CultureChanged += OnCultureChanged;

        SetHeaderText();
    }

    public string Header { get; }

    public string LocalizedHeader
    {
        get => _localizedHeader;
        set
        {
            _localizedHeader = value;
            RaisePropertyChanged(nameof(LocalizedHeader));
        }
    }

    /// <summary>
    /// Built from the unlocalised key, so the automation id stays the same when the language
    /// changes.
    /// </summary>
    public string AutomationId => $"tab_{Header}";

    private void OnCultureChanged(object sender, Base.Locale.CultureEventArgs cultureEventArgs)
    {
        SetHeaderText();
    }

    public override void Reset()
    {
        base.Reset();
        LocaleAppComponent.CultureChanged -= OnCultureChanged;
    }

    private void SetHeaderText()
    {
        LocalizedHeader = TextProvider.GetText(Header);
    }
}
