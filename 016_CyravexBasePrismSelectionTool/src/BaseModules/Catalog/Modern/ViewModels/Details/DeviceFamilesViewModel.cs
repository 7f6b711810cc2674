/*
 * Builds the device families view. After the base loads the sub catalog, the children are split
 * into a top row and a main list, and an optional info tile is created from the first catalog info
 * entry. The services kept in fields are used only to construct that info tile, a
 * CatalogInfoViewModel that shares this view model's other services. A command opens an external
 * link read from the text provider and records a statistics event. OpenDirectCloudCommand is
 * created in RegistCommands, cleared in UnregistCommands and re-evaluated on Refresh.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Base.ValueObjects.CatalogInfos;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details
{
    internal class DeviceFamilesViewModel : CatalogItemViewModel
    {
        #region Fields

        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IStatisticsService _statisticsService;
        private readonly IUserSelectionService _userSelectionService;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly ICatalogInfosService _catalogInfosService;
        private readonly IGroupService _groupService;

        #endregion


        #region Properties

        /// <summary>
        /// Children flagged IsTopItem, plus a SpacerViewModel when exactly two of them exist;
        /// rebuilt on each LoadSubCatalog.
        /// </summary>
        public ObservableCollection<ViewModelBase> TopItems { get; } = new ObservableCollection<ViewModelBase>();

        /// <summary>
        /// Children not flagged IsTopItem, kept in Children order.
        /// </summary>
        public ObservableCollection<ViewModelBase> MainItems { get; } = new ObservableCollection<ViewModelBase>();

        #endregion


        #region Constructors

        /// <summary>
        /// Unlike CommandViewModel and DeviceFamilyViewModel, this constructor also passes the
        /// group service and then the catalog-infos service to the base.
        /// </summary>
        public DeviceFamilesViewModel(ICatalogItem catalogItem,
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
            IAccessoryTypeService accessoryTypeService,
            IStatisticsService statisticsService,
            IUserSelectionService userSelectionService,
            IChangeTrackingService changeTrackingService,
            IInfoWaitingPopUpService waitingPopUpService,
            IDeviceFactoryService deviceFactoryService,
            ICatalogInfosService catalogInfosService,
            IGroupService groupService)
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
            _accessoryTypeService = accessoryTypeService;
            _statisticsService = statisticsService;
            _userSelectionService = userSelectionService;
            _changeTrackingService = changeTrackingService;
            _waitingPopUpService = waitingPopUpService;
            _deviceFactoryService = deviceFactoryService;
            _catalogInfosService = catalogInfosService;
            _groupService = groupService;
        }

        #endregion


        #region Properties

        /// <summary>
        /// Set by LoadSubCatalog; it is null when the catalog-infos service returns no entries.
        /// </summary>
        public CatalogItemViewModel InfoItem { get; set; }

        public DelegateCommand OpenDirectCloudCommand { get; set; }

        #endregion


        #region Methods

        public override void LoadSubCatalog()
        {
            // The base runs first, and Children is read afterwards to fill the two lists.
            base.LoadSubCatalog();

            // Only the first catalog info entry is used; any others are ignored.
            var infoItem = _catalogInfosService.GetCatalogInfos().FirstOrDefault();

            // The info item pairs this view model's CatalogItem with the info entry and reuses
            // this view model's services.
            InfoItem = null == infoItem
                ? null
                : new CatalogInfoViewModel(new CatalogInfoItem(CatalogItem, infoItem),
                    MetaInfos,
                    DialogService,
                    PopupService,
                    ProductService,
                    TextAppComponent,
                    LocaleAppComponent,
                    AppSettings,
                    TextProvider,
                    Messenger,
                    SolutionGraph,
                    BusinessStateClient, 
                    CommercialService,
                    TechnicalCompareService, 
                    _groupService,
                    _catalogInfosService, 
                    _accessoryTypeService,
                    _statisticsService,
                    _userSelectionService, 
                    _changeTrackingService,
                    _waitingPopUpService, 
                    _deviceFactoryService);

            // Both lists are cleared before refilling, so repeated loads don't duplicate entries.
            TopItems.Clear();

            TopItems.AddRange(Children.Where(c => c.IsTopItem));

            // With exactly two top items, a spacer goes between them, so [A, B] becomes [A,
            // spacer, B]. One or three top items get no spacer.
            if (TopItems.Count == 2)
            {
                TopItems.Insert(1, new SpacerViewModel());
            }

            MainItems.Clear();

            MainItems.AddRange(Children.Where(c => !c.IsTopItem));
        }

        /// <summary>
        /// The method is static and resolves its services through ServiceLocator.Current instead of
        /// the injected ones; without a locator it does nothing.
        /// </summary>
        private static void OnOpenDirectCloudCommandExecute()
        {
            var locator = ServiceLocator.Current;

            if (locator == null)
                return;

            var textProvider = locator.GetInstance<ITextProvider<string>>();
            // The link comes from the text resource under this key. A missing or empty text stops
            // here, before anything is started or recorded.
            var directCloudLink = textProvider.GetText("PortView.PORTSTART.TstCloudHyperlink");

            if (string.IsNullOrEmpty(directCloudLink))
            {
                return;
            }

            // The text is passed unchanged to ProcessHelper.StartProcess; the statistics event is
            // recorded only after this call returns.
            ProcessHelper.StartProcess(directCloudLink);

            var statistics = locator.GetInstance<IStatisticsService>();
            // RecordAsync is not awaited, so the handler returns without waiting for the record to
            // finish.
            statistics.RecordAsync(StatisticsEventIds.CloudOpenDirectCloud);
        }

        public override void Refresh()
        {
            base.Refresh();

            // Refresh also re-raises CanExecuteChanged for the commands.
            RefreshCommands();
        }

        internal override void RefreshCommands()
        {
            base.RefreshCommands();

            OpenDirectCloudCommand?.RaiseCanExecuteChanged();
        }

        internal override void RegistCommands()
        {
            base.RegistCommands();

            // There is no can-execute predicate, so the command is always enabled while it is
            // registered.
            OpenDirectCloudCommand = new DelegateCommand(OnOpenDirectCloudCommandExecute);
        }

        internal override void UnregistCommands()
        {
            base.UnregistCommands();

            OpenDirectCloudCommand = null;
        }

        #endregion
    }
}
