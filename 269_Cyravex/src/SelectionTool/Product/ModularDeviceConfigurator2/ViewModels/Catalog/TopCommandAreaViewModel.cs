/*
 * Backs the catalog's top command area: a search popup, an article multiplier popup for the
 * selected items, and a toggle for the technical compare popup. It tracks the core's selected
 * catalog items. Each selection change, and any popup close, re-evaluates the commands and
 * switches compare off. The multiplier button is hidden for one product type, decided once at
 * construction.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Catalog;

public class TopCommandAreaViewModel : MdcBaseViewModel
{
    private ConfiguratorCore _core;
    private bool _multiplierButtonVisible = true;
    private IEnumerable<CatalogItem> _selectedCatalogItems;
    private bool _showCompare;

    /// <summary>
    /// MultiplierButtonVisible raises no change notification, so the value set here during
    /// construction is the one the view sees.
    /// </summary>
    public TopCommandAreaViewModel(ConfiguratorCore core)
    {
        _core = core;
            RegistCommands();
            RegistEvents();

        var device = _core.CurrentDevice;

        if (device != null && device.ProductType == "DALRILIN_3RB2")
        {
            _multiplierButtonVisible = false;
        }
    }

    public DelegateCommand ArticleMultiplierCommand { get; private set; }
    public DelegateCommand SearchCommand { get; private set; }

    public bool MultiplierButtonVisible
    {
        get => _multiplierButtonVisible;
        private set => _multiplierButtonVisible = value;
    }

    /// <summary>
    /// A set to the same value returns at once. The field is updated before the popup is opened or
    /// closed, so a nested set to the same value during that call stops at the guard.
    /// </summary>
    public bool ShowCompare
    {
        get => _showCompare;
        set
        {
            if (_showCompare == value)
            {
                return;
            }

            _showCompare = value;
            if (_showCompare)
            {
                ConfiguratorLayoutHelper.RaiseOpenInfoPopup(PopupTypes.TechnicalCompare, PopupAreas.Full, _selectedCatalogItems);
            }
            else
            {
                ConfiguratorLayoutHelper.RaiseCloseInfoPopup(PopupTypes.TechnicalCompare, _selectedCatalogItems);
            }

            RaisePropertyChanged(nameof(ShowCompare));
        }
    }

    /// <summary>
    /// UnregistEvents must run while _core is still set, because it skips detaching when the core
    /// is null.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        UnregistEvents();
        UnregistCommands();
        _core = null;
        _selectedCatalogItems = null;
    }

    /// <summary>
    /// Enabled only for a non-empty selection that contains at least one article; Execute repeats
    /// the same checks.
    /// </summary>
    private bool OnArticleMultiplierCommandCanExecute()
    {
        if (_selectedCatalogItems == null || !_selectedCatalogItems.Any())
        {
            return false;
        }

        if (_selectedCatalogItems.All(item => !item.IsArticle))
        {
            return false;
        }

        return true;
    }

    private void OnArticleMultiplierCommandExecute()
    {
        if (_selectedCatalogItems == null || !_selectedCatalogItems.Any())
        {
            return;
        }

        if (_selectedCatalogItems.All(item => !item.IsArticle))
        {
            return;
        }

        ConfiguratorLayoutHelper.RaiseOpenInfoPopup(PopupTypes.ArticleMultiplier, PopupAreas.TopRight, _selectedCatalogItems);
    }

    private void OnSearchCommandExecute()
    {
        // The search popup receives the core's current device, not the selection. This command has
        // no CanExecute, so it is always enabled.
        ConfiguratorLayoutHelper.RaiseOpenInfoPopup(PopupTypes.Search, PopupAreas.TopRight, _core.CurrentDevice);
    }

    private void OnSelectedCatalogItemsChanged(IEnumerable<CatalogItem> catalogItems)
    {
        _selectedCatalogItems = catalogItems;
        RefreshCommands();
    }

    /// <summary>
    /// Setting ShowCompare to false closes an open compare popup, so a new selection or a closed
    /// popup does not leave a stale compare view.
    /// </summary>
    private void RefreshCommands()
    {
        SearchCommand?.RaiseCanExecuteChanged();
        ArticleMultiplierCommand?.RaiseCanExecuteChanged();
        ShowCompare = false;
    }

    internal sealed override void RegistCommands()
    {
        ConfiguratorLayoutHelper.CloseInfoPopup += OnPopupClosed;

        this.SearchCommand = new DelegateCommand(OnSearchCommandExecute);
        this.ArticleMultiplierCommand = new DelegateCommand(OnArticleMultiplierCommandExecute, OnArticleMultiplierCommandCanExecute);
    }

    private void OnPopupClosed(PopupTypes arg1, object arg2)
    {
        RefreshCommands();
    }

    internal sealed override void RegistEvents()
    {
        if (_core != null)
        {
            _core.SelectedCatalogItemsChanged += OnSelectedCatalogItemsChanged;
        }
    }

    internal override void UnregistCommands()
    {
        ConfiguratorLayoutHelper.CloseInfoPopup -= OnPopupClosed;
        this.SearchCommand = null;
        this.ArticleMultiplierCommand = null;
    }

    internal override void UnregistEvents()
    {
        if (_core != null)
        {
            _core.SelectedCatalogItemsChanged -= OnSelectedCatalogItemsChanged;
        }
    }
}
