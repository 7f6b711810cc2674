/*
 * Creates and owns the ConfiguratorViewModel for the currently selected device. Update builds an
 * IManager from the device's data and persistence and assigns a new configurator. The data and
 * persistence come from ExternalDalrilinDataWrapper when it provides them; otherwise they are
 * loaded from an XML resource named after the device type and from device persistence. Refresh
 * attaches this object as an observer of change tracking, so each notification rebuilds the
 * configurator. Reset detaches it and drops the configurator.
 */
using System;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.Product.Dalrilin.Configurator;
using Cyravex.Product.Dalrilin.Configurator.Data;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2.ViewModels
{
    internal class MasterViewModel(
        string moduleNameId,
        IUserSelectionService userSelectionService,
        IXmlResourceService xmlResourceService,
        IDevicePersistence devicePersistence,
        IFilterValueSerializer filterValueSerializer,
        IProductService productService,
        IChangeTrackingService changeTracking,
        IPopupService popupService,
        IMessenger messenger,
        ILocaleAppComponent locale,
        IFeatureService featureService,
        IDialogService dialogService,
        ICommercialService commercialService,
        ITechnicalCompareService technicalCompareService) : ModuleViewModelBase(moduleNameId),
        IObserver
    {
        private readonly IChangeTrackingService _changeTracking = changeTracking;
        private readonly IDevicePersistence _devicePersistence = devicePersistence;
        private readonly IDialogService _dialogService = dialogService;
        private readonly ICommercialService _commercialService = commercialService;
        private readonly ITechnicalCompareService _technicalCompareService = technicalCompareService;
        private readonly IFeatureService _featureService = featureService;
        private readonly IFilterValueSerializer _filterValueSerializer = filterValueSerializer;
        private readonly ILocaleAppComponent _locale = locale;
        private readonly IMessenger _messenger = messenger;
        private readonly IPopupService _popupService = popupService;
        private readonly IProductService _productService = productService;
        private readonly IUserSelectionService _userSelectionService = userSelectionService;
        private readonly IXmlResourceService _xmlResourceService = xmlResourceService;
        private ConfiguratorViewModel _configurator;
        private IPersistence _persistence;

        public ConfiguratorViewModel Configurator
        {
            get => _configurator;
            set
            {
                if (_configurator == value)
                {
                    return;
                }

                // The old configurator is reset before it is replaced, which ends its manager and
                // messenger subscriptions; the new one is refreshed so it subscribes and fills
                // itself. Assigning null only resets.
                _configurator?.Reset();
                _configurator = value;
                _configurator?.Refresh();

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Its Data and Persistence are each used when non-null; a null member falls back to
        /// loading for the device.
        /// </summary>
        public IDalrilinDataWrapper ExternalDalrilinDataWrapper { get; set; }

        /// <summary>
        /// Returns null when the selected business object is not a Device. It also stores the
        /// persistence in _persistence, which Update checks on later calls.
        /// </summary>
        private IManager GetManager()
        {
            if (_userSelectionService.GetSelectedBusinessObject() is not Device device)
            {
                return null;
            }

            IData dalrilinData = ExternalDalrilinDataWrapper?.Data ?? GetDalrilinDataLoader(device);
            _persistence = ExternalDalrilinDataWrapper?.Persistence ?? GetDalrilinPersistence(device);

            DalrilinProductData productData = new(dalrilinData, _productService, TextProvider);
            return new Manager(_persistence, dalrilinData, productData);
        }

        private IData GetDalrilinDataLoader(Device device)
        {
            string deviceTypeId = device.DeviceTypeId;
            // For a device type id X, the data comes from the resource X.xml in the Dalrilin
            // location.
            return new DataLoader(_xmlResourceService.GetLocation(deviceTypeId + ".xml", "Dalrilin"), deviceTypeId,
                _featureService);
        }

        private IPersistence GetDalrilinPersistence(Device device)
        {
            return new DalrilinPersistence(_devicePersistence, _filterValueSerializer, device);
        }

        public override void Refresh()
        {
            base.Refresh();
            _changeTracking.Manager.Attach(this);
            Update();
        }

        public override void Reset()
        {
            _changeTracking.Manager.Detach(this);
            Configurator = null;
            base.Reset();
        }

        private void Update()
        {
            // While the last persistence reports that it is writing, no new manager or
            // configurator is built. On the first call _persistence is null and the check passes.
            if (_persistence?.IsWriting() ?? false)
            {
                return;
            }

            IManager manager = GetManager();
            if (manager is null)
            {
                return;
            }

            // A fresh configurator is built on each update; the Configurator setter resets the
            // previous one.
            ConfiguratorViewModel vm = new(_popupService, _productService, _locale, manager, _messenger,
                _userSelectionService, TextProvider, _dialogService, _commercialService,_technicalCompareService);
            Configurator = vm;
        }

        /// <summary>
        /// Any observed change rebuilds everything; sender and arg are ignored.
        /// </summary>
        public void ObserverSubjectUpdated(object sender, object arg)
        {
            Update();
        }
    }
}
