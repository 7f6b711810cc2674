/*
 * Presents a catalog as a browsable tree and keeps one selected view model at a time. Every
 * navigation, incoming message or pre-selection builds a view model through ViewModelFactory and
 * assigns it to SelectedCatalogItem, whose setter passes it through RefreshCatalogItem.
 * RefreshCatalogItem either returns the item to show or ends browsing by raising CatalogFinished
 * with a CatalogResult; in that case the current selection stays. Messages from the shared
 * messenger are matched against this presenter's meta infos or root id, and messages for other
 * catalogs are ignored. ShowPopup hosts the presenter in a modal popup and returns the result it
 * closes with, and Dispose undoes the constructor's three subscriptions.
 */
using Cyravex.Business.SelectionTool.Constants;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SmartAssistant.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SmartAssistant.Views;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Filters;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Popups;
using Cyravex.Base.SelectionTool.EventTracking;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Logging;
using Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels;

/// <summary>
///     This top-´level ViewModel enables the presentation and navigation through catalogs and their devices.
/// </summary>
internal class MasterViewModel : ViewModelBase, ICatalogPresenter
{
    /// <summary>
    /// Filter options captured from the last folder that a SelectCatalogItemsMessage navigated away
    /// from, used with _searchText and _index by RecordFilterForDeviceCreation. It stays null until
    /// such a folder had a decision graph or configuration wizard filter.
    /// </summary>
    List<FilterOptionViewModel> _filterOptions;
    int _index;
    private readonly IMessenger _messenger;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
    private readonly IGroupService _groupService;
    private readonly ICatalogInfosService _catalogInfosService;
    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IStatisticsService _statisticsService;
    private readonly IUserSelectionService _userSelectionService;
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly IInfoWaitingPopUpService _waitingPopUpService;
    private readonly IDeviceFactoryService _deviceFactoryService;
    /// <summary>
    /// Per-catalog settings: root, navigation bar, edit mode, pre-selection and accessory handling.
    /// The same object is the token that OnCreationByFilterMessage compares by reference. Dispose
    /// sets it to null, after which the null-conditional properties fall back to their defaults.
    /// </summary>
    private CatalogMetaInfos _metaInfos;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;
    private readonly IProductService _productService;
    private string _searchText;
    /// <summary>
    /// Backing field of SelectedCatalogItem. The presenter disposes this view model when the setter
    /// replaces it and again in Dispose.
    /// </summary>
    private CatalogItemViewModel _selectedCatalogItem;
    private readonly Cyravex.Base.SelectionTool.Settings.IAppSettings _settings;
    private readonly ITextProvider<string> _textProvider;
    private readonly ICommercialService _commercialService;
    private readonly ITechnicalCompareService _technicalCompareService;
    private readonly IFeatureService _featureService;
    private readonly ITextAppComponent _textAppComponent;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IConfigurationWizardService _configurationWizardService;

    #region public API

    /// <summary>
    /// Falls back to tabs when no meta infos are set, for example after Dispose.
    /// </summary>
    public CatalogConstants.NavigationBars NavigationBar => _metaInfos?.NavigationBar ?? CatalogConstants.NavigationBars.Tabs;

    /// <summary>
    /// Services are only stored here and handed on to the view models built later. The feature
    /// service comes from the static FeatureFlags.Service, not from a parameter. Init runs last
    /// because it reads every field to build the first view model.
    /// </summary>
    public MasterViewModel(CatalogMetaInfos metaInfos, IDialogService dialogService, IPopupService popupService, IProductService productService, ITextAppComponent textAppComponent, ILocaleAppComponent localeAppComponent,
        Cyravex.Base.SelectionTool.Settings.IAppSettings appSettings, ITextProvider<string> textProvider,
        ICommercialService commercialService,
        ITechnicalCompareService technicalCompareService, IMessenger messenger, ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness, IGroupService groupService,
        ICatalogInfosService catalogInfosService, IAccessoryTypeService accessoryTypeService, IStatisticsService statisticsService, IUserSelectionService userSelectionService,
        IChangeTrackingService changeTrackingService, IInfoWaitingPopUpService waitingPopUpService, IDeviceFactoryService deviceFactoryService,
        IConfigurationWizardService configurationWizardService)
    {
        _metaInfos = metaInfos;
        _dialogService = dialogService;
        _popupService = popupService;
        SelectNavigationCommand = new DelegateCommand<ICatalogItem>(OnSelectNavigationCommandExecute, CanExecuteSelectNavigationCommand);
        // The command can run only while the meta infos allow the smart assistant button. When
        // meta infos are missing, ShowSmartSorting counts as true.
        OpenSmartAssistantPopup = new DelegateCommand(OnOpenSmartAssistantPopupExecute, () => ShowSmartAssistantButton);

        _messenger = messenger;
        _messenger.Subscribe<SelectCatalogItemsMessage>(OnSelectCatalogItemsMessage);
        _messenger.Subscribe<CreationByFilterMessage>(OnCreationByFilterMessage);
        _messenger.Subscribe<CreateCatalogItemMessage>(OnCreateCatalogItemMessage);

        _solutionGraph = solutionGraph;
        _stateMachineClientBusiness = stateMachineClientBusiness;
        _accessoryTypeService = accessoryTypeService;
        _groupService = groupService;
        _productService = productService;
        _catalogInfosService = catalogInfosService;
        _settings = appSettings;
        _textProvider = textProvider;
        _commercialService = commercialService;
        _technicalCompareService = technicalCompareService;
        _statisticsService = statisticsService;
        _userSelectionService = userSelectionService;
        _changeTrackingService = changeTrackingService;
        _deviceFactoryService = deviceFactoryService;
        _localeAppComponent = localeAppComponent;
        _waitingPopUpService = waitingPopUpService;
        _featureService = FeatureFlags.Service;
        _textAppComponent = textAppComponent;
        _configurationWizardService = configurationWizardService;
        Init();
    }

    #endregion

    #region public properties

    /// <summary>
    ///     list of navigation tree (RootCatalogItem ==> current item)
    /// </summary>
    public ObservableCollection<ICatalogItem> NavigationLevels
    {
        get
        {
            // A new collection is built on every read. The view therefore only sees a changed path
            // after the NavigationLevels notification that the SelectedCatalogItem setter raises.
            if (SelectedCatalogItem == null)
            {
                return new ObservableCollection<ICatalogItem>();
            }

            return new ObservableCollection<ICatalogItem>(CatalogHelper.GetNavigationTree(SelectedCatalogItem.CatalogItem));
        }
    }

    public DelegateCommand OpenSmartAssistantPopup { get; private set; }

    /// <summary>
    ///     returns the root item for the catalog
    /// </summary>
    internal ICatalogItem RootItem => _metaInfos?.Catalog?.Root;

    /// <summary>
    ///     catalog item as node of the catalog structure
    /// </summary>
    public CatalogItemViewModel SelectedCatalogItem
    {
        get => _selectedCatalogItem;
        set
        {
            // RefreshCatalogItem returns null when it finished the catalog instead of showing the
            // value. The current item then stays selected and is not disposed.
            var item = RefreshCatalogItem(value);
            if (item != null)
            {
                if (_selectedCatalogItem != null)
                {
                    _selectedCatalogItem.Dispose();
                    _selectedCatalogItem = null;
                }
                _selectedCatalogItem = item;
            }

            // Runs even when the new value was rejected, so the item that is still current is
            // notified again.
            _selectedCatalogItem?.OnSelected();

            RaisePropertyChanged(nameof(SelectedCatalogItem));
            // after setting a new CatalogItem the collection has to be refreshed
            RaisePropertyChanged(nameof(NavigationLevels));

            // CanExecuteSelectNavigationCommand reads NavigationLevels, which has just changed.
            RefreshCommands();
        }
    }

    public DelegateCommand<ICatalogItem> SelectNavigationCommand { get; private set; }

    public bool ShowSmartAssistantButton => _metaInfos?.ShowSmartSorting ?? true;

    public bool IsSmartAssistantActive => _settings.UseSmartSorting;

    #endregion

    #region event- and delegate-section

    /// <summary>
    /// The handler receives the final item together with accessories, multiplier and graph path
    /// values, or a creation-by-filter delegate instead.
    /// </summary>
    public event Action<CatalogResult> CatalogFinished;

    #endregion

    #region public methodes

    /// <summary>
    /// _metaInfos is cleared before the selected item is disposed, so properties that read meta
    /// infos return their defaults from then on. The last step drops the reference directly rather
    /// than through the setter, which would run RefreshCatalogItem.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        UnregistCommands();

        _messenger.Unsubscribe<SelectCatalogItemsMessage>(OnSelectCatalogItemsMessage);
        _messenger.Unsubscribe<CreationByFilterMessage>(OnCreationByFilterMessage);
        _messenger.Unsubscribe<CreateCatalogItemMessage>(OnCreateCatalogItemMessage);

        _metaInfos = null;
        SelectedCatalogItem?.Dispose();
        _selectedCatalogItem = null;
    }

    #endregion

    #region private methodes

    /// <summary>
    /// Init needs non-null meta infos, because PreSelectItem is read without a null check. It
    /// selects the root first through the setter, so a root that RefreshCatalogItem treats as final
    /// raises CatalogFinished during construction.
    /// </summary>
    private void Init()
    {
        SelectedCatalogItem = ViewModelFactory.GetInstance(RootItem, _metaInfos, _dialogService, _popupService, _productService, _textAppComponent, _localeAppComponent, _settings, _textProvider, _messenger, _solutionGraph,
            _stateMachineClientBusiness, _commercialService, _technicalCompareService, _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService,
            _waitingPopUpService, _deviceFactoryService);

        // pre select item?
        PreSelectCatalogItem(RootItem, _metaInfos.PreSelectItem);
    }

    /// <summary>
    /// Finishes with the message's item, no accessories and the default multiplier. Unlike the
    /// other two handlers, it does not compare a token, so every subscribed presenter finishes.
    /// </summary>
    private void OnCreateCatalogItemMessage(CreateCatalogItemMessage message) => RaiseCatalogFinished(message.CatalogItem, Array.Empty<CatalogItem>());

    private void OnCreationByFilterMessage(CreationByFilterMessage message)
    {
        ArgumentNullException.ThrowIfNull(message, nameof(message));

        // The check is by reference, so only messages tagged with this presenter's own meta infos
        // object are handled.
        if (message.Token != _metaInfos) return;
        if (message.Sender is not CatalogItemViewModel viewModel) return;

        // Only the item and the delegate are filled in; Accessories, Multiplier and
        // AccessoriesGraphPathValues keep CatalogResult's defaults.
        var result = new CatalogResult
        {
            FinalCatalogItem = viewModel.CatalogItem,
            CreationByFilter = message.CreationByFilterFunc
        };

        CatalogFinished?.Invoke(result);
    }

    private void OnOpenSmartAssistantPopupExecute()
    {
        // The assistant view model is disposed when the modal popup returns. The active flag is
        // then re-announced so the view reads UseSmartSorting again.
        using var assistant = new SmartAssistantViewModel();
        _popupService?.ShowModal<SmartAssistantPopup>(assistant);
        RaisePropertyChanged(nameof(IsSmartAssistantActive));
    }

    private void OnSelectCatalogItemsMessage(SelectCatalogItemsMessage message)
    {
        ArgumentNullException.ThrowIfNull(message, nameof(message));

        // Unlike the creation-by-filter handler, this one matches by root id. A different meta
        // infos object for the same catalog root is therefore accepted.
        var root = (message.Token as CatalogMetaInfos)?.Catalog?.Root;

        if (root == null) return;
        if (root.Id != RootItem.Id) return;

        // The token checks come first, so a missing item throws only for messages addressed to
        // this catalog.
        if (message.CatalogItem == null) throw new CatalogPresenterException("value of property 'CatalogItem' is not set.");

        // Before a folder is left, its filter options, search text and selected child index are
        // stored for tracking. For other filter kinds, _filterOptions keeps its earlier value, and
        // the three fields stay unchanged when the selection is not a folder.
        if (SelectedCatalogItem is FolderViewModel folder)
        {
            var filterPresenterViewModel = folder.Filter?.FilterContent;
            if (filterPresenterViewModel is DecisionGraphFilterViewModel decision)
            {
                _filterOptions = decision.FilterOptions.ToList();
            }
            else if (filterPresenterViewModel is ConfigurationWizardBarViewModel configurationWizardBar)
            {
                _filterOptions = configurationWizardBar.FilterOptions.ToList();
            }

            _searchText = SelectedCatalogItem.SearchText;
            _index = SelectedCatalogItem.SelectedChildIndex;
        }

        // Assigning through the setter means an article or leaf item may finish the catalog
        // instead of being shown.
        SelectedCatalogItem = ViewModelFactory.GetInstance(message.CatalogItem, _metaInfos, _dialogService, _popupService, _productService, _textAppComponent, _localeAppComponent, _settings, _textProvider, _messenger,
            _solutionGraph, _stateMachineClientBusiness, _commercialService, _technicalCompareService, _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService,
            _changeTrackingService, _waitingPopUpService, _deviceFactoryService);
    }

    private void OnSelectNavigationCommandExecute(ICatalogItem catalogItem)
    {
        // The setter also disposes the previous item when it is replaced, so a view model may
        // receive Dispose twice here. An item that the setter keeps is not disposed.
        var previous = SelectedCatalogItem;
        SelectedCatalogItem = ViewModelFactory.GetInstance(catalogItem, _metaInfos, _dialogService, _popupService, _productService, _textAppComponent, _localeAppComponent, _settings, _textProvider, _messenger,
            _solutionGraph,
            _stateMachineClientBusiness, _commercialService, _technicalCompareService, _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService,
            _waitingPopUpService, _deviceFactoryService);
        if (!ReferenceEquals(previous, SelectedCatalogItem)) previous?.Dispose();
    }

    private bool CanExecuteSelectNavigationCommand(ICatalogItem catalogItem)
    {
        if (catalogItem == null) return false;

        // Without DisableNavigationToRootParents, every non-null item may be navigated to.
        if (_metaInfos is not { DisableNavigationToRootParents: true }) return true;

        // Only path entries at or after the catalog root are allowed. For example, with the path
        // [A, Root, B], Root has index 1, so A at 0 is refused and B at 2 is allowed. An item
        // outside the path has index -1 and is refused, unless the root is also missing, since -1
        // >= -1.
        var rootItemIndex = NavigationLevels.IndexOf(RootItem);
        return NavigationLevels.IndexOf(catalogItem) >= rootItemIndex;
    }

    /// <summary>
    ///     continue to navigate to catalog item (product) and selecting it
    /// </summary>
    /// <param name="rootItem"></param>
    /// <param name="preSelectItem">item (product) id</param>
    private void PreSelectCatalogItem(ICatalogItem rootItem, string preSelectItem)
    {
        // Throws for a null root even when no pre-selection is requested.
        ArgumentNullException.ThrowIfNull(rootItem, nameof(rootItem));

        #region pre(check / select)

        if (string.IsNullOrEmpty(preSelectItem)) return;

        // Searches for the id below the root's underlying item. A miss only logs a warning, and
        // the root stays selected.
        var item = _productService.TryFindCatalogItem(preSelectItem, null, rootItem.Item);

        if (item == null)
        {
            GLog.Warning($"catalog item could not found.(Pre-SelectItem: {preSelectItem}, Catalog-Root: {rootItem.Id}|{rootItem.Position})", this);
            return;
        }

        #endregion

        // EditMode decides where the pre-selection leads; None keeps the root selected.
        switch (_metaInfos.EditMode)
        {
            case CatalogConstants.EditModes.None:
                break;

            case CatalogConstants.EditModes.CatalogItem:

                // Grouping ancestors are skipped, so a product opens in its nearest parent that is
                // not a grouping. For example, Folder > Grouping > Grouping > Product opens
                // Folder. The loop requires every grouping ancestor to have a parent.
                var parent = item.ParentCatalogItem;
                while (parent.CatalogItemType == "Grouping")
                    parent = parent.ParentCatalogItem;

                // A folder opens itself, and any other item opens that parent, where the product
                // is then highlighted among the descendants.
                SelectedCatalogItem = item.IsFolder
                    ? ViewModelFactory.GetInstance(item, _metaInfos, _dialogService, _popupService, _productService, _textAppComponent, _localeAppComponent, _settings, _textProvider, _messenger, _solutionGraph, _stateMachineClientBusiness,
                        _commercialService, _technicalCompareService, _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService, _waitingPopUpService,
                        _deviceFactoryService)
                    : ViewModelFactory.GetInstance(parent, _metaInfos, _dialogService, _popupService, _productService, _textAppComponent, _localeAppComponent, _settings, _textProvider, _messenger, _solutionGraph, _stateMachineClientBusiness,
                        _commercialService, _technicalCompareService, _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService, _waitingPopUpService,
                        _deviceFactoryService);

                // highlight item in catalog tree (without selection)
                SelectedCatalogItem.Children.DepthFlatten(child => child.Children).FirstOrDefault(p => p?.CatalogItem?.Id == item.Id)?.HighlightSelection();

                break;

            case CatalogConstants.EditModes.Accessories:

                // In accessories mode, the found item itself is opened, with its parent link
                // cleared first.
                item.ParentCatalogItem = null;
                SelectedCatalogItem =
                    ViewModelFactory.GetInstance(item, _metaInfos, _dialogService, _popupService, _productService, _textAppComponent, _localeAppComponent, _settings, _textProvider, _messenger, _solutionGraph, _stateMachineClientBusiness,
                        _commercialService, _technicalCompareService, _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService, _waitingPopUpService,
                        _deviceFactoryService);

                break;
        }
    }

    /// <summary>
    /// Builds the result handed to CatalogFinished. A missing multiplier becomes a new Multiplier,
    /// and missing graph path values become an empty list, so handlers never receive null for those
    /// two.
    /// </summary>
    private void RaiseCatalogFinished(ICatalogItem catalogItem, IEnumerable<CatalogItem> accessories, Multiplier multiplier = null,
        IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> accessoriesGraphPathValues = null)
    {
        ArgumentNullException.ThrowIfNull(catalogItem, nameof(catalogItem));
        multiplier ??= new Multiplier();

        #region pre(check / select)

        // A multiplier below 1 is refused; for example, 0.5 throws, while 1 or 3 pass.
        if (multiplier.Value.AsDouble() < 1)
        {
            throw new CatalogPresenterException($"parameter '{nameof(multiplier)}' is less than '1' (Value: {multiplier})");
        }

        #endregion

        var result = new CatalogResult
        {
            FinalCatalogItem = catalogItem,
            Accessories = accessories,
            Multiplier = multiplier,
            AccessoriesGraphPathValues = accessoriesGraphPathValues ?? new List<KeyValuePair<string, IScalarTypeDictionary<string, object>>>()
        };

        CatalogFinished?.Invoke(result);
    }

    /// <summary>
    /// Reports the remembered filters, search text and child index for the created device, and
    /// skips items without an id. activeFilters is null when no folder filter has been captured
    /// yet.
    /// </summary>
    private void RecordFilterForDeviceCreation(ICatalogItem catalogItem)
    {
        if (string.IsNullOrEmpty(catalogItem?.Id))
            return;

        var activeFilters = _filterOptions?.Select(filterOption => filterOption.Option).ToList();
        TrackingHelper.TrackActiveFiltersOnDeviceCreation(_statisticsService, activeFilters, catalogItem.Id, _searchText, _index);
    }

    /// <summary>
    /// Decides what a freshly built view model becomes. Null means CatalogFinished was raised and
    /// the setter must keep the current item; otherwise it returns the item to show, which may
    /// differ from the one passed in. The sub catalog is loaded first because the checks below read
    /// Children.
    /// </summary>
    private CatalogItemViewModel RefreshCatalogItem(CatalogItemViewModel catalogItem)
    {
        if (catalogItem == null) return null;

        catalogItem.LoadSubCatalog();

        // With the assistant feature in its default mode, the PlantConfigurations family is not
        // browsed. Its first child finishes the catalog at once, and an empty family is shown as
        // it is.
        if (_featureService.GetMode(CpdAssistantFeature.Instance) == CpdAssistantFeature.DefaultMode && catalogItem is DeviceFamilyViewModel { CatalogItem.Id: "PlantConfigurations" } plantConfigurations)
        {
            var child = plantConfigurations.Children.FirstOrDefault();
            if (child is null)
            {
                return plantConfigurations;
            }

            RaiseCatalogFinished(child.CatalogItem, new List<CatalogItem>());
            return null;
        }

        // With accessories enabled, an article is shown inside an accessories view model. If the
        // accessories view is already selected, choosing an article again finishes with that
        // view's current accessories, multiplier and graph values.
        if (catalogItem is ArticleViewModel && _metaInfos.WithAccessories)
        {
            AccessoriesViewModel accessoryItem;
            if (SelectedCatalogItem is AccessoriesViewModel old)
            {
                accessoryItem = old;
                RaiseCatalogFinished(accessoryItem.CatalogItem, accessoryItem.Accessories, accessoryItem.CurrentMultiplier, accessoryItem.AccessoriesGraphPathValues);
                return null;
            }

            accessoryItem = new AccessoriesViewModel(catalogItem.CatalogItem, _metaInfos, _dialogService, _popupService, _productService, _textAppComponent, _localeAppComponent, _settings, _textProvider, _messenger, _solutionGraph,
                _stateMachineClientBusiness, _commercialService, _technicalCompareService, _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService, _waitingPopUpService, _deviceFactoryService,
                _configurationWizardService);

            // When the accessory choice is already made automatically, the view is never shown and
            // the catalog finishes at once.
            if (accessoryItem.IsAutoSelected)
            {
                RaiseCatalogFinished(accessoryItem.CatalogItem, accessoryItem.Accessories, accessoryItem.CurrentMultiplier, accessoryItem.AccessoriesGraphPathValues);
                return null;
            }

            return accessoryItem;
        }

        // A leaf finishes the catalog: it has no directly selectable children, is not a folder,
        // and its type is neither Configurator nor ConfiguratorItem. The filter state is tracked
        // before the result is raised.
        if (!catalogItem.Children.Any(child => child.IsDirectSelectable) && !catalogItem.IsFolder && catalogItem.CatalogItem?.CatalogItemType != "Configurator" &&
            catalogItem.CatalogItem?.CatalogItemType != "ConfiguratorItem")
        {
            RecordFilterForDeviceCreation(catalogItem.CatalogItem);
            RaiseCatalogFinished(catalogItem.CatalogItem, new List<CatalogItem>());
            return null;
        }

        return catalogItem;
    }

    private void RefreshCommands() => SelectNavigationCommand?.RaiseCanExecuteChanged();

    /// <summary>
    /// Hosts this presenter modally through a wrapper view model and waits until it closes. An
    /// empty title id becomes HardwareCatalog and a missing view type becomes CatalogPopup. Cancel
    /// and Error both return null, and Error is also logged; any other state returns ResultInfos as
    /// CatalogResult, or null if it holds something else.
    /// </summary>
    public CatalogResult ShowPopup(string popupTitleId = null, Type catalogPopupViewType = null)
    {
        if (string.IsNullOrEmpty(popupTitleId)) popupTitleId = "HardwareCatalog";
        if (null == catalogPopupViewType) catalogPopupViewType = typeof(CatalogPopup);

        var popupVM = new PopupServiceWrapperViewModel(popupTitleId, this, _textAppComponent);

        var result = _popupService.ShowModal(popupVM, catalogPopupViewType);

        switch (result.ResultState)
        {
            case PopupCloseStates.Cancel:
                return null;

            case PopupCloseStates.Error:
                GLog.Error(this, new CatalogPresenterException($"show catalog in popup failed. Look at inner exception: {result.ResultInfos}"));
                return null;
        }

        return result.ResultInfos as CatalogResult;
    }

    /// <summary>
    /// After the command is cleared, RefreshCommands does nothing.
    /// </summary>
    private void UnregistCommands() => SelectNavigationCommand = null;

    #endregion
}
