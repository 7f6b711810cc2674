/*
 * Exposes one nullable rack item as a bindable property, so a bound view refreshes when a
 * different item is assigned.
 */
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RackItems;
public class RackItemSidebarDetailsViewModel : BindableBase, IViewModel
{
    #region Fields

    private RackItemViewModel? _rackItem;

    #endregion

    #region Properties

    public RackItemViewModel? RackItem
    {
        get => this._rackItem;
        // SetProperty raises PropertyChanged only when the new value differs, so reassigning the
        // same item triggers no update.
        set => SetProperty(ref _rackItem, value);
    }

    #endregion

    #region IViewModel implementation

    /// <inheritdoc cref="IViewModel.Initialize"/>
    public void Initialize()
    {
    }

    /// <inheritdoc cref="IViewModel.Deinitialize"/>
    public void Deinitialize()
    {
    }

    #endregion
}
