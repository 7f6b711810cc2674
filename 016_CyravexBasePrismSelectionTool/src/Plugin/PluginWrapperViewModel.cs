/*
 * Presents a plugin module as a hideable module view model. Its title is fetched in the current
 * culture, fetched again when the text changes, and becomes ModuleName, while visibility checks go
 * straight to the parent module.
 */
using System.ComponentModel;
using System.Globalization;
using Cyravex.Base.Locale;
using Cyravex.Base.Windows.Prism;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

public class PluginWrapperViewModel : ModuleViewModelBase, IHideableModule
{
    private readonly string _category;
    private readonly PluginModule _module;
    private INotifyPropertyChanged _wrappedContent;

    public PluginWrapperViewModel(PluginModule module, IHideableModule parentModule) : base(module.ModuleId, null, null)
    {
        _module = module;
        WrappedModule = parentModule;
        _category = module.Category;
        var culture = ServiceLocator.Current.GetInstance<ILocaleAppComponent>().CurrentCulture;
        ModuleName = TryGetTitle(culture);
    }

    /// <summary>
    /// Exceptions from the plugin's title lookup are logged as warnings and give null, so
    /// ModuleName becomes null rather than the caller failing.
    /// </summary>
    private string TryGetTitle(CultureInfo culture)
    {
        try
        {
            return _module.GetTitle(culture);
        }
        catch (Exception e)
        {
            GLog.Warning(e.Message, this);
            return null;
        }
    }

    /// <summary>
    /// A null category from the plugin falls back to the base class category.
    /// </summary>
    public override string Category => _category ?? base.Category;

    public INotifyPropertyChanged WrappedContent
    {
        get => _wrappedContent;
        set
        {
            // This compares references on the interface, so PropertyChanged is raised only when a
            // different object is assigned.
            if (_wrappedContent == value)
            {
                return;
            }

            _wrappedContent = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Das originale Hideable Module.
    /// </summary>
    public IHideableModule WrappedModule { get; }


    protected override void OnTextChanged(CultureInfo culture)
    {
        // The guard matters if the base class calls this override before the constructor body has
        // assigned _module.
        if (_module != null)
        {
            ModuleName = TryGetTitle(culture);
        }
    }

    public bool IsModuleVisible(Identifiable selectedBusinessItem) => WrappedModule.IsModuleVisible(selectedBusinessItem);
}
