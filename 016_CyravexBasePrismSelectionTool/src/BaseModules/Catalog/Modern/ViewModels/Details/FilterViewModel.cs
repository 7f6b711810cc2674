/*
 * Turns a catalog entry into a filter over a set of catalog items. At construction it reads the
 * filter type, name and visualization mode from the entry's product properties, and opening the
 * filter builds a matching FilterPresenterViewModel. Setting Open to true starts a background task
 * that builds or reuses the presenter. A continuation on the UI thread then either embeds it as
 * FilterContent (mode "Bar") or shows it in a modal popup (mode "Popup"), whose Ok result is
 * published as a CreationByFilterMessage. While a presenter is embedded, its change events drive
 * IsLoading and the Text label with the active filter count, and changes to FilterBaseCatalogItems
 * are pushed into decision-graph and plugin presenters.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details
{
    using Cyravex.Text;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
    using Cyravex.Base.Locale;
    using Cyravex.Windows.Prism.Popup;
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Threading.Tasks;
    using Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
    using Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Filters;
    using Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups;
    using Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Popups;
    using Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
    using Base.Prism.SelectionTool.Plugin;
    using Base.Services;
    using Base.SelectionTool.Settings;
    using Base.Text;
    using Base.Windows.Prism.Dialogs;
    using Base.Windows.Prism.Dialogs.InfoWaiting;
    using Business.SelectionTool.Model;
    using Business.SelectionTool.Services;
    using ComponentModel;
    using DesignPatterns;
    using Locale;
    using Logging;
    using Messaging;
    using Microsoft.Practices.Prism.Commands;
    using Text;
    using ValueObjects;

    internal class FilterViewModel : CatalogItemViewModel
    {
        #region Constants

        /// <summary>
        /// Text id of the label that Text shows while an embedded filter is open.
        /// </summary>
        private const string ActiveFilterTextId = "Catalog.Filter.ActiveFilter";

        #endregion Constants

        #region Fields

        private readonly IAppSettings _appSettings;
        private readonly ITextProvider<string> _textProvider;
        private readonly IMessenger _messenger;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;
        private readonly IGroupService _groupService;
        private readonly ICatalogInfosService _catalogInfosService;
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IStatisticsService _statisticsService;
        private readonly IUserSelectionService _userSelectionService;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        private readonly IDeviceFactoryService _deviceFactoryService;

        /// <summary>
        /// Items the filter works on. The collection is created lazily by FilterBaseCatalogItems.
        /// </summary>
        private ObservableCollection<CatalogItemViewModel> _filterBaseCatalogItems;
        /// <summary>
        /// The presenter currently embedded in the view. ApplyFilterPresenter sets it only in "Bar"
        /// mode, and CloseFilter clears it.
        /// </summary>
        private FilterPresenterViewModel _filterContent;
        private string _filterName;
        /// <summary>
        /// The presenter built by GetFilterPresenter. For the filter types that reuse it, it is
        /// kept across openings.
        /// </summary>
        private FilterPresenterViewModel _filterPresenter;
        private string _filterType;
        /// <summary>
        /// Cached visualization mode. "Bar" and "Popup" are the only values ApplyFilterPresenter
        /// accepts.
        /// </summary>
        private string _filterVisualizationMode;
        private bool _isLoading;
        /// <summary>
        /// Backing field for Open. InitialFilterBaseProperties writes it directly, which skips the
        /// setter's side effects.
        /// </summary>
        private bool _open;

        #endregion Fields

        #region Constructors

        public FilterViewModel(ICatalogItem catalogItem,
                               CatalogMetaInfos metaInfos,
                               IDialogService dialogService,
                               IPopupService popupService,
                               IProductService productService,
                               ITextAppComponent textAppComponent,
                               ILocaleAppComponent localeAppComponent,
                               IAppSettings appSettings,
                               ITextProvider<string> textProvider,
                               IMessenger messenger,
                               ISolutionGraph solutionGraph,
                               IStateMachineClientBusiness stateMachineClientBusiness,
                               ICommercialService commercialService,
                               ITechnicalCompareService technicalCompareService,
                               IGroupService groupService,
                               ICatalogInfosService catalogInfosService,
                               IAccessoryTypeService accessoryTypeService,
                               IStatisticsService statisticsService,
                               IUserSelectionService userSelectionService,
                               IChangeTrackingService changeTrackingService,
                               IInfoWaitingPopUpService waitingPopUpService,
                               IDeviceFactoryService deviceFactoryService)
            : base(catalogItem,
                   metaInfos,
                   dialogService,
                   popupService,
                   productService,
                   textAppComponent,
                   localeAppComponent,
                   appSettings,
                   textProvider,
                   messenger,
                   solutionGraph,
                   stateMachineClientBusiness,
                   commercialService,
                   technicalCompareService,
                   accessoryTypeService,
                   statisticsService,
                   userSelectionService,
                   changeTrackingService,
                   waitingPopUpService,
                   deviceFactoryService,
                   groupService,
                   catalogInfosService)
        {
            IsDirectSelectable = false;

            _appSettings = appSettings;
            _textProvider = textProvider;
            _messenger = messenger;
            _solutionGraph = solutionGraph;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
            _groupService = groupService;
            _catalogInfosService = catalogInfosService;
            _accessoryTypeService = accessoryTypeService;
            _statisticsService = statisticsService;
            _userSelectionService = userSelectionService;
            _changeTrackingService = changeTrackingService;
            _waitingPopUpService = waitingPopUpService;
            _deviceFactoryService = deviceFactoryService;

            // Runs before the CollectionChanged subscription below, so an initially active filter
            // is built from the collection as it stands at this point. Later changes reach the
            // presenter only through OnFilterBaseCatalogItemsChanged.
            InitialFilterBaseProperties();

            FilterBaseCatalogItems.CollectionChanged += OnFilterBaseCatalogItemsChanged;
        }

        #endregion Constructors

        #region Properties

        [SuppressMessage(
            "Reliability",
            "CA2000:Dispose objects before losing scope",
            Justification = "Is disposed at view type.")]
        public ObservableCollection<CatalogItemViewModel> FilterBaseCatalogItems
            => _filterBaseCatalogItems ?? (_filterBaseCatalogItems = new BatchedObservableCollection<CatalogItemViewModel>());

        public FilterPresenterViewModel FilterContent
        {
            get => _filterContent;

            // Text depends on FilterContent, so both notifications are raised.
            set
            {
                _filterContent = value;
                RaisePropertyChanged(nameof(FilterContent));
                RaisePropertyChanged(nameof(Text));
            }
        }

        public string FilterVisualizationMode
        {
            get
            {
                // Only a non-empty value is cached. A null or empty property value is fetched
                // again on every read and, when it reaches ApplyFilterPresenter, ends in the
                // default branch's exception.
                if (!string.IsNullOrEmpty(_filterVisualizationMode))
                {
                    return _filterVisualizationMode;
                }

                _filterVisualizationMode = ProductService.GetPropertyValueById(
                                                                  CatalogItem.Id,
                                                                  "FilterVisualizationStyle")
                                                         .AsString();
                return _filterVisualizationMode;
            }
        }

        public bool IsLoading
        {
            get => _isLoading;

            set
            {
                _isLoading = value;
                RaisePropertyChanged(nameof(IsLoading));
            }
        }

        public bool Open
        {
            get => _open;

            // Every assignment of true starts a new load, even when the filter is already open;
            // false detaches the embedded presenter. The field is set first, so the Text
            // notification raised inside CloseFilter already reads the closed state.
            set
            {
                _open = value;
                if (_open)
                {
                    OpenFilter();
                }
                else
                {
                    CloseFilter();
                }

                RaisePropertyChanged(nameof(Open));
            }
        }

        public DelegateCommand ResetCommand { get; set; }

        /// <summary>
        /// Example: with an embedded presenter whose ActiveFilterCount is 3, the label is the text
        /// for ActiveFilterTextId followed by " (3)". When the filter is closed, or in popup mode
        /// where there is no FilterContent, the base text is shown.
        /// </summary>
        public override string Text
        {
            get
            {
                if (!Open || FilterContent == null)
                {
                    return base.Text;
                }

                var activeFilterText = TextProvider.GetText(ActiveFilterTextId);
                return $"{activeFilterText} ({FilterContent.ActiveFilterCount})";
            }
        }

        #endregion Properties

        private void ApplyFilterPresenter(Task<FilterPresenterViewModel> taskResult)
        {
            // Cleared first so the loading indicator stops even when the load failed.
            IsLoading = false;

            // Exception is checked before Result because reading Result of a faulted task
            // rethrows. A failed build is logged and FilterContent is left unchanged.
            if (taskResult == null || taskResult.Exception != null || taskResult.Result == null)
            {
                GLog.Error(
                    this,
                    new CatalogPresenterException(
                        $"Content of filter could not load. Look at inner exception: {taskResult?.Exception}",
                        taskResult?.Exception));
                return;
            }

            ApplyFilterPresenter(taskResult.Result);
        }

        private void ApplyFilterPresenter(FilterPresenterViewModel filterPresenter)
        {
            if (filterPresenter == null)
            {
                return;
            }
            // Switches on the mode, so a null or empty mode also lands in default.
            switch (FilterVisualizationMode)
            {
                // Bar: the presenter becomes the embedded content and its two events are
                // subscribed; CloseFilter removes both handlers again.
                case "Bar":
                    FilterContent = filterPresenter;
                    FilterContent.FilterItemsChanged += OnFilterItemsChanged;
                    FilterContent.FilterItemsChanging += OnFilterItemsChanging;
                    break;
                // Popup: the presenter is shown modally inside a wrapper titled with the item text
                // and never becomes FilterContent.
                case "Popup":
                    var popupResult = PopupService?.ShowModal<FilterPopupView>(
                        new FilterWrapperViewModel(CatalogItem.Text, filterPresenter));

                    // No popup service, or a Cancel or Close result, resets Open, and that runs
                    // CloseFilter.
                    if ((popupResult == null) || popupResult.ResultState == PopupCloseStates.Cancel
                        || popupResult.ResultState == PopupCloseStates.Close)
                    {
                        Open = false;
                        break;
                    }

                    // On Ok, ResultInfos is forwarded as an Action, or as null if it is of another
                    // type.
                    if (popupResult?.ResultState == PopupCloseStates.Ok)
                    {
                        Messenger.Publish(
                            new CreationByFilterMessage(this, MetaInfos, popupResult.ResultInfos as Action));
                    }
                    else
                    {
                        // Reached for any close state other than Ok, Cancel and Close.
                        throw new NotImplementedException("Other filter-popup behavior is still unspecified.");
                    }

                    break;
                default:
                    throw new ArgumentOutOfRangeException(
                        nameof(FilterVisualizationMode),
                        FilterVisualizationMode,
                        "Invalid value of filter visualization mode (VALUE: " + FilterVisualizationMode + ")");
            }
        }

        /// <summary>
        /// The presenter is only detached here, not disposed, so a cached presenter can be shown
        /// again on the next open.
        /// </summary>
        private void CloseFilter()
        {
            if (FilterContent != null)
            {
                FilterContent.FilterItemsChanged -= OnFilterItemsChanged;
                FilterContent.FilterItemsChanging -= OnFilterItemsChanging;
            }

            FilterContent = null;
        }

        /// <summary>
        /// Releases the collection subscription and disposes both the embedded presenter and the
        /// cached one.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            FilterBaseCatalogItems.CollectionChanged -= OnFilterBaseCatalogItemsChanged;

            if (_filterContent != null)
            {
                _filterContent.FilterItemsChanged -= OnFilterItemsChanged;
                _filterContent.Dispose();
            }

            if (_filterPresenter  != null)
            {
                _filterPresenter.FilterItemsChanged -= OnFilterItemsChanged;
                _filterPresenter.Dispose();
            }
        }

        /// <summary>
        /// Called on a worker thread by OpenFilter and synchronously by
        /// InitialFilterBaseProperties. An exception thrown here faults the task and is logged by
        /// ApplyFilterPresenter(Task) in the first case, but propagates out of the constructor in
        /// the second.
        /// </summary>
        private FilterPresenterViewModel GetFilterPresenter()
        {
            switch (_filterType)
            {
                case "DeviceType":
                    if (_filterPresenter != null)
                    {
                        return _filterPresenter;
                    }

                    // Select is deferred: the projection reads FilterBaseCatalogItems when it is
                    // enumerated, not at this line.
                    _filterPresenter = new DecisionGraphFilterViewModel(
                        CatalogItem,
                        FilterBaseCatalogItems.Select(item => new CatalogFilterItem(item.CatalogItem)));
                    break;
                case "Assistant":
                    // Assistant presenters are reused only in "Bar" mode. In any other mode a new
                    // ConfigurationWizardAssistantViewModel is built on every open.
                    if (_filterPresenter != null && FilterVisualizationMode == "Bar")
                    {
                        return _filterPresenter;
                    }

                    if (FilterVisualizationMode == "Bar")
                    {
                        _filterPresenter = new ConfigurationWizardBarViewModel(CatalogItem);
                    }
                    else
                    {
                        _filterPresenter = new ConfigurationWizardAssistantViewModel(CatalogItem, PopupService);
                    }

                    break;
                // UserSelection presenters are never reused. "AS-Interface" builds a new one each
                // time; any other name leaves _filterPresenter as it was, possibly null, which
                // ApplyFilterPresenter(Task) logs as a load failure.
                case "UserSelection":
                    if (string.IsNullOrEmpty(_filterName))
                    {
                        throw new CatalogPresenterException("user selection filter/assistant need value of property key 'FilterName'");
                    }

                    switch (_filterName)
                    {
                        case "AS-Interface":
                            _filterPresenter = new AsiSystemAssistantViewModel(
                                CatalogItem,
                                DialogService,
                                PopupService,
                                ProductService,
                                TextAppComponent,
                                LocaleAppComponent,
                                _appSettings,
                                _textProvider,
                                _technicalCompareService,
                                _messenger,
                                _solutionGraph,
                                _stateMachineClientBusiness,
                                _groupService,
                                _catalogInfosService,
                                _accessoryTypeService,
                                _statisticsService,
                                _userSelectionService,
                                _changeTrackingService,
                                _waitingPopUpService,
                                _commercialService,
                                _deviceFactoryService);
                            break;
                        default:
                            break;
                    }

                    break;
                case "Plugin":
                    if (_filterPresenter != null)
                    {
                        return _filterPresenter;
                    }

                    // A catalog item that isn't a PluginFilterCatalogItem makes this cast throw
                    // InvalidCastException.
                    _filterPresenter = new PluginFilterViewModel(
                        (PluginFilterCatalogItem)CatalogItem,
                        FilterBaseCatalogItems.Select(f => new CatalogFilterItem(f.CatalogItem)));
                    break;
                case "Pmd":
                    if (_filterPresenter != null)
                    {
                        return _filterPresenter;
                    }

                    _filterPresenter = new PmdFilterViewModel(
                        TextAppComponent,
                        LocaleAppComponent,
                        ProductService,
                        CatalogItem,
                        FilterBaseCatalogItems.Select(f => new CatalogFilterItem(f.CatalogItem)));
                    break;
                default:
                    // Any unknown filter type value, including null, ends here.
                    throw new ArgumentOutOfRangeException(
                        nameof(_filterType),
                        _filterType,
                        "Invalid value of filter type (VALUE: " + _filterType + ")");
            }

            return _filterPresenter;
        }

        /// <summary>
        /// Reads the filter setup once. Example of the plugin path: a PluginFilterCatalogItem gets
        /// type "Plugin", its own id as name and mode "Bar", and never starts open, so no product
        /// properties are queried for it.
        /// </summary>
        private void InitialFilterBaseProperties()
        {
            if (CatalogItem is PluginFilterCatalogItem)
            {
                _filterType = "Plugin";
                _filterName = CatalogItem.Id;
                _filterVisualizationMode = "Bar";
                _open = false;
                return;
            }

            _filterType = ProductService.GetPropertyValueById(CatalogItem.Id, "FilterType")
                                        .AsString();
            _filterName = ProductService.GetPropertyValueById(CatalogItem.Id, "FilterName")
                                        .AsString();

            // Only entries whose IsFilterInitialActive property is true are built now; all others
            // wait until Open is set.
            if (!ProductService.GetPropertyValueById(CatalogItem.Id, "IsFilterInitialActive")
                               .AsBool())
            {
                return;
            }

            // Built synchronously on the constructing thread, unlike OpenFilter. In "Popup" mode
            // this shows the modal popup during construction.
            var tempFilterPresenter = GetFilterPresenter();
            ApplyFilterPresenter(tempFilterPresenter);
            // Set through the field, so no second load starts and no change notification is
            // raised.
            _open = true;
        }

        /// <summary>
        /// Any change, of whatever kind, resends the whole item list to a decision-graph or plugin
        /// presenter. Other presenter types, and popup mode where FilterContent is null, ignore it.
        /// </summary>
        private void OnFilterBaseCatalogItemsChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            if (FilterContent is DecisionGraphFilterViewModel)
            {
#pragma warning disable SA1117
                var initialFilterItems = FilterBaseCatalogItems
                                        .Select(
                                             item => new CatalogFilterItem(item.CatalogItem));

                ((DecisionGraphFilterViewModel)FilterContent).UpdateInitialFilterItems(initialFilterItems);
            }
            else if (FilterContent is PluginFilterViewModel)
            {
                var initialFilterItems = FilterBaseCatalogItems
                                        .Select(
                                             item => new CatalogFilterItem(item.CatalogItem));

                ((PluginFilterViewModel)FilterContent).UpdateInitialFilterItems(initialFilterItems);
            }
#pragma warning restore SA1117
        }

        /// <summary>
        /// Raising Text keeps the active filter count in the label in step with the presenter.
        /// </summary>
        private void OnFilterItemsChanged()
        {
            RaisePropertyChanged(nameof(FilterContent));
            RaisePropertyChanged(nameof(Text));
            IsLoading = false;
        }

        /// <summary>
        /// Paired with OnFilterItemsChanged, which clears the flag again.
        /// </summary>
        private void OnFilterItemsChanging()
        {
            IsLoading = true;
        }

        private void OnResetCommandExecute()
        {
            // Does nothing while no presenter is embedded, for example when the filter is closed
            // or in popup mode.
            FilterContent?.ResetFilter();
        }

        private void OpenFilter()
        {
            IsLoading = true;
            // Must run on a thread with a synchronization context, normally the UI thread, because
            // FromCurrentSynchronizationContext throws InvalidOperationException otherwise. The
            // continuation returns to that thread, so popups and FilterContent are touched there,
            // and it runs whether the build succeeded or faulted.
            var sc = TaskScheduler.FromCurrentSynchronizationContext();
            Task.Factory.StartNew(GetFilterPresenter)
                .ContinueWith(ApplyFilterPresenter, sc);
        }

        internal override void RefreshCommands()
        {
            base.RefreshCommands();

            // Null-conditional because the command is null before RegistCommands and after
            // UnregistCommands.
            ResetCommand?.RaiseCanExecuteChanged();
        }

        internal override void RegistCommands()
        {
            base.RegistCommands();
            // Always executable; the reset has an effect only while a presenter is embedded.
            ResetCommand = new DelegateCommand(OnResetCommandExecute, () => true);
        }

        internal override void UnregistCommands()
        {
            base.UnregistCommands();
            ResetCommand = null;
        }
    }
}
