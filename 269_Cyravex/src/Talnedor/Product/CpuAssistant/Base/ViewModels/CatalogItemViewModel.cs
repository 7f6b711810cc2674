/*
 * Wraps one catalog CPU entry for a selectable list, exposing article data, safety flags, load
 * figures and a status, most of them read through the core on each access. Selecting the item,
 * either through IsSelected or by confirming the load details popup, opens the accessories chooser
 * modally. The CPU is placed in the rack only if that chooser closes successfully, and deselecting
 * removes the plugged CPU. The load summary is fetched once at construction, and Refresh
 * re-announces the properties that depend on rack and device state.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Collections.ObjectModel;
using Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels.Popups;
using Cyravex.Talnedor.Product.CpuAssistant.Base.Views.Popups;
using Cyravex.Talnedor.Product.CpuAssistant.Core;
using Cyravex.Talnedor.Product.CpuAssistant.Core.ValueObjects;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels;

internal class CatalogItemViewModel : ViewModelBase
{
    private readonly ICpuAssistantCore _core;
    internal readonly ICatalogItem CatalogItem;
    private bool _isCompareItem;
    private readonly IDialogService _dialogService;
    public CatalogItemViewModel(ICatalogItem catalogItem, ICpuAssistantCore core, IDialogService dialogService)
    {
        _dialogService = dialogService;
        CatalogItem    = catalogItem;
        _core          = core;

        ShowInfoCommand        = new DelegateCommand(OnShowInfoCommand);
        ShowLoadDetailsCommand = new AsyncCommand(OnShowLoadDetailsCommandExecuteAsync);

        // Runs after the commands are built and guarantees LoadsSummary is never null, because a
        // null summary from the core becomes an empty dictionary.
        LoadsSummaries();
    }

    public string ArticleNumber => CatalogItem?.Mlfb;

    public string ArticleText
    {
        get
        {
            // Returns null when there is no article number, no current device or no product type,
            // since the text lookup needs all three.
            if (string.IsNullOrEmpty(ArticleNumber) ||
                null == _core.CurrentDevice         ||
                string.IsNullOrEmpty(_core.CurrentDevice.ProductType))
                return null;

            return _core?.ProductService?.GetArticleText(ArticleNumber, _core.CultureService.CurrentCulture,
                _core.CurrentDevice.ProductType);
        }
    }

    public string DisableText
        => _core.TryGetLocalizedDisableText(CatalogItem);

    public bool IsCompareItem
    {
        get => _isCompareItem;
        set
        {
            _isCompareItem = value;
            OnPropertyChanged(nameof(IsCompareItem));
        }
    }

    public bool IsEnabled => CatalogItem.IsEnabled;

    public bool IsFailsafe
        => _core.ProductService
                .GetArticlePropertyValue(ArticleNumber, "IsFailsafe")
                .AsBool();

    public bool IsSil3
        => _core.ProductService
                .GetArticlePropertyValue(ArticleNumber, "SafetyIntegrityLevel")
                .AsString()
                .Contains("SIL 3");

    public bool IsSiplus
        => _core.ProductService.IsMemberOfArticleGroup(ArticleNumber, "Siplus");

    public bool IsSelected
    {
        get => _core.IsPlacedInRack(CatalogItem);
        set
        {
            // Clearing the flag removes the CPU only when it is placed, and setting it always goes
            // through the accessories chooser, even if the CPU is already placed.
            if (!value && IsSelected)
                _core.RemovePluggedCpu();
            else if (value)
                PlaceInRack();

            // Raised in every case so the binding reads the getter again; if the chooser was
            // canceled, the getter still reports the real rack state and the checkbox reverts.
            OnPropertyChanged(nameof(IsSelected));
        }
    }

    public bool IsSearchable => CatalogItem.IsSearchable;

    public ObservableDictionary<string, double> LoadsSummary { get; private set; }

    public double TotalLoad
        => LoadsSummary.FirstOrDefault().Value;

    public string SearchText { get; set; }

    public DelegateCommand ShowInfoCommand { get; }

    public AsyncCommand ShowLoadDetailsCommand { get; set; }

    public string State
        => (CatalogItem as CatalogItem)?.ColorStatus;

    public bool IsStateRed => State == "Red";

    private void LoadsSummaries()
    {
        var temp = _core.GetLoadsSummary(CatalogItem);
        LoadsSummary = temp ?? new ObservableDictionary<string, double>();
    }

    private AccessoriesSelection GetAccessoires(out bool accessorySelectionCanceled)
    {
        return OpenAccessoiresChooser(out accessorySelectionCanceled);
    }

    private void OnShowInfoCommand()
    {
        _core.ShowInformation(CatalogItem);
    }

    private async Task OnShowLoadDetailsCommandExecuteAsync()
    {
        var vm = new LoadsViewModel(CatalogItem, _core);
        await vm.InitializeAsync();

        var resultLoadPopup = _core.PopupService?.ShowModal<LoadsPopup>(vm);
        // A missing popup service or any close other than Successful leaves the rack unchanged.
        if (resultLoadPopup ==  null || resultLoadPopup.ResultState != PopupCloseStates.Successful)
            return;
        
        PlaceInRack();
    }

    private AccessoriesSelection OpenAccessoiresChooser(out bool accessorySelectionCanceled)
    {
        var chooserViewModel = new AccessoriesChooserViewModel(CatalogItem, _core, _dialogService);

        var resultAccessoires = _core.PopupService?.ShowModal<AccessoriesChooserView>(chooserViewModel);
        // Disposed as soon as the modal call returns, before its result is inspected.
        chooserViewModel.Dispose();
        // A null popup service produces a null result and is reported as a cancel.
        if (resultAccessoires == null || resultAccessoires.ResultState != PopupCloseStates.Successful)
        {
            accessorySelectionCanceled = true;
            return null;
        }

        accessorySelectionCanceled = false;
        // A successful close can still yield null here if ResultInfos is not an
        // AccessoriesSelection, and that null is passed on to the core.
        return resultAccessoires.ResultInfos as AccessoriesSelection;
    }

    private void PlaceInRack()
    {
        var accessoires = GetAccessoires(out bool accessorySelectionCanceled);
        if (accessorySelectionCanceled)
            return;

        _core.PlacedInRack(CatalogItem, accessoires);
    }

    public override void Refresh()
    {
        base.Refresh();

        // Announces the properties whose values depend on rack placement, enablement and the
        // current device, so bindings read them again.
        OnPropertyChanged(nameof(IsSelected));
        OnPropertyChanged(nameof(IsEnabled));
        OnPropertyChanged(nameof(ArticleText));
        OnPropertyChanged(nameof(DisableText));
    }
}
