/*
 * Backs the diagnostics page of the configurator. It exposes a set of text options and an
 * accessory list, derives an Article and an upgrade flag from those options, and lets the user
 * add, replace or remove accessory articles. The option and list properties are set from outside,
 * since no code here assigns them. Adding and editing both go through GetMlfbFromUser, which shows
 * a filtered article catalog in a modal popup and returns an Mlfb string or null; a null result
 * always leaves the model untouched. OnOptionChanged raises change notifications for the two
 * derived properties so bound views re-read them.
 */
using Cyravex.Base;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Windows.Prism.Views;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.ComponentModel;
using Cyravex.Logging;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core;
using Cyravex.Windows.Prism.Popup;
using System;
using System.Collections.Generic;
using System.Linq;
using TextOptionViewModel = Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels.TextOptionViewModel;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.ViewModels
{
    public class DiagnosticsPageViewModel : PageViewModelBase
    {
        /// <summary>
        /// Id of the single grouping node that Filter lets through; every other grouping is hidden
        /// from the catalog.
        /// </summary>
        private const string AccessoryGroupingId = "NetworkManagementAndDiagnostics.Accessory";
        /// <summary>
        /// Id of the sub-catalog, under the NetworkManagementAndDiagnostics catalog, whose articles
        /// GetMlfbFromUser offers.
        /// </summary>
        private const string ArticlesFolderId = "NetworkManagementAndDiagnostics.Articles";
        /// <summary>
        /// Most of these services are kept only to be forwarded to the catalog presenter factory in
        /// GetMlfbFromUser. The wrapper also supplies the product service, the text and locale
        /// components and the popup service.
        /// </summary>
        private readonly ServiceWrapper _wrapper;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly IAppSettings _appSettings;
        private readonly ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;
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
        /// The page name Diagnostics is what the base uses to look this page up in the core.
        /// </summary>
        public DiagnosticsPageViewModel(IUserSelectionConfiguratorCore core, ServiceWrapper wrapper, IDialogService dialogService, IPopupService popupService, IAppSettings appSettings, ITextProvider<string> textProvider, ICommercialService commercialService, ITechnicalCompareService technicalCompareService, IMessenger messenger, ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness, IGroupService groupService, ICatalogInfosService catalogInfosService, IAccessoryTypeService accessoryTypeService, IStatisticsService statisticsService, IUserSelectionService userSelectionService, IChangeTrackingService changeTrackingService, IInfoWaitingPopUpService waitingPopUpService, IDeviceFactoryService deviceFactoryService)
            : base(core, "Diagnostics")
        {
            _wrapper = wrapper;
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

            // The commands are created once. The edit and remove commands receive the
            // AccessoryViewModel of the row they act on.
            this.OpenCatalogCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand(this.OnOpenCatalogCommandExecute);
            this.RemoveArticleCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<AccessoryViewModel>(this.OnRemoveArticleCommandExecute);
            this.EditArticleCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<AccessoryViewModel>(this.OnEditArticleCommandExecute);
        }

        /// <summary>
        /// Holds the accessory rows. AddNewArticleToDevice appends to it, and
        /// OnRemoveArticleCommandExecute removes rows through the core.
        /// </summary>
        [UserSelectionListAttribute("AccessoriesList")]
        public ObservableUserSelectionList AccessoriesList { get; set; }

        [UserSelectionTextOptionAttribute("AnalyzerMlfb", OptionStringDisplayTypes.NoValue, false)]
        public TextOptionViewModel AnalyzerMlfbOption { get; set; }

        /// <summary>
        /// Returns null while no Mlfb is selected. Otherwise each read builds a new Article from
        /// the selected value, so callers never share an instance between reads.
        /// </summary>
        public Cyravex.Business.SelectionTool.Model.Article Article
        {
            get
            {
                if (!this.DiagnosticsMlfbOption.HasValue)
                    return null;

                return new Cyravex.Business.SelectionTool.Model.Article(this.DiagnosticsMlfbOption.SelectedValue);
            }
        }

        public override string Description { get; }

        [UserSelectionTextOptionAttribute("DiagnosticsDeliveryType", OptionStringDisplayTypes.AlwaysVisible, false)]
        public TextOptionViewModel DiagnosticsDeliveryTypeOption { get; set; }

        [UserSelectionTextOptionAttribute("DiagnosticsMlfb", OptionStringDisplayTypes.OnlyVisibleIfTapSelectionEnabled, false)]
        public TextOptionViewModel DiagnosticsMlfbOption { get; set; }

        [UserSelectionTextOptionAttribute("DiagnosticsNodeCount", OptionStringDisplayTypes.OnlyVisibleIfManuallyAllowed, false)]
        public TextOptionViewModel DiagnosticsNodeCountOption { get; set; }

        [UserSelectionTextOptionAttribute("DiagnosticsUpdate", OptionStringDisplayTypes.AlwaysVisible, false)]
        public TextOptionViewModel DiagnosticsUpgradeOption { get; set; }

        public Microsoft.Practices.Prism.Commands.DelegateCommand<AccessoryViewModel> EditArticleCommand { get; }

        [UserSelectionTextOptionAttribute("DiagnosticsUpdateArticles", OptionStringDisplayTypes.NoValue, false)]
        public TextOptionViewModel DiagnosticsUpdateArticlesOption { get; set; }

        [UserSelectionTextOptionAttribute("Evaluate", OptionStringDisplayTypes.AlwaysVisible, false)]
        public TextOptionViewModel EvaluateOption { get; set; }

        [UserSelectionTextOptionAttribute("InfoText", OptionStringDisplayTypes.AlwaysVisibleWrapText, false)]
        public TextOptionViewModel InfoTextOption { get; set; }

        [UserSelectionTextOptionAttribute("Layer", OptionStringDisplayTypes.AlwaysVisible, false)]
        public TextOptionViewModel LayerOption { get; set; }

        public Microsoft.Practices.Prism.Commands.DelegateCommand OpenCatalogCommand { get; }

        public Microsoft.Practices.Prism.Commands.DelegateCommand<AccessoryViewModel> RemoveArticleCommand { get; }

        /// <summary>
        /// True only when an upgrade value is chosen and that value equals the text id of the
        /// Update entry in ConstantLists.VersionTypes. Any other version type, or no selection,
        /// gives false.
        /// </summary>
        public bool ShowNodeCountFixedForUpgradeInfo
        {
            get
            {
                if (!this.DiagnosticsUpgradeOption.HasValue)
                    return false;

                var updateTextId = ConstantLists.VersionTypes["Update"].TextId;
                return this.DiagnosticsUpgradeOption.SelectedValue == updateTextId;
            }
        }

        [UserSelectionTextOptionAttribute("TapMlfb", OptionStringDisplayTypes.NoValue, false)]
        public TextOptionViewModel TapMlfbOption { get; set; }

        /// <summary>
        /// Appends one accessory row that holds the given Mlfb. Creating the row and setting its
        /// Mlfb option happen inside one core transaction. The finally block closes that
        /// transaction even if either step throws, so a failure does not leave the transaction
        /// open.
        /// </summary>
        private void AddNewArticleToDevice(string mlfbOptionValue)
        {
            this.Core.OpenTransaction();
            try
            {
                var newArticle = this.AccessoriesList.CreateNewElement();
                StructureHelper.GetAccessoryMlfbOption(this.Core.Model, newArticle).Value = mlfbOptionValue;
            }
            finally
            {
                this.Core.CloseTransaction();
            }
        }

        /// <summary>
        /// Keeps every item that is not a Grouping, and only the Grouping whose Id is
        /// AccessoryGroupingId. For example, from a Grouping "X", a Grouping with
        /// AccessoryGroupingId and an article item, the last two remain.
        /// </summary>
        private IEnumerable<ICatalogItem> Filter(IEnumerable<ICatalogItem> arg)
        {
            return arg.Where(catalogItem => 
                catalogItem.CatalogItemType != "Grouping" || catalogItem.Id == AccessoryGroupingId);
        }

        /// <summary>
        /// Shows the diagnostics article catalog in a modal popup and returns the Mlfb the user
        /// confirmed. Null means there is nothing to apply: the sub-catalog is missing, no popup
        /// service is present, the popup closed without Ok, or an exception was logged. Both
        /// command handlers treat null as "do nothing".
        /// </summary>
        private string GetMlfbFromUser(string initialSelection)
        {
            var diagnosticsArticlesCatalog = this._wrapper.ProductService.GetCatalog("NetworkManagementAndDiagnostics")
                .GetSubCatalog(ArticlesFolderId);

            // If the sub-catalog is missing, the method returns before any presenter or popup is
            // created.
            if (diagnosticsArticlesCatalog is null)
                return null;

            // PreSelectItem holds the current Mlfb when editing and null when adding. The catalog
            // is shown without a navigation bar or accessories, in catalog-item edit mode,
            // narrowed by Filter.
            var catalogMetaInfos = new CatalogMetaInfos
            {
                NavigationBar = CatalogConstants.NavigationBars.Non,
                Catalog = diagnosticsArticlesCatalog,
                PreSelectItem = initialSelection,
                WithAccessories = false,
                AccessoriesGraphPathValues = null,
                EditMode = CatalogConstants.EditModes.CatalogItem,
                BusinessFilter = Filter
            };

            try
            {
                // The presenter is disposed when the using block ends, both on the Ok return path
                // and after any other close.
                using (var catalogPresenter = CatalogPresenterFactory.GetCatalogPresenter(catalogMetaInfos, 
                    this._dialogService, this._popupService, this._wrapper.ProductService,
                    this._wrapper.TextAppComponent, this._wrapper.LocaleAppComponent,
                    this._appSettings, this._textProvider, this._commercialService,
                    this._technicalCompareService, this._messenger,
                    this._solutionGraph, this._stateMachineClientBusiness, this._groupService,
                    this._catalogInfosService, this._accessoryTypeService,
                    this._statisticsService, this._userSelectionService,
                    this._changeTrackingService, this._waitingPopUpService, this._deviceFactoryService))
                {
                    var viewModel = new PopupServiceWrapperViewModel("NetworkManagementAndDiagnostics.CatalogPopupTitle", 
                        catalogPresenter, this._wrapper.TextAppComponent);

                    // If the wrapper has no popup service, result is null and the method falls
                    // through to return null, just as it does on a cancel.
                    var result = this._wrapper.PopupService?.ShowModal<PopupServiceWrapperView>(viewModel);
                    // Only an Ok close yields a value. Any other close state returns null.
                    if (result?.ResultState == PopupCloseStates.Ok)
                        return viewModel.CatalogResult.FinalCatalogItem.Mlfb;
                }
            }
            catch(Exception e)
            {
                // Errors while building or showing the catalog are logged and not rethrown, so
                // callers see the same null as a cancel.
                GLog.Error(this, e);
            }

            return null;
        }

        /// <summary>
        /// Replaces the Mlfb of an existing accessory row with the one the user picks in the
        /// catalog.
        /// </summary>
        private void OnEditArticleCommandExecute(AccessoryViewModel accessory)
        {
            var mlfbOption = StructureHelper.GetAccessoryMlfbOption(this.Core.Model, accessory.ListElementModel);

            // The row's current value pre-selects the catalog entry; null is passed when the
            // option holds no value.
            var newMlfb = this.GetMlfbFromUser(mlfbOption.GetValueOrDefault(null));

            // On cancel or failure the row keeps its existing Mlfb.
            if (newMlfb is null)
                return;
            
            mlfbOption.Value = newMlfb;
        }

        /// <summary>
        /// Lets the user pick an article with nothing pre-selected, then adds it as a new accessory
        /// row.
        /// </summary>
        private void OnOpenCatalogCommandExecute()
        {
            var initialSelection = null as string;
            var newMlfb = this.GetMlfbFromUser(initialSelection);

            if (newMlfb is null)
                return;

            this.AddNewArticleToDevice(newMlfb);
        }

        /// <summary>
        /// Article and ShowNodeCountFixedForUpgradeInfo have no setters and are computed from
        /// options. They are re-announced after every option change so bindings pick up new values.
        /// </summary>
        protected override void OnOptionChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnOptionChanged(sender, e);
            this.RaisePropertyChanged(nameof(Article));
            this.RaisePropertyChanged(nameof(this.ShowNodeCountFixedForUpgradeInfo));
        }

        /// <summary>
        /// Removal goes through the core, using the list element model that backs the row.
        /// </summary>
        private void OnRemoveArticleCommandExecute(AccessoryViewModel accessory)
        {
            this.Core.RemoveListElement(accessory.ListElementModel);
        }
    }
}
