/*
 * Presents one device-type catalog entry: it loads its sub-catalog, exposes lazily resolved
 * helpers for its image, its single compare child and its single filter child, and adds a command
 * that opens a packages picker. The constructor loads the children before refreshing commands, so
 * Compare, Filter and the can-execute check of OpenPackageCommand all read the Children filled by
 * LoadSubCatalog. A package chosen in the modal popup is handed to the inherited
 * SelectItemCommand, so it is selected the same way as any other catalog item. The services passed
 * to the base are also kept in fields because OnOpenPackageCommandExecute passes them on to
 * PackagesViewModel.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details
{
    using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
    using Cyravex.Text;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
    using Cyravex.Base.Locale;
    using Cyravex.Windows.Prism.Popup;
    using System;
    using System.Linq;
    using Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
    using Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups;
    using Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Popups;
    using Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
    using Base.Prism.SelectionTool.BaseModules.Image;
    using Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
    using Base.Prism.SelectionTool.Commands;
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

    internal class DeviceTypeViewModel : CatalogItemViewModel
    {
        #region Fields

        /// <summary>
        /// Held only to be forwarded to the PackagesViewModel built in OnOpenPackageCommandExecute,
        /// as are the other service fields below.
        /// </summary>
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IStatisticsService _statisticsService;
        private readonly IUserSelectionService _userSelectionService;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        private readonly IDeviceFactoryService _deviceFactoryService;

        /// <summary> Stores the viewmodel of the compare. </summary>
        private CompareViewModel _compare;

        /// <summary>
        /// Caches the FilterViewModel child found by Filter. It stays null while none exists, and
        /// in that case every read of Filter searches again.
        /// </summary>
        private FilterViewModel _filter;
        /// <summary>
        /// Created on the first read of ImagePresenter and reused on every later read.
        /// </summary>
        private IGraphicPresenterArea _imagePresenter;

        #endregion Fields

        #region Constructors

        public DeviceTypeViewModel(ICatalogItem catalogItem,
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
                   deviceFactoryService)
        {
            _accessoryTypeService = accessoryTypeService;
            _statisticsService = statisticsService;
            _userSelectionService = userSelectionService;
            _changeTrackingService = changeTrackingService;
            _waitingPopUpService = waitingPopUpService;
            _deviceFactoryService = deviceFactoryService;

            // Children must exist before RefreshCommands runs, since the can-execute check of
            // OpenPackageCommand scans them.
            LoadSubCatalog();
            RefreshCommands();
            Init();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Built once from the catalog item id with package images. Later reads return the same
        /// presenter even if CatalogItem changes.
        /// </summary>
        public IGraphicPresenterArea ImagePresenter
        {
            get
            {
                if (_imagePresenter != null)
                {
                    return _imagePresenter;
                }

                GraphicMetaInfos imageMetaInfos = new GraphicMetaInfos(ProductService, ImageTypes.Package);
                _imagePresenter = GraphicPresenterFactory.GetGraphicPresenter(CatalogItem.Id, imageMetaInfos);

                return _imagePresenter;
            }
        }

        /// <summary>
        /// Returns the one CompareViewModel among Children. With none, null is returned and not
        /// cached, so the next read scans again. With two or more, the thrown exception is caught,
        /// logged and null is returned, also uncached, so each read logs again.
        /// </summary>
        public CompareViewModel Compare
        {
            get
            {
                if (_compare != null)
                {
                    return _compare;
                }

                try
                {
                    var compareVms = Children.OfType<CompareViewModel>().ToList();
                    if (compareVms.Count > 1)
                    {
                        throw new NotImplementedException("It is defined more than one compare in the data.");
                    }

                    _compare = compareVms.FirstOrDefault();
                    return _compare;
                }
                catch (Exception e)
                {
                    GLog.Error(this, new CatalogPresenterException("Read filter compare. Look at inner exception.", e));
                    return null;
                }
            }
        }

        /// <summary>
        /// Same lookup rule as Compare, for FilterViewModel children: none gives null, more than
        /// one is logged and gives null, and only a found instance is cached.
        /// </summary>
        public FilterViewModel Filter
        {
            get
            {
                if (_filter != null)
                {
                    return _filter;
                }

                try
                {
                    var filterVms = Children.OfType<FilterViewModel>().ToList();
                    if (filterVms.Count > 1)
                    {
                        throw new NotImplementedException("It is defined more than one filter in the data.");
                    }

                    _filter = filterVms.FirstOrDefault();
                    return _filter;
                }
                catch (Exception e)
                {
                    GLog.Error(this, new CatalogPresenterException("Read filter failed. Look at inner exception.", e));
                    return null;
                }
            }
        }

        /// <summary>
        /// A deprecated device type gets the localized text for OnlyOrderableViaSparePartsService
        /// appended straight to the item text; no separator is added here.
        /// </summary>
        public override string Text
        {
            get
            {
                if (ProductService.IsDeviceTypeDeprecated(CatalogItem?.Id))
                {
                    return CatalogItem?.Text + TextProvider.GetText("OnlyOrderableViaSparePartsService");
                }

                return CatalogItem?.Text;
            }
        }

        public DelegateCommand OpenPackageCommand { get; private set; }

        #endregion Properties

        private void Init()
        {
        }

        /// <summary>
        /// Enabled when at least one child is a StarterKitsViewModel or SiplusViewModel. These are
        /// the same children that OnOpenPackageCommandExecute passes to the popup.
        /// </summary>
        private bool OnOpenPackageCommandCanExecute()
        {
            return Children.Any(child => child is StarterKitsViewModel || child is SiplusViewModel);
        }

        private void OnOpenPackageCommandExecute()
        {
            // The packages view model is disposed when the using block ends, after any selection
            // has already run.
            using (var packageVM = new PackagesViewModel(
                             Children.Where(child => child is StarterKitsViewModel || child is SiplusViewModel),
                             MetaInfos,
                             DialogService,
                             PopupService,
                             ProductService,
                             TextAppComponent, LocaleAppComponent, AppSettings, TextProvider, CommercialService, TechnicalCompareService, Messenger, SolutionGraph, BusinessStateClient, _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService, _waitingPopUpService, _deviceFactoryService))
            {
                var packageResult = PopupService?.ShowModal<PackagesView>(packageVM);
                // Only an Ok close whose ResultInfos is a CatalogItemViewModel yields an item. A
                // missing PopupService, a cancel or any other result type leaves item null, so the
                // method ends without selecting.
                var item = (packageResult is { ResultState: PopupCloseStates.Ok })
                                   ? packageResult.ResultInfos as CatalogItemViewModel
                                   : null;
                if (item == null)
                {
                    return;
                }

                SelectItemCommand?.Execute(item);
            }
        }

        internal override void RefreshCommands()
        {
            base.RefreshCommands();
            // Null-conditional because the command is null before RegistCommands and after
            // UnregistCommands.
            OpenPackageCommand?.RaiseCanExecuteChanged();
        }

        internal override void RegistCommands()
        {
            base.RegistCommands();
            // The can-execute check is evaluated again only when RefreshCommands raises
            // CanExecuteChanged.
            OpenPackageCommand = new DelegateCommand(OnOpenPackageCommandExecute, OnOpenPackageCommandCanExecute);
        }

        internal override void UnregistCommands()
        {
            base.UnregistCommands();
            OpenPackageCommand = null;
        }
    }
}
