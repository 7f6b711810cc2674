/*
 * Presents one plugin module icon for one module: it exposes the icon's image and tooltip, mirrors
 * its count, and forwards clicks to the icon together with the module.
 */
using Cyravex.Plugin;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.ModularDeviceConfigurator2.ViewModels.Configurator.Details;

public class PluginModuleIconViewModel : ViewModelBase
{
    private readonly PluginModuleIcon _pluginModuleIcon;
    private int _count;

    public PluginModuleIconViewModel(PluginModuleIcon pluginModuleIcon, IReadOnlyArticle module)
    {
        Count = pluginModuleIcon.Count;
        _pluginModuleIcon = pluginModuleIcon;
        Module = module;
        // Count is read back after IconClicked so that a count changed by the click reaches the
        // view. The setter raises a change only when the value differs.
        OnClickedCommand = new DelegateCommand(() =>
        {
            pluginModuleIcon.IconClicked(module);
            Count = pluginModuleIcon.Count;
        });
    }

    public object IconSource => _pluginModuleIcon.IconSource;

    public int Count
    {
        get => _count;
        set
        {
            if (_count == value)
                return;

            _count = value;
            OnPropertyChanged(nameof(Count));
        }
    }

    public IReadOnlyArticle Module { get; }

    public string TooltipText => _pluginModuleIcon.TooltipText;

    public DelegateCommand OnClickedCommand { get; }
}
