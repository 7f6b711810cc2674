/*
 * Holds one swappable master view model for a module and decides from the current selection
 * whether the module is shown. The Content setter raises a change notification only when a
 * different instance is assigned. Refresh and Reset run the base step first and then forward to
 * the current content. Reset also drops the content afterwards. Visibility needs the selection to
 * be a Device that the injected predicate accepts.
 */
using Cyravex.Base.Windows.Prism;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core;

internal class MasterContainerViewModel : ModuleViewModelBase, IHideableModule
{
    /// <summary>
    /// Supplied by the creator, so each container can apply its own device rule; it is only
    /// consulted once the selection is known to be a Device.
    /// </summary>
    private readonly Func<Device, bool> _isVisible;
    private MasterViewModelBase? _content;

    public MasterContainerViewModel(string moduleNameId, Func<Device, bool> isVisible)
        : base(moduleNameId)
        => _isVisible = isVisible;

    public MasterViewModelBase? Content
    {
        get => _content;
        set
        {
            if (_content == value)
            {
                return;
            }

            _content = value;
            OnPropertyChanged();
        }
    }

    public override void Refresh()
    {
        base.Refresh();
        Content?.Refresh();
    }

    public override void Reset()
    {
        base.Reset();
        Content?.Reset();
        // Cleared only after its own Reset has run, so the old content resets before the reference
        // is dropped and listeners are told Content changed.
        Content = null;
    }

    public bool IsModuleVisible(Identifiable? selectedBusinessItem)
    {
        var device = selectedBusinessItem as Device;
        // A null selection or a non-Device selection hides the module without calling the
        // predicate.
        return device != null && _isVisible(device);
    }
}
