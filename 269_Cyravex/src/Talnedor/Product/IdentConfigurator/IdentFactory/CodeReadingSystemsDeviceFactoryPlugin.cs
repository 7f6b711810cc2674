/*
 * Registers the "CodeReadingSystems" device type with the device-creation plugin mechanism and
 * hands out factories for it. The constructor only stores the ten injected services.
 * GetDeviceFactory combines them with the solution graph supplied on each call and returns a new
 * CodeReadingSystemsDeviceFactory every time. No state is shared between the factories apart from
 * these injected services.
 */
using System.Collections.Generic;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentFactory
{
    public class CodeReadingSystemsDeviceFactoryPlugin : IDeviceFactoryPlugin
    {
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly ICommercialService _commercialService;
        private readonly IDialogService _dialogService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IPopupService _popupService;
        private readonly IProductService _productService;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        private readonly IXmlResourceService _xmlResourceService;

        public CodeReadingSystemsDeviceFactoryPlugin(IProductService productService, ILocaleAppComponent localeAppComponent, ITextAppComponent textAppComponent, IPopupService popupService, IChangeTrackingService changeTrackingService, ICommercialService commercialService, IInfoWaitingPopUpService waitingPopUpService, IDialogService dialogService, IAccessoryTypeService accessoryTypeService, IXmlResourceService xmlResourceService)
        {
            _localeAppComponent = localeAppComponent;
            _textAppComponent = textAppComponent;
            _popupService = popupService;
            _changeTrackingService = changeTrackingService;
            _commercialService = commercialService;
            _waitingPopUpService = waitingPopUpService;
            _dialogService = dialogService;
            _accessoryTypeService = accessoryTypeService;
            _xmlResourceService = xmlResourceService;
            _productService = productService;
        }

        /// <summary>
        /// Yields exactly one type key, the same string that CodeReadingSystemsDeviceFactory
        /// returns as its DeviceType.
        /// </summary>
        public IEnumerable<string> SupportedDeviceTypes
        {
            get { yield return "CodeReadingSystems"; }
        }

        /// <summary>
        /// The deviceType argument is not read, modifyExistingDevice is always false, and nothing
        /// is cached, so each call returns a distinct factory bound to the given solution graph.
        /// </summary>
        public IDeviceFactory GetDeviceFactory(ISolutionGraph solutionGraph, string deviceType)
        {
            return new CodeReadingSystemsDeviceFactory(_productService, _localeAppComponent, _textAppComponent, _popupService, solutionGraph, _changeTrackingService, _commercialService, _waitingPopUpService, _dialogService, _accessoryTypeService, _xmlResourceService, false);
        }
    }
}
