/*
 * Shows the properties of the parent module's current device inside a plugin page by building a
 * properties presenter and exposing it through DeviceProperties. Refresh drives the work: it
 * resolves device details through the plugin module, turns them into at most one
 * DeviceInformations entry, and derives a property filter from them. It then fills a
 * PropertiesPresenterMetaInfos and asks ProjectDevicePropertiesPresenterFactory for a new
 * presenter. The injected services are only stored and passed on to that factory. The presenter in
 * DeviceProperties is the one piece of shared state: Refresh replaces it, and Dispose and Reset
 * dispose it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Plugin.PropertyGrid;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Plugin;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    public class PluginDevicePropertiesViewModel : PluginWrapperViewModel
    {
        private readonly PluginModule _module;
        private readonly PluginModuleWrapperBase _parent;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly IKeyboardService _keyboardService;
        private readonly IDevicePropertiesStrategyRepository _devicePropertiesStrategyRepository;
        private readonly IPluginDeviceAnalyzer _pluginDeviceAnalyzer;
        private readonly IPluginRepository _pluginRepository;
        private readonly ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;
        private readonly Cyravex.Base.Locale.ILocaleAppComponent _localeAppComponent;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly IProductService _productService;
        private readonly Cyravex.Base.Text.ITextAppComponent _textAppComponent;
        /// <summary>
        /// Presenter currently exposed to the view; Refresh replaces it and Dispose and Reset
        /// dispose it.
        /// </summary>
        private IPropertiesPresenter _deviceProperties;

        /// <summary>
        /// The module and parent go to the base wrapper as well as into fields; every other service
        /// is kept only so Refresh can hand it to the presenter factory.
        /// </summary>
        public PluginDevicePropertiesViewModel(PluginModule module, PluginModuleWrapperBase parentModule, 
            IDialogService dialogService, IPopupService popupService, IKeyboardService keyboardService, 
            IDevicePropertiesStrategyRepository devicePropertiesStrategyRepository, 
            IPluginDeviceAnalyzer pluginDeviceAnalyzer, IPluginRepository pluginRepository,
            ITextProvider<string> textProvider, ICommercialService commercialService,
            ITechnicalCompareService technicalCompareService, Cyravex.Base.Locale.ILocaleAppComponent localeAppComponent,
            IStateMachineClientBusiness stateMachineClientBusiness, Cyravex.Base.Text.ITextAppComponent textAppComponent, IProductService productService)
            : base(module, parentModule)
        {
            _module = module;
            _parent = parentModule;
            _dialogService = dialogService;
            _popupService = popupService;
            _keyboardService = keyboardService;
            _devicePropertiesStrategyRepository = devicePropertiesStrategyRepository;
            _pluginDeviceAnalyzer = pluginDeviceAnalyzer;
            _pluginRepository = pluginRepository;
            _textProvider = textProvider;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
            _localeAppComponent = localeAppComponent;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _textAppComponent = textAppComponent;
            _productService = productService;
        }

        public IPropertiesPresenter DeviceProperties
        {
            get
            {
                return _deviceProperties;
            }
            // There is no equality check, so every assignment, including the one in Refresh,
            // raises a change notification.
            set
            {
                _deviceProperties = value;
                OnPropertyChanged(nameof(DeviceProperties));
            }
        }

        public override void Dispose()
        {
            // The presenter is disposed before the base wrapper, and only when one has been
            // created.
            DeviceProperties?.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// The parent supplies an accessor for its current device, and the module computes the
        /// details from it. Only AttachedDevicePropertiesModule and CustomDevicePropertiesModule
        /// are recognised; any other module type yields null.
        /// </summary>
        private IDeviceDetails GetDeviceDetails()
        {
            IReadOnlyDevice device = _parent.CreateAccessorForCurrentDevice();
            IDeviceDetails details = null;

            AttachedDevicePropertiesModule attachedDevicePropertiesModule = _module as AttachedDevicePropertiesModule;
            if (attachedDevicePropertiesModule != null)
            {
                details = attachedDevicePropertiesModule.GetDeviceDetails(device);
            }
            
            CustomDevicePropertiesModule customDevicePropertiesModule = _module as CustomDevicePropertiesModule;
            if (customDevicePropertiesModule != null)
            {
                details = customDevicePropertiesModule.GetDeviceDetails(device);
            }

            return details;
        }

        /// <summary>
        /// Yields either nothing or exactly one entry. It is empty when there are no details or
        /// their Mlfb is null. Otherwise the entry pairs an article holding that Mlfb with the
        /// parent's selected device and a description looked up for the current culture.
        /// </summary>
        private IEnumerable<DeviceInformations> GetDeviceInformation()
        {
            // Resolves the details on its own, so Refresh, which also calls GetDeviceDetails,
            // computes them twice per refresh.
            var details = GetDeviceDetails();
            if (details == null || details.Mlfb == null)
            {
                yield break;
            }

            DeviceInformations deviceInformation = new DeviceInformations
            {
                MasterArticle = new Cyravex.Business.ProductDefinition.Model.Article.Article
                {
                    Mlfb = details.Mlfb
                },
                Device = _parent.GetSelectedDevice(),
                Description = _productService.GetDescription(details.Mlfb, _localeAppComponent.CurrentCulture)
            };

            yield return deviceInformation;
        }

        /// <summary>
        /// Steps run in this order: base refresh, details and device information, filter, meta
        /// infos, new presenter, disposal of the old presenter, refresh of the new one.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            var details = GetDeviceDetails();
            // Materialised with ToList so the single lazy sequence is not re-run by Any, First and
            // the meta infos.
            var deviceInformation = GetDeviceInformation().ToList();

            PluginIdentifiablePropertyGridItemDecorator decorator = null;
            // A decorator is built only when both details and device information exist, and it
            // uses the device of the first and only entry.
            if (details != null && deviceInformation.Any())
            {
                decorator = new PluginIdentifiablePropertyGridItemDecorator(deviceInformation.First().Device, details.EquipmentIdentifierDisplayMode);
            }

            // Without a decorator the filter is a function that returns a new empty list on each
            // call, so GetFilteredPropertyItems is never null.
            var filterFunc = decorator != null ? decorator.GetFilteredItems() : new Func<IList<Cyravex.PropertyGrid.PropertyGridItem>>(() => { return new List<Cyravex.PropertyGrid.PropertyGridItem>(); });


            // All navigation to configurators and the article selector is turned off, and so are
            // additional actions and the device list. Device details are disabled exactly when no
            // device information was produced.
            PropertiesPresenterMetaInfos metaInfos = new PropertiesPresenterMetaInfos
            {
                StateMachineClientBusiness = _stateMachineClientBusiness,
                ShowGoToDc24VoltConfigurator = false,
                ShowGoToArticleSelector = false,
                ShowGoToConfigurator = false,
                DisableAdditionalActions = true,
                DisableDeviceDetails = !deviceInformation.Any(),
                DeviceInformation = deviceInformation,
                DisableDeviceList = true,
                GetFilteredPropertyItems = filterFunc,
                CommercialService = _commercialService,
                LocaleAppComponent = _localeAppComponent,
                TextAppComponent = _textAppComponent,
                ShowGoToIpcConfigurator = false
            };

            // The old presenter is kept so it is disposed only after DeviceProperties already
            // points to its replacement.
            var previousProperties = DeviceProperties;
            DeviceProperties = ProjectDevicePropertiesPresenterFactory.GetProjectDevicePropertiesPresenter(metaInfos,
                _dialogService, _popupService, _keyboardService, _devicePropertiesStrategyRepository,
                _pluginDeviceAnalyzer, _pluginRepository, _textProvider, _commercialService, _technicalCompareService);
            previousProperties?.Dispose();
            // The freshly created presenter is refreshed here, after the swap, to load its
            // content.
            DeviceProperties?.Refresh();
        }

        /// <summary>
        /// Disposes the presenter after the base reset but keeps the reference, so DeviceProperties
        /// still returns that instance until the next Refresh replaces it.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            DeviceProperties?.Dispose();
        }
    }
}
