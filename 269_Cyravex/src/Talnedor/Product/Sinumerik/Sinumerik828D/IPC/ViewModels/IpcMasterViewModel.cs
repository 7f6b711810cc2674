/*
 * Manages the IPC selection for a Sinumerik 828D configuration. It keeps two lists. The catalog
 * list is loaded once from an embedded JSON resource and filtered by the selected MCU's basic
 * device type and the search text. The configured list is rebuilt from the update handler's IPC
 * model. The add, duplicate, edit and delete commands each end in SaveIpcs, which writes the whole
 * configured list back to the model, reselects default software articles and completes a
 * transaction. Accessory choices pass through a modal popup seeded from the catalog entry with the
 * same MLFB, and UpdatedExternally refreshes both lists from the shared state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Text;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.IPC;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.IPC;
using Cyravex.Talnedor.Product.Sinumerik.Core.Views;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.BasicDevice;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Software.ViewModels;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.IPC.ViewModels;

internal class IpcMasterViewModel : Core.ViewModels.MasterViewModelBase
{
    private readonly ISinumerikPopupService _sinumerikPopupService;
    private readonly IDialogService _dialogService;
    private readonly ITextProvider<string> _textProvider;
    private readonly ICommercialService _commercialService;
    private readonly ITechnicalCompareService _technicalCompareService;
    private readonly IGenericJsonLoader _jsonLoader;
    private readonly IPopupService _popupService;
    private readonly IUpdateHandler _updateHandler;
    private readonly ILocalizationService _localization;
    private readonly ISinumerik828DDataProvider _dataProvider;
    private Core.Model.ArticleListMode _articleListMode;
    /// <summary>
    /// Full catalog, assigned once in the constructor. UpdateAvailableIpcs filters a copy of it, so
    /// MLFB lookups elsewhere always see every loaded entry. Those lookups use First, which throws
    /// if an MLFB is missing from the catalog.
    /// </summary>
    private readonly List<IpcWithAccessories> _availableIpcs;
    private string? _searchText;

    /// <summary>
    /// Used only by SaveIpcs, to pick default software articles after the IPC list changes.
    /// </summary>
    private readonly SelectionLogic _softwareSelectionLogic;

    public ObservableCollection<IpcViewModel> AvailableIpcs { get; } = [];
    public ObservableCollection<IpcViewModel> ConfiguredIpcs { get; } = [];

    public IpcMasterViewModel(
        IUpdateHandler updateHandler,
        ILocalizationService localization, ISinumerik828DDataProvider dataProvider, IPopupService popupService,
        ISinumerikPopupService sinumerikPopupService,
        IDialogService dialogService, ITextProvider<string> textProvider,
        ICommercialService commercialService,
        ITechnicalCompareService technicalCompareService,
        IGenericJsonLoader jsonLoader)
    {
        _updateHandler = updateHandler;
        _localization = localization;
        _dataProvider = dataProvider;
        _popupService = popupService;
        _sinumerikPopupService = sinumerikPopupService;
        _dialogService = dialogService;
        _textProvider = textProvider;
        _commercialService = commercialService;
        _technicalCompareService = technicalCompareService;
        _jsonLoader = jsonLoader;
        // The first list already contains all available IPCs so we don't need to keep
        // references to the generated IpcListItems.
        _availableIpcs = jsonLoader.LoadItems<IpcWithAccessories>(
            "Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.IPC.Structure.IPC.json");
        // Starts in catalog mode; ToggleComparisonMode switches between this mode and technical
        // comparison.
        _articleListMode = Core.Model.ArticleListMode.OpenCatalog;
        _softwareSelectionLogic = new SelectionLogic();

        AddIpcCommand = new DelegateCommand<IpcViewModel>(AddIpc);
        DeleteIpcCommand = new DelegateCommand<IpcViewModel>(DeleteIpc);
        DuplicateIpcCommand = new DelegateCommand<IpcViewModel>(DuplicateIpc);
        EditIpcCommand = new DelegateCommand<IpcViewModel>(EditIpc);
        ShowInfoCommand = new DelegateCommand<IpcViewModel>(ShowInfo);
        CompareSelectedItemsCommand = new DelegateCommand(CompareSelectedItems);
        ToggleComparisonModeCommand = new DelegateCommand(ToggleComparisonMode);
    }

    public ICommand AddIpcCommand { get; }

    public Core.Model.ArticleListMode ArticleListMode
    {
        get { return _articleListMode; }
        set
        {
            _articleListMode = value;
            OnPropertyChanged(nameof(ArticleListMode));
        }
    }

    public ICommand CompareSelectedItemsCommand { get; }

    public ICommand DeleteIpcCommand { get; }
    public ICommand DuplicateIpcCommand { get; }

    public ICommand EditIpcCommand { get; }

    /// <summary>
    /// Always true; SaveIpcs still raises a change notification for it after every save.
    /// </summary>
    public bool CanAddIpc
    {
        get { return true; }
    }

    public string SearchText
    {
        set
        {
            // Skips the catalog rebuild when the value is unchanged. Setting null when the field
            // is already null returns here too, even though the getter reports an empty string.
            if (_searchText == value) return;
            _searchText = value;
            OnPropertyChanged(nameof(SearchText));
            UpdateAvailableIpcs();
        }
        get { return _searchText ?? string.Empty; }
    }

    public ICommand ShowInfoCommand { get; }
    public ICommand ToggleComparisonModeCommand { get; }

    /// <summary>
    /// Intentionally empty; the lists are refreshed through UpdatedExternally.
    /// </summary>
    public override void Update()
    {
    }

    public override void UpdatedExternally()
    {
        // Rebuilds the catalog list for the current search text and MCU; the loop below does not
        // depend on it.
        UpdateAvailableIpcs();

        ConfiguredIpcs.Clear();
        foreach (var ipc in _updateHandler.GetIpcModel().Ipcs)
        {
            var ipcListItem = new IpcListItem(ipc.Mlfb);
            // Matches by MLFB against the full loaded catalog, so the search text and the current
            // MCU do not hide a configured IPC.
            var accessoriesAvailable = _availableIpcs.First(availableIpc => availableIpc.Mlfb == ipc.Mlfb).Accessories.Count > 0;
            // Takes the accessories from the stored model, but takes the accessoriesAvailable flag
            // from the catalog entry.
            var ipcViewModel = new IpcViewModel(_localization, ipcListItem, ipc.Id, 
                ipc.Accessories.Select(a => new IpcAccessoryItem(a)), 
                accessoriesAvailable, ipc.HasIntegratedPanel); 
            ConfiguredIpcs.Add(ipcViewModel);
        }
    }

    /// <summary>
    /// A null value means no MCU is chosen yet; UpdateAvailableIpcs relies on this to skip
    /// filtering.
    /// </summary>
    private string? SelectedMcu => _updateHandler.GetFilterModel828D().SelectedPpu;


    /// <summary>
    /// Duplicate gives the clone a new Guid in place of the catalog entry's empty id. The clone's
    /// accessories are then cleared, so the popup opens with nothing preselected. On cancel the
    /// popup returns that same cleared collection, so the new IPC gets no accessories.
    /// </summary>
    private void AddIpc(IpcViewModel ipc)
    {
        var clone = Duplicate(ipc);
        clone.Accessories.Clear();
        
        var accessories = ConfigureAccessoriesInCatalogPopup(clone);
        clone.Accessories.AddRange(accessories);
            
        ConfiguredIpcs.Add(clone);

        SaveIpcs();
    }

    private void CompareSelectedItems()
    {
        // The comparison only includes catalog items whose IsSelected flag is set. The popup model
        // is disposed once ShowArticleComparison returns.
        using var popupModel = new CompareWrapperViewModel(
            AvailableIpcs.Where(c => c.IsSelected).Select(c => new Business.SelectionTool.Model.CatalogItem(c.Mlfb, c.Text.Name, "M", "Article", null, true)),
            _dialogService, _popupService, _textProvider, _commercialService, _technicalCompareService);
        _sinumerikPopupService.ShowArticleComparison(popupModel);
    }

    private IEnumerable<IpcAccessoryViewModel> ConfigureAccessoriesInCatalogPopup(IpcViewModel ipcFilter)
    {
        // Builds one accessory view model per catalog accessory of the IPC's MLFB. Each one is
        // marked selected when the IPC already has an accessory with the same MLFB.
        var originalCatalogProperties =
            _availableIpcs.First(p => p.Mlfb == ipcFilter.Mlfb).Accessories.Select(a => new IpcAccessoryItem(a))
                .Select(a => new IpcAccessoryViewModel(_localization, a)).ToList();
        foreach (var ipcAccessory in originalCatalogProperties)
            ipcAccessory.IsSelected =
                ipcFilter.Accessories.Any(a => a.Mlfb == ipcAccessory.Mlfb);
        // only show popup if there are actual variants
        if (originalCatalogProperties.Count > 0)
        {
            var popupVm = new AccessorySelectionPopupControlViewModel(originalCatalogProperties, _dialogService, _popupService);
            // The result is treated as cancelled when it is null or when its state is anything
            // other than Ok.
            var popupResult = _popupService.ShowModal<AccessorySelectionPopupControl>(popupVm);
            // cancel => return originally set ipc variants
            if (popupResult == null || popupResult.ResultState != PopupCloseStates.Ok)
                return ipcFilter.Accessories;
        }
        // only mlfbs with a count of >0 or that are selected
        return originalCatalogProperties.Where(cpa => cpa.Count > 0 || cpa.IsSelected);
    }

    /// <summary>
    /// Keeps only each accessory's MLFB, so accessory counts are not written to the model.
    /// </summary>
    private static IpcHelper ConvertToModel(IpcViewModel vm)
    {
        return new IpcHelper
        {
            Mlfb = vm.Mlfb, HasIntegratedPanel = vm.HasIntegratedPanel,
            Accessories = vm.Accessories.Select(x => x.Mlfb).ToList(), Id = vm.Id
        };
    }

    private void DeleteIpc(IpcViewModel ipc)
    {
        // If the user does not acknowledge the warning, the list and the model stay unchanged.
        if (!_sinumerikPopupService.RequestDeleteAcknowledgement("SinumerikDeleteIpcWarning"))
        {
            return;
        }

        // Removal uses the view model instance passed in by the command binding.
        ConfiguredIpcs.Remove(ipc);
        SaveIpcs();
    }
    
    private IpcViewModel Duplicate(IpcViewModel ipc)
    {
            // The new Guid makes the copy a separate configured entry. Accessories are rebuilt
            // from their MLFBs, so the copy does not share accessory view models with the source,
            // while the list item itself is shared.
            var clone = new IpcViewModel(_localization, ipc.Item, Guid.NewGuid(), ipc.Accessories.Select(a=>new IpcAccessoryItem(a.Mlfb)), ipc.AccessoriesAvailable, ipc.HasIntegratedPanel);
        return clone;
    }

    private void DuplicateIpc(IpcViewModel selectedIpc)
    {
        var clone = Duplicate(selectedIpc);        
        ConfiguredIpcs.Add(clone);
        SaveIpcs();
    }

    private void EditIpc(IpcViewModel selectedIpc)
    {
        // ToList must run before Clear. On cancel, the popup returns selectedIpc.Accessories
        // itself, and clearing it first would wipe the accessories the user meant to keep.
        List<IpcAccessoryViewModel> accessories = ConfigureAccessoriesInCatalogPopup(selectedIpc).ToList();
        selectedIpc.Accessories.Clear();
        selectedIpc.Accessories.AddRange(accessories);

        SaveIpcs();
    }

    private IEnumerable<string> FilterItems(IEnumerable<string> mlfbs)
    {
        // A new filter is created on each call and applied with the current SearchText.
        var articleFilter = new ArticleFilter(_dataProvider);
        return articleFilter.FilterItems(mlfbs, SearchText);
    }

    /// <summary>
    /// Writes the model first, then derives the software defaults for the currently selected PPU,
    /// then hands both models to TransactionCompleted together.
    /// </summary>
    private void SaveIpcs()
    {
        var model = _updateHandler.GetIpcModel();
        // Replaces the model's whole IPC list with the configured view models in their current
        // order.
        model.Ipcs = ConfiguredIpcs.Select(ConvertToModel).ToList();
        OnPropertyChanged(nameof(CanAddIpc));

        var filterSoftwareModel = _updateHandler.GetFilterModel828D();
        var availableSoftwareFilters = _dataProvider.GetAvailableSoftwareFilters(filterSoftwareModel.SelectedPpu);
        var softwareList = new SoftwareList(filterSoftwareModel, _dataProvider, availableSoftwareFilters);
        // Union drops items that appear in both sequences, using their default equality.
        var allSoftwareItems = softwareList.ValuesWithCount.Union(softwareList.Values);
        // Updates filterSoftwareModel so the default software articles match the new IPC
        // configuration.
        _softwareSelectionLogic.SelectDefaultSoftwareArticles(filterSoftwareModel, allSoftwareItems);

        _updateHandler.TransactionCompleted(model, filterSoftwareModel);
    }

    private void ShowInfo(IpcViewModel ipc)
    {
        InformationHelper.ShowArticlePopup(ipc.Mlfb, false, _dialogService, _popupService);
    }

    private void ToggleComparisonMode()
    {
        // Flips between the two modes; the setter raises the change notification.
        ArticleListMode = ArticleListMode == Core.Model.ArticleListMode.OpenCatalog
            ? Core.Model.ArticleListMode.TechnicalComparison
            : Core.Model.ArticleListMode.OpenCatalog;
    }

    private void UpdateAvailableIpcs()
    {
        var selectedPpu = SelectedMcu;
        // With no MCU the method returns before clearing, so AvailableIpcs keeps its previous
        // contents.
        if (selectedPpu == null)
        {
            return;
        }
        AvailableIpcs.Clear();
        // Works on a copy so that RemoveAll does not remove entries from the loaded catalog.
        var ipcs = _availableIpcs.ToList();
        var basicDeviceType = BasicDeviceTypeHelper.GetTypeOfMcu(_jsonLoader, selectedPpu);
        // filter out ipcs based on mcu
        ipcs.RemoveAll(m => !m.ForBasicDeviceTypes.Contains(basicDeviceType)); // only show ipcs matching mcu


        // filter based on filter state
        if(!string.IsNullOrEmpty(SearchText))
        {
            // A set gives fast membership checks, and the Where keeps the catalog's original
            // order.
            var filtered = FilterItems(ipcs.Select(p => p.Mlfb)).ToHashSet();
            ipcs = ipcs.Where(p => filtered.Contains(p.Mlfb)).ToList();
        }

        // create viewmodel based on available ipcs
        foreach (var ipc in ipcs)
        {
            // difference is the empty id
            var ipcListItem = new IpcListItem(ipc.Mlfb);
            // Catalog entries list every accessory of the catalog IPC and report accessories as
            // available whenever that list is not empty.
            var ipcViewModel = new IpcViewModel(_localization, ipcListItem, Guid.Empty,
                ipc.Accessories.Select(a => new IpcAccessoryItem(a)),
                ipc.Accessories.Count > 0, ipc.HasIntegratedPanel);
            AvailableIpcs.Add(ipcViewModel);
        }
    }
}
