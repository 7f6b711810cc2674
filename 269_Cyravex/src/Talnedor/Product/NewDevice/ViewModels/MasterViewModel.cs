/*
 * Drives a catalog presenter and turns the item it finishes on into creation calls against a
 * target project. Refresh picks the target project, builds a presenter over the "Family" catalog
 * (optionally preselecting an item), listens for its CatalogFinished event, and subscribes to four
 * selection and navigation states that raise SelectionOrNavigation; Reset undoes all of this. When
 * the catalog finishes, OnCatalogFinished chooses a creation path by the item's kind: articles
 * first resolve a device type, device types and filters have their own paths, and anything else
 * creates itself. Reset clears the target project and preselection, so callers set them again
 * before each Refresh.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using System.Collections.Generic;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Collections;
using Cyravex.Logging;
using Cyravex.Text;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels;
using Cyravex.Business.SelectionTool.Constants;

namespace Cyravex.Talnedor.Product.NewDevice.ViewModels
{
    using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
    using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
    using Cyravex.Base.Prism.SelectionTool.Plugin;
    using Cyravex.Base.Windows.Prism;
    using Cyravex.Business.SelectionTool.States;
    using Cyravex.ServiceLocation;
    using System;
    using System.Linq;
    using Cyravex.Windows.Prism.Popup;

    public class MasterViewModel : ModuleViewModelBase
    {
        #region Private Fields

        /// <summary>
        /// Key under which the module registers with navigation and by which every state and
        /// message subscription in the module filters.
        /// </summary>
        public const string ApplikationModuleName = "NewDevice";

        private readonly IStateMachineClientBusiness _business;
        private bool _catalogInvalid;
        private bool _catalogLoading;
        private ICatalogPresenter _catalogPresenter;
        private readonly IProductService _productService;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private Project _targetProject;
        private readonly IStateMachineClientApplication _application;
        private readonly ITextAppComponent _textAppComponent;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IAppSettings _appSettings;
        private readonly ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;
        private readonly IMessenger _messenger;
        private readonly Cyravex.Business.SelectionTool.Model.ISolutionGraph _solutionGraph;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly IGroupService _groupService;
        private readonly ICatalogInfosService _catalogInfosService;
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IStatisticsService _statisticsService;
        private readonly IUserSelectionService _userSelectionService;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        private readonly IDeviceFactoryService _deviceFactoryService;

        #endregion Private Fields

        #region Public Events

        /// <summary>
        /// Raised whenever one of the four states subscribed in Refresh arrives, between Refresh
        /// and Reset.
        /// </summary>
        public event EventHandler SelectionOrNavigation;

        #endregion Public Events

        #region Private Methods

        private void InvokeSelectionOrNavigation()
        {
            SelectionOrNavigation?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A single generic handler serves all four state types; the state's content is ignored and
        /// only its arrival matters.
        /// </summary>
        private void OnSelectionOrNavigationState<TState>(TState state)
        {
            InvokeSelectionOrNavigation();
        }

        #endregion Private Methods

        #region Public Constructors

        public MasterViewModel(IStateMachineClientApplication application, IStateMachineClientBusiness business, IProductService productService,
            IDialogService dialogService, IPopupService popupService, ITextAppComponent textAppComponent, ILocaleAppComponent localeAppComponent,
            IAppSettings appSettings, ITextProvider<string> textProvider, ICommercialService commercialService,
            ITechnicalCompareService technicalCompareService, IMessenger messenger, ISolutionGraph solutionGraph,
            IStateMachineClientBusiness stateMachineClientBusiness, IGroupService groupService, ICatalogInfosService catalogInfosService,
            IAccessoryTypeService accessoryTypeService, IStatisticsService statisticsService, IUserSelectionService userSelectionService, IChangeTrackingService changeTrackingService,
            IInfoWaitingPopUpService waitingPopUpService, IDeviceFactoryService deviceFactoryService)
            : base(ApplikationModuleName)
        {
            _business = business;
            _application = application;
            _productService = productService;
            _dialogService = dialogService;
            _popupService = popupService;
            _appSettings = appSettings;
            _textProvider = textProvider;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
            _messenger = messenger;
            _solutionGraph = solutionGraph;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _groupService = groupService;
            _catalogInfosService = catalogInfosService;
            _accessoryTypeService = accessoryTypeService;
            _statisticsService = statisticsService;
            _userSelectionService = userSelectionService;
            _changeTrackingService = changeTrackingService;
            _waitingPopUpService = waitingPopUpService;
            _deviceFactoryService = deviceFactoryService;
            _textAppComponent = textAppComponent;
            _localeAppComponent = localeAppComponent;
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Cleared at the start of each Refresh and set when building the catalog presenter throws.
        /// </summary>
        public bool CatalogInvalied
        {
            get { return _catalogInvalid; }
            set
            {
                _catalogInvalid = value;
                OnPropertyChanged(nameof(CatalogInvalied));
            }
        }

        public bool CatalogLoading
        {
            get { return _catalogLoading; }
            set
            {
                _catalogLoading = value;
                OnPropertyChanged(nameof(CatalogLoading));
            }
        }

        public ICatalogPresenter CatalogPresenter
        {
            get { return _catalogPresenter; }
            set
            {
                _catalogPresenter = value;
                OnPropertyChanged(nameof(CatalogPresenter));
            }
        }

        /// <summary>
        /// When non-empty at Refresh, this item is preselected and the catalog opens in
        /// catalog-item edit mode.
        /// </summary>
        public string PreCatalogItem { get; set; }

        /// <summary>
        /// Has first priority when Refresh picks the target project, ahead of the selected project
        /// and the default one.
        /// </summary>
        internal Project PreferTarget { get; set; }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Resolves a device type for an article and creates it. If the product service knows no
        /// device types for the article, the parent catalog item becomes the only source, and it
        /// must itself be a "DeviceType" item. Otherwise the article cannot be created and
        /// NewDeviceException is thrown.
        /// </summary>
        private void CreateArticle(CatalogItem catalogItem)
        {
            var deviceTypeIds = _productService.GetDeviceTypeIdsForArticle(catalogItem.Id).ToList();
            string catalogDeviceType;
            if (!deviceTypeIds.Any())
            {
                var parentCatalogItem = catalogItem.ParentCatalogItem;
                if (parentCatalogItem is null || parentCatalogItem.CatalogItemType != "DeviceType")
                {
                    throw new NewDeviceException($"No deviceType for article {catalogItem.Id} is not available.");
                }
                
                // Uses the parent's Id as the candidate device type list, so GetDeviceType below
                // receives a filled list.
                deviceTypeIds = parentCatalogItem.Yield()
                    .Select(parentItem => parentItem.Id)
                    .ToList();
            }
            var deviceType = GetDeviceType(catalogItem.Id, deviceTypeIds);

            // With a single candidate the article's own choice stands; only ambiguous articles
            // consult the catalog hierarchy. Example: candidates ["A","B"] with DefaultDeviceType
            // "B" give "B", but if GetDeviceTypeFromCatalog returns "C", then "C" is used.
            if (deviceTypeIds.Count > 1)
            {
                catalogDeviceType = GetDeviceTypeFromCatalog(catalogItem);
                if (!string.IsNullOrEmpty(catalogDeviceType))
                {
                    deviceType = catalogDeviceType;
                }
            }

            CreateDeviceCommandHelper.ExecuteCreateDeviceCommand(_productService, _targetProject, deviceType, catalogItem.Id, true);
        }

        /// <summary>
        /// Prefers the article's "DefaultDeviceType" property when it is one of the candidates, and
        /// otherwise takes the first candidate. First() throws on an empty list, which
        /// CreateArticle rules out before calling.
        /// </summary>
        private string GetDeviceType(string articleMlfb, IReadOnlyCollection<string> deviceTypes)
        {
            var defaultDeviceType = _productService.GetArticlePropertyValue(articleMlfb, "DefaultDeviceType").AsString();
            if (deviceTypes.Contains(defaultDeviceType)) return defaultDeviceType;

            return deviceTypes.First();
        }

        /// <summary>
        /// Items that are not handled by the other paths create themselves in the target project.
        /// </summary>
        private void CreateByCatalogItem(ICatalogItem catalogItem)
        {
            catalogItem.Create(_targetProject);
        }

        /// <summary>
        /// A filter result carries its own creation action; without one, ArgumentNullException is
        /// thrown instead of silently doing nothing.
        /// </summary>
        private void CreateByFilter(Action creationByFilterFunc)
        {
            ArgumentNullException.ThrowIfNull(creationByFilterFunc, nameof(creationByFilterFunc));
            
            creationByFilterFunc.Invoke();
        }

        /// <summary>
        /// For a device type item, its Id goes where CreateArticle passes the device type, and null
        /// goes where CreateArticle passes the article id.
        /// </summary>
        private void CreateDevice(CatalogItem catalogItem)
        {
            CreateDeviceCommandHelper.ExecuteCreateDeviceCommand(_productService, _targetProject, catalogItem.Id, null, true);
        }

        /// <summary>
        /// Walks from the item up through its parents, looking up the "DeviceType" property by
        /// Mlfb, or by Id when Mlfb is empty. It stops at the first non-empty value or at the top
        /// of the hierarchy. Example: an article without the property whose parent has "X" yields
        /// "X"; if no level has the property, the last empty or null lookup is returned.
        /// </summary>
        private string GetDeviceTypeFromCatalog(CatalogItem catalogItem)
        {
            var tmpCatalogItem = catalogItem;
            var deviceType = string.Empty;

            while (string.IsNullOrEmpty(deviceType))
            {
                var mlfb = tmpCatalogItem?.Mlfb;
                if (string.IsNullOrEmpty(mlfb))
                {
                    mlfb = tmpCatalogItem?.Id;
                }
                deviceType = _productService.GetArticlePropertyValue(mlfb, "DeviceType").AsString();

                if (tmpCatalogItem?.ParentCatalogItem == null)
                    break;

                tmpCatalogItem = tmpCatalogItem.ParentCatalogItem?.Item;
            }

            return deviceType;
        }

        /// <summary>
        /// The presenter raises this when the user finishes the catalog. The checks run in a fixed
        /// order, so a plugin article skips CreateArticle and falls through to the device-type,
        /// filter and self-creation checks.
        /// </summary>
        private void OnCatalogFinished(CatalogResult result)
        {
            ArgumentNullException.ThrowIfNull(result, nameof(result));

            var finalCatalogItem = result.FinalCatalogItem;
            
            // A null final item also lands here, because of the null-conditional, and throws
            // instead of failing later.
            if (string.IsNullOrEmpty(finalCatalogItem?.Id))
            {
                throw new NewDeviceException("A finished catalog has no valid catalog item as result.");
            }

            if (finalCatalogItem.Item.IsArticle && finalCatalogItem is not PluginCatalogItem)
            {
                CreateArticle(finalCatalogItem.Item);
                return;
            }

            if (finalCatalogItem.Item.IsDeviceType)
            {
                CreateDevice(finalCatalogItem.Item);
                return;
            }

            if (finalCatalogItem.Item.IsFilter)
            {
                CreateByFilter(result.CreationByFilter);
                return;
            }

            CreateByCatalogItem(finalCatalogItem);
        }

        #endregion Private Methods

        #region Public Methods

        public override void Refresh()
        {
            base.Refresh();
            // These subscriptions are removed only in Reset, so Reset is expected to follow each
            // Refresh.
            _business.Subscribe<DevicesSelectedState>(OnSelectionOrNavigationState);
            _business.Subscribe<ProjectsSelectedState>(OnSelectionOrNavigationState);
            _application.Subscribe<ModuleInProjectSelectedState>(OnSelectionOrNavigationState);
            _application.Subscribe<ModuleInPortalSelectedState>(OnSelectionOrNavigationState);

            // Clears any failure from an earlier Refresh before the presenter is rebuilt.
            CatalogInvalied = false;

            var solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
            // Example: with no PreferTarget and no selected project, the default project is used.
            _targetProject = PreferTarget ?? _business.GetSelectedProject() ?? solutionGraph.GetDefaultProject();
            try
            {
                var metaInfos = new CatalogMetaInfos
                {
                    NavigationBar = CatalogConstants.NavigationBars.BreadCrumb,
                    Catalog = _productService.GetCatalog("Family"),
                };

                // Without a preselected item the catalog opens in the edit mode the presenter uses
                // by default.
                if (!string.IsNullOrEmpty(PreCatalogItem))
                {
                    metaInfos.PreSelectItem = PreCatalogItem;
                    metaInfos.EditMode = CatalogConstants.EditModes.CatalogItem;
                }

                // Detaches the handler before the presenter is replaced, so the old presenter
                // cannot trigger creation through this view model.
                if (CatalogPresenter != null)
                {
                    CatalogPresenter.CatalogFinished -= OnCatalogFinished;
                }
                
                CatalogPresenter = CatalogPresenterFactory.GetCatalogPresenter(metaInfos, _dialogService, _popupService, _productService, _textAppComponent,
                    _localeAppComponent, _appSettings, _textProvider, _commercialService, _technicalCompareService, _messenger, _solutionGraph, _stateMachineClientBusiness, _groupService,
                    _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService, _waitingPopUpService, _deviceFactoryService, null);

                // The factory result is checked for null before the handler is attached, so a null
                // presenter leaves nothing subscribed.
                if (CatalogPresenter != null)
                {
                    CatalogPresenter.CatalogFinished += OnCatalogFinished;
                }
            }
            catch (Exception exc)
            {
                // Failures are logged and exposed through CatalogInvalied rather than rethrown, so
                // the caller's flow continues.
                GLog.Error(this, new NewDeviceException("Generate catalog presenter failed. Look at inner exception", exc));
                CatalogInvalied = true;
            }
        }

        /// <summary>
        /// Undoes Refresh: clears the target and preselection inputs, detaches and disposes the
        /// presenter, and removes the four state subscriptions. Setting CatalogPresenter to null
        /// also raises its change notification.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            _targetProject = null;
            PreCatalogItem = null;
            PreferTarget = null;
            if (CatalogPresenter != null)
            {
                CatalogPresenter.CatalogFinished -= OnCatalogFinished;
                CatalogPresenter.Dispose();
            }
            CatalogPresenter = null;
            _business.Unsubscribe<DevicesSelectedState>(OnSelectionOrNavigationState);
            _business.Unsubscribe<ProjectsSelectedState>(OnSelectionOrNavigationState);
            _application.Unsubscribe<ModuleInProjectSelectedState>(OnSelectionOrNavigationState);
            _application.Unsubscribe<ModuleInPortalSelectedState>(OnSelectionOrNavigationState);
        }

        #endregion Public Methods
    }
}
