/*
 * Supplies WlanDeviceFactory instances for the "IWLAN" device type. The constructor captures the
 * shared services once, and each GetDeviceFactory call builds a new factory that combines them
 * with the given solution graph and device type, so every factory works on one solution graph.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Services;
using Cyravex.Collections;
using Cyravex.ComponentModel;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Factory;

public class WlanFactoryPlugin : IDeviceFactoryPlugin
{
    /// <summary>
    /// Held only to be forwarded unchanged to each new WlanDeviceFactory.
    /// </summary>
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly ICommercialService _commercialService;
    private readonly IDialogService _dialogService;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IPopupService _popupService;
    private readonly IProductService _productService;
    private readonly ITextAppComponent _textAppComponent;
    private readonly IInfoWaitingPopUpService _waitingPopUpService;
    private readonly IProductSpecificService _productSpecificService;

    /// <summary>
    /// WlanDeviceFactory passes this on to the IWLAN model initializer and configurator factory it
    /// builds per article.
    /// </summary>
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;

    public WlanFactoryPlugin(
        ILocaleAppComponent localeAppComponent,
        IProductService productService,
        IChangeTrackingService changeTrackingService,
        ICommercialService commercialService,
        ITextAppComponent textAppComponent,
        IDialogService dialogService,
        IPopupService popupService,
        IInfoWaitingPopUpService waitingPopUpService,
        IProductSpecificService productSpecificService,
        IStateMachineClientBusiness stateMachineClientBusiness
    )
    {
        _localeAppComponent = localeAppComponent;
        _productService = productService;
        _changeTrackingService = changeTrackingService;
        _commercialService = commercialService;
        _textAppComponent = textAppComponent;
        _dialogService = dialogService;
        _popupService = popupService;
        _waitingPopUpService = waitingPopUpService;
        _productSpecificService = productSpecificService;
        _stateMachineClientBusiness = stateMachineClientBusiness;
    }

    /// <summary>
    /// Yields the single type "IWLAN", the only device type this plugin reports.
    /// </summary>
    public IEnumerable<string> SupportedDeviceTypes => EnumerableExtensions.Yield("IWLAN");

    /// <summary>
    /// A new factory is created on every call and nothing is cached; deviceType is passed through
    /// as given and is not checked against SupportedDeviceTypes here.
    /// </summary>
    public IDeviceFactory GetDeviceFactory(ISolutionGraph solutionGraph, string deviceType) =>
        new WlanDeviceFactory(_localeAppComponent, _productService, _changeTrackingService, _commercialService,
            _textAppComponent, _dialogService, _popupService, _waitingPopUpService, solutionGraph,
            deviceType, _productSpecificService, _stateMachineClientBusiness);
}
