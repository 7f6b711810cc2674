/*
 * Drives the ident configurator for whichever device the business state machine has selected.
 * Refresh bundles the services and device in a ServiceWrapper, then picks a factory and a
 * persistence manager by DeviceTypeId and combines them into the main core. For
 * IdentPlantConfiguration devices it also builds a code reader core and an RFID core on the same
 * persistence manager. Their pages are merged with the main core's into one list, and the
 * IdentificationType option then decides which group stays visible. GetPages, CreateFactory and
 * CreatePersistenceManager each switch on the same device-type strings, and an unknown type throws
 * IdentConfiguratorException.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.ComponentModel;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator;
using Cyravex.Talnedor.Product.IdentConfigurator.Common;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.IdentCommunication;
using Cyravex.Talnedor.Product.IdentConfigurator.IdentPlantConfigurator;
using Cyravex.Talnedor.Product.IdentConfigurator.IdentPlantConfigurator.ViewModels;
using Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.IdentConfigurator.ViewModels
{
    public class IdentConfiguratorMainViewModel : UserSelectionConfiguratorMainViewModel
    {

        #region Constructors and fields

        public const string ApplikationModuleName = "IdentConfigurator";

        private readonly IAccessoryTypeService   _accessoryTypeService;
        private readonly IStateMachineClientBusiness   _businessStateMachineClient;
        private readonly IChangeTrackingService        _changeTrackingService;
        private readonly ICommercialService            _commercialService;
        private readonly IDeviceFactoryService         _deviceFactoryService;
        private readonly IDialogService                _dialogService;
        private readonly ILocaleAppComponent           _localeAppComponent;
        private readonly IPopupService                 _popupService;
        private readonly IProductService               _productService;
        private readonly ISolutionGraph                _solutionGraph;
        private readonly ITextAppComponent             _textAppComponent;
        private readonly IInfoWaitingPopUpService      _waitingPopUpService;
        private readonly IXmlResourceService           _xmlResourceService;
          
        /// <summary>
        /// _codeReaderCore and _rfidCore are assigned only for IdentPlantConfiguration devices,
        /// which is why Reset null-checks them. The other fields are replaced on every Refresh that
        /// finds a device.
        /// </summary>
        private IUserSelectionConfiguratorCore     _codeReaderCore;
        private IUserSelectionConfiguratorCore     _core;
        private IUserSelectionPersistenceManager   _persistenceManager;
        private IUserSelectionConfiguratorCore     _rfidCore;
        private ServiceWrapper                     _serviceWrapper;

        public IdentConfiguratorMainViewModel(IDialogService                   dialogService,
                                              IInfoWaitingPopUpService         waitingPopUpService,
                                              ITextAppComponent                textAppComponent,
                                              ILocaleAppComponent              localeAppComponent,
                                              IStateMachineClientBusiness      businessStateMachineClient,
                                              IChangeTrackingService           changeTrackingService,
                                              ICommercialService               commercialService,
                                              IProductService                  productService,
                                              ISolutionGraph                   solutionGraph,
                                              IUserSelectionService            userSelectionService,
                                              IPopupService                    popupService,
                                              IAccessoryTypeService            accessoryTypeService,
                                              IDeviceFactoryService            deviceFactoryService,
                                              IXmlResourceService              xmlResourceService
                                              )
            : base("IdentConfigurator", userSelectionService, popupService)
        {
            _businessStateMachineClient = businessStateMachineClient;
            _solutionGraph              = solutionGraph;
            _changeTrackingService      = changeTrackingService;
            _textAppComponent           = textAppComponent;
            _commercialService          = commercialService;
            _waitingPopUpService        = waitingPopUpService;
            _productService             = productService;
            _localeAppComponent         = localeAppComponent;
            _dialogService              = dialogService;
            _popupService               = popupService;
            _accessoryTypeService       = accessoryTypeService;
            _deviceFactoryService       = deviceFactoryService;
            _xmlResourceService         = xmlResourceService;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Rebuilds all cores and pages for the currently selected device. With no device selected
        /// it marks the view loaded but without an identifiable, and creates nothing.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            var device = GetSelectedDevice();

            if (device == null)
            {
                Loaded               = true;
                HasNoCurrentIdentifiable = true;
                return;
            }

            var trackedDevice = GetSelectedDevice();
              
            // Factories read GlobalSolutionGraph and CurrentDevice from this wrapper, so the
            // wrapper must be built before any factory.
            _serviceWrapper = new ServiceWrapper(
                                                 _productService,
                                                 _localeAppComponent,
                                                 _textAppComponent,
                                                 _popupService,
                                                 _solutionGraph,
                                                 trackedDevice,
                                                 _changeTrackingService,
                                                 _commercialService,
                                                 _waitingPopUpService,
                                                 _dialogService,
                                                 UserSelectionService,
                                                 _accessoryTypeService,
                                                 _xmlResourceService
                                                 );

            var factory = CreateFactory(trackedDevice, _serviceWrapper);

            _persistenceManager = CreatePersistenceManager(trackedDevice);
            // The factory and the persistence manager are chosen separately by device type, and
            // the core combines them.
            _core               = CreateCore(_persistenceManager, factory);

            // Reset runs after the new main core is assigned but before the extra cores are
            // replaced. The code reader and RFID cores from a previous plant refresh are therefore
            // unsubscribed and reset here.
            Reset();

            Loaded = true;

            if (device.DeviceTypeId == "IdentPlantConfiguration")
            {
                // Both extra cores share the main core's persistence manager, and each gets its
                // own factory built from the same wrapper.
                _codeReaderCore = CreateCore(_persistenceManager, new CodeReaderConfiguratorFactory(_serviceWrapper, _serviceWrapper.GlobalSolutionGraph, _serviceWrapper.CurrentDevice));
                _rfidCore       = CreateCore(_persistenceManager, new RfidConfiguratorFactory(_serviceWrapper, _serviceWrapper.GlobalSolutionGraph, _serviceWrapper.CurrentDevice));

                // Both handlers are removed in Reset, so repeated refreshes do not stack
                // subscriptions on these cores.
                _codeReaderCore.TechnicalCompareRequested += OnTechnicalCompareRequested;
                _rfidCore.TechnicalCompareRequested       += OnTechnicalCompareRequested;
            }

            // GetIdentPlantPages reads _codeReaderCore and _rfidCore, so both must already exist
            // when the plant pages are built.
            Refresh(_core);

            if (trackedDevice.DeviceTypeId == "IdentPlantConfiguration")
            {
                // For plant configurations, later changes to the IdentificationType option re-run
                // page visibility through OnCoreObjectChanged.
                _core.Model.ObjectChanged += OnCoreObjectChanged;

                var rfidCodeReader = IdentPlantStructureHelper.GetIdentificationTypeOption(_core.Model);
                // Applies the initial visibility from the option's current value once the pages
                // exist.
                RefreshPagesVisibility(rfidCodeReader);
            }
        }

        /// <summary>
        /// Detaches and resets the extra cores before the base reset. Either one may be null when
        /// no plant configuration has been loaded.
        /// </summary>
        public override void Reset()
        {
            if (_codeReaderCore != null)
            {
                _codeReaderCore.TechnicalCompareRequested -= OnTechnicalCompareRequested;
                _codeReaderCore.Reset();
            }

            if (_rfidCore != null)
            {
                _rfidCore.TechnicalCompareRequested -= OnTechnicalCompareRequested;
                _rfidCore.Reset();
            }

            base.Reset();
        }

        #endregion

        #region Protected methods

        protected override IEnumerable<PageViewModel> GetPages(IUserSelectionConfiguratorCore core)
        {
            // Reads the selected device again from the state machine client rather than reusing
            // the device Refresh found.
            var deviceType = GetSelectedDevice().DeviceTypeId;

            switch (deviceType)
            {
                case "IdentPlantConfiguration":
                    return GetIdentPlantPages(core);
                case "RfidSystems":
                // RfidSystems and HandheldSystems share the same RFID page set.
                case "HandheldSystems":
                    return GetRfidPages(core);
                case "CodeReadingSystems":
                    return GetCodeReadingPages(core);
                case "IdentTransponder":
                    return GetPagesForTransponderCore(core);
                case "IdentCommunication":
                    return GetPagesForIdentCommunication(core);
                default:
                    throw new IdentConfiguratorException($"DeviceType {deviceType} is not supported.");
            }
        }

        #endregion

        #region Private methods

        private IUserSelectionConfiguratorCore CreateCore(IUserSelectionPersistenceManager persistenceManager, CommonIdentConfiguratorFactory factory)
        {
            // The factory supplies both the object factory and its own ModelInitializer to the new
            // core.
            return new UserSelectionConfiguratorCore(persistenceManager,
                                                     _changeTrackingService,
                                                     factory,
                                                     factory.ModelInitializer,
                                                     _textAppComponent,
                                                     _commercialService,
                                                     _waitingPopUpService,
                                                     _localeAppComponent,
                                                     _dialogService,
                                                     UserSelectionService
                                                     );
        }

        private static CommonIdentConfiguratorFactory CreateFactory(Device device, ServiceWrapper serviceWrapper)
        {
            switch (device.DeviceTypeId)
            {
                case "IdentPlantConfiguration":
                    return new IdentPlantConfiguratorFactory(serviceWrapper);

                case "RfidSystems":
                case "HandheldSystems":
                    // RfidSystems, HandheldSystems and IdentTransponder all get an
                    // RfidConfiguratorFactory. Transponders differ only in the pages GetPages
                    // gives them.
                    return new RfidConfiguratorFactory(serviceWrapper, serviceWrapper.GlobalSolutionGraph, serviceWrapper.CurrentDevice);

                case "CodeReadingSystems":
                    return new CodeReaderConfiguratorFactory(serviceWrapper, serviceWrapper.GlobalSolutionGraph, serviceWrapper.CurrentDevice);

                case "IdentTransponder":
                    return new RfidConfiguratorFactory(serviceWrapper, serviceWrapper.GlobalSolutionGraph, serviceWrapper.CurrentDevice);

                case "IdentCommunication":
                    return new IdentCommunicationFactory(serviceWrapper, serviceWrapper.GlobalSolutionGraph, serviceWrapper.CurrentDevice);

                default:
                    throw new IdentConfiguratorException($"DeviceType {device.DeviceTypeId} is not supported.");
            }
        }

        private IUserSelectionPersistenceManager CreatePersistenceManager(Device device)
        {
            switch (device.DeviceTypeId)
            {
                case "IdentPlantConfiguration":
                    return new IdentPlantPersistenceManager(device, UserSelectionService);

                case "RfidSystems":
                case "CodeReadingSystems":
                case "IdentTransponder":
                case "IdentCommunication":
                case "HandheldSystems":
                    // Every supported type except the plant configuration shares this persistence
                    // manager, which also gets the locale component.
                    return new IdentPersistenceManagerWithActions(device, UserSelectionService, _localeAppComponent);

                default:
                    throw new IdentConfiguratorException($"DeviceType {device.DeviceTypeId} is not supported.");
            }
        }

        private IEnumerable<PageViewModel> GetCodeReadingPages(IUserSelectionConfiguratorCore core)
        {
            // Tagging happens lazily, as each page is enumerated.
            foreach (var page in GetPagesForCodeReaderCore(core))
            {
                page.PageType = IdentPageType.CodeReaderPage;
                yield return page;
            }
        }

        /// <summary>
        /// Same code reader pages as GetPagesForCodeReaderCore but without an overview page, since
        /// the plant list ends with a single result page instead.
        /// </summary>
        private IEnumerable<IdentPageViewModel> GetIdentCodeReaderPages(IUserSelectionConfiguratorCore codeReaderCore)
        {
            yield return new SystemPageViewModel(codeReaderCore);
            yield return new CameraAndLensPageViewModel(codeReaderCore, _productService);
            yield return new LightsAndFiltersPageViewModel(codeReaderCore);
            yield return new CommunicationPageViewModel(codeReaderCore, _serviceWrapper);
            yield return new ConnectionPageViewModel(codeReaderCore);
            yield return new AccessoryPageViewModel(codeReaderCore);
        }

        /// <summary>
        /// Yields the start page, six code reader pages, five RFID pages, then the result page, in
        /// that order. The start and result pages are not retagged here and keep their own
        /// PageType.
        /// </summary>
        private IEnumerable<PageViewModel> GetIdentPlantPages(IUserSelectionConfiguratorCore core)
        {
            yield return new StartPageViewModel(core);

            foreach (var page in GetIdentCodeReaderPages(_codeReaderCore))
            {
                page.PageType = IdentPageType.CodeReaderPage;
                yield return page;
            }

            foreach (var page in GetIdentRfidPages(_rfidCore))
            {
                page.PageType = IdentPageType.RfidPage;
                yield return page;
            }
            
            // The result page gets the main core and both extra cores.
            yield return new ResultPageViewModel(core, _rfidCore, _codeReaderCore, _serviceWrapper, _deviceFactoryService);
        }

        /// <summary>
        /// RFID pages for the plant list, without the overview page that GetPagesForRfidCore adds.
        /// </summary>
        private IEnumerable<IdentPageViewModel> GetIdentRfidPages(IUserSelectionConfiguratorCore rfidCore)
        {
            yield return new PropertiesPageViewModel(rfidCore);
            yield return new TransponderAndReaderPageViewModel(rfidCore, _serviceWrapper);
            yield return new CommunicationPageViewModel(rfidCore, _serviceWrapper);
            yield return new ConnectionPageViewModel(rfidCore);
            yield return new FieldDataPageViewModel(rfidCore);
        }

        private IEnumerable<IdentPageViewModel> GetPagesForCodeReaderCore(IUserSelectionConfiguratorCore core)
        {
            yield return new SystemPageViewModel(core);
            yield return new CameraAndLensPageViewModel(core, _productService);
            yield return new LightsAndFiltersPageViewModel(core);
            yield return new CommunicationPageViewModel(core, _serviceWrapper);
            yield return new ConnectionPageViewModel(core);
            yield return new AccessoryPageViewModel(core);
            yield return new OverviewPageViewModel(core, _solutionGraph);
        }

        private IEnumerable<PageViewModel> GetPagesForIdentCommunication(IUserSelectionConfiguratorCore core)
        {
           // Unlike the code reader and RFID sets, these pages are returned without setting a
           // PageType.
           yield return new CommunicationPageViewModel(core, _serviceWrapper);
           yield return new OverviewPageViewModel(core, _solutionGraph);
        }
        /// <summary>
        /// The overview page comes before the field data page in this set.
        /// </summary>
        private IEnumerable<IdentPageViewModel> GetPagesForRfidCore(IUserSelectionConfiguratorCore core)
        {
            yield return new PropertiesPageViewModel(core);
            yield return new TransponderAndReaderPageViewModel(core, _serviceWrapper);
            yield return new CommunicationPageViewModel(core, _serviceWrapper);
            yield return new ConnectionPageViewModel(core);
            yield return new OverviewPageViewModel(core, _solutionGraph);
            yield return new FieldDataPageViewModel(core);
        }
        private IEnumerable<IdentPageViewModel> GetPagesForTransponderCore(IUserSelectionConfiguratorCore core)
        {
            yield return new PropertiesPageViewModel(core);
            yield return new TransponderAndReaderPageViewModel(core, _serviceWrapper);
            yield return new OverviewPageViewModel(core, _solutionGraph);
        }

        private IEnumerable<PageViewModel> GetRfidPages(IUserSelectionConfiguratorCore core)
        {
            foreach (var page in GetPagesForRfidCore(core))
            {
                page.PageType = IdentPageType.RfidPage;
                yield return page;
            }
        }

        private Device GetSelectedDevice()
        {
            // Each call queries the state machine client afresh. Refresh and GetPages call it
            // separately.
            return _businessStateMachineClient.GetSelectedDevice();
        }

        private void OnCoreObjectChanged(object sender, ObjectChangedEventArgs e)
        {
            // Only reacts when the changed object is an optional string named IdentificationType.
            // All other model changes are ignored.
            if (!(sender is UserSelectionConfiguratorOptionalString optionalString))
                return;

            if (optionalString.Name != "IdentificationType")
                return;

            RefreshPagesVisibility(optionalString);
        }

        /// <summary>
        /// Changes nothing when the option is null, and only pages that are IdentPageViewModel are
        /// considered.
        /// </summary>
        private void RefreshPagesVisibility(UserSelectionConfiguratorOptionalString rfidCodeReader)
        {
            if (rfidCodeReader == null)
                return;

            var pages = Pages.OfType<IdentPageViewModel>();

            if (rfidCodeReader.HasValue)
            {
                // The value "Rfid" shows RFID pages. Any other value shows code reader pages, and
                // IdentConfiguratorPage pages always stay shown. For example, "Rfid" hides all six
                // code reader pages in the plant list.
                var desiredPageType = rfidCodeReader.ValueIsEqualTo("Rfid") ? IdentPageType.RfidPage : IdentPageType.CodeReaderPage;
                pages.ForEach(page =>
                {
                    page.ShowPage = page.PageType == desiredPageType || page.PageType == IdentPageType.IdentConfiguratorPage;
                });
            }
            else
            {
                // With no identification type chosen, every non-IdentConfiguratorPage page is
                // hidden. IdentConfiguratorPage pages keep their current visibility.
                pages
                    .Where(identPage => identPage.PageType != IdentPageType.IdentConfiguratorPage)
                    .ForEach(page =>
                    {
                        page.ShowPage = false;
                    });
            }
        }

        #endregion
    }
}
