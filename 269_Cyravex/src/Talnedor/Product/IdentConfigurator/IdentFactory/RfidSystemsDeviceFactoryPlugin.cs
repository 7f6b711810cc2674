/*
 * Lets the host create ident device factories. The constructor only stores the injected services.
 * Each GetDeviceFactory call bundles them with the given solution graph into a new ServiceWrapper
 * and returns a new RfidSystemsDeviceFactory for the requested device type, so no two factories
 * share a wrapper. SupportedDeviceTypes tells the host which device types this plugin handles.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.ComponentModel;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using System.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentFactory
{
    public class RfidSystemsDeviceFactoryPlugin : IDeviceFactoryPlugin
    {
        private readonly IProductService _productService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IPopupService _popupService;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly ICommercialService _commercialService;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        private readonly IDialogService _dialogService;
        private readonly IUserSelectionService _userSelectionService;
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IXmlResourceService _xmlResourceService;

        public RfidSystemsDeviceFactoryPlugin(IProductService productService, ILocaleAppComponent localeAppComponent,
            ITextAppComponent textAppComponent, IPopupService popupService, IChangeTrackingService changeTrackingService, ICommercialService commercialService, IInfoWaitingPopUpService waitingPopUpService, IDialogService dialogService, IUserSelectionService userSelectionService, IAccessoryTypeService accessoryTypeService, IXmlResourceService xmlResourceService)
        {
            _productService = productService;
            _localeAppComponent = localeAppComponent;
            _textAppComponent = textAppComponent;
            _popupService = popupService;
            _changeTrackingService = changeTrackingService;
            _commercialService = commercialService;
            _waitingPopUpService = waitingPopUpService;
            _dialogService = dialogService;
            _userSelectionService = userSelectionService;
            _accessoryTypeService = accessoryTypeService;
            _xmlResourceService = xmlResourceService;
        }

        /// <summary>
        /// The solution graph goes both into the wrapper and directly to the factory; the factory
        /// sets the wrapper's CurrentDevice later, in CreateDeviceInternal.
        /// </summary>
        public IDeviceFactory GetDeviceFactory(ISolutionGraph solutionGraph, string deviceType)
        {
            // A new wrapper on every call, so state the factory writes into it, such as
            // CurrentDevice, stays with that factory.
            var serviceWrapper = new ServiceWrapper(_productService, _localeAppComponent, _textAppComponent, _popupService, solutionGraph,null,_changeTrackingService,_commercialService, _waitingPopUpService, _dialogService, _userSelectionService, _accessoryTypeService, _xmlResourceService);
            return new RfidSystemsDeviceFactory(serviceWrapper,solutionGraph, deviceType);
        }

        /// <summary>
        /// Taken from DeviceTypes.IdentificationSystems.IdentFactoryPluginDeviceTypes; the
        /// factory's CanAddArticle handles only the reader, transponder and handheld types.
        /// </summary>
        public IEnumerable<string> SupportedDeviceTypes => DeviceTypes.IdentificationSystems.IdentFactoryPluginDeviceTypes;
    }
}
