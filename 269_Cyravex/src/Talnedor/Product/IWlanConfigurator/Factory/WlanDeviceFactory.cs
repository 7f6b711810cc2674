/*
 * Adds articles to an IWLAN device by running the user-selection configurator engine instead of
 * building articles directly. Each AddArticle call assembles a fresh engine from the injected
 * services and the current Device, writes the article number into the engine's device option,
 * resets the engine, and then looks up the article now on the device. CreateDeviceInternal creates
 * the device itself and attaches it to a project, and rack-based adds are not supported.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Services;
using Cyravex.ComponentModel;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IWlanConfigurator.Helper;
using Cyravex.Talnedor.Product.IWlanConfigurator.Model;
using Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator;
using Cyravex.Windows.Prism.Popup;
using Device = Cyravex.Business.SelectionTool.Model.Device;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Factory;

internal class WlanDeviceFactory : DeviceFactory
{
    /// <summary>
    /// These services are kept only to assemble a new configurator engine on each AddArticle call;
    /// no engine survives between calls.
    /// </summary>
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly ICommercialService _commercialService;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;
    private readonly ITextAppComponent _textAppComponent;
    private readonly IInfoWaitingPopUpService _waitingPopUpService;
    private readonly IProductSpecificService _productSpecificService;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;

    /// <summary>
    /// The base receives null and false for two of its parameters; deviceType comes from the plugin
    /// and becomes this factory's DeviceType.
    /// </summary>
    public WlanDeviceFactory(
        ILocaleAppComponent localeAppComponent,
        IProductService productService,
        IChangeTrackingService changeTrackingService,
        ICommercialService commercialService,
        ITextAppComponent textAppComponent,
        IDialogService dialogService,
        IPopupService popupService,
        IInfoWaitingPopUpService waitingPopUpService,
        ISolutionGraph solutionGraph,
        string deviceType,
        IProductSpecificService productSpecificService,
        IStateMachineClientBusiness stateMachineClientBusiness
    ) : base(localeAppComponent, null, productService, solutionGraph, false)
    {
        _changeTrackingService = changeTrackingService;
        _commercialService = commercialService;
        _textAppComponent = textAppComponent;
        _dialogService = dialogService;
        _popupService = popupService;
        _waitingPopUpService = waitingPopUpService;
        _productSpecificService = productSpecificService;
        _stateMachineClientBusiness = stateMachineClientBusiness;
        DeviceType = deviceType;
    }

    /// <summary>
    /// Set once in the constructor, so CreateDeviceInternal always creates devices of the type the
    /// plugin was asked for.
    /// </summary>
    protected override string DeviceType { get; }

    /// <summary>
    /// Returns null without building an engine when IwlanFilterHelper does not accept mlfb;
    /// otherwise returns whatever GetCreatedArticle finds for mlfb, even if TrySetDevice found no
    /// option to set.
    /// </summary>
    public override Article AddArticle(string mlfb)
    {
        if (!IwlanFilterHelper.IsScalanceWDevice(ProductService, mlfb))
        {
            return null;
        }

        var serviceWrapper = new ServiceWrapper(LocaleAppComponent, SolutionGraph, ProductService, _textAppComponent,
            _productSpecificService)
        {
            PopupService = _popupService
        };
        var modelInitializer = new IwlanModelInitializer(serviceWrapper, _stateMachineClientBusiness);

        var configuratorFactory =
            new IwlanConfiguratorFactory(serviceWrapper, _stateMachineClientBusiness);

        // The selection service is built on the current Device and is shared with the persistence
        // manager below, so both work with the same instance.
        var selectionService = new FactoryUserSelectionService(ProductService, SolutionGraph, Device);

        UserSelectionConfiguratorCore userSelectionConfiguratorCore =
            new UserSelectionConfiguratorCore(
                new IwlanPersistenceManagerWithActions(Device, selectionService), _changeTrackingService,
                configuratorFactory, modelInitializer, _textAppComponent, _commercialService,
                _waitingPopUpService, LocaleAppComponent, _dialogService,
                selectionService, false);

        // Reset runs in finally, so the engine is reset even if setting the option throws; the
        // exception still propagates and GetCreatedArticle is then skipped.
        try
        {
            TrySetDevice(userSelectionConfiguratorCore, mlfb);
        }
        finally
        {
            userSelectionConfiguratorCore.Reset();
        }

        return GetCreatedArticle(mlfb);
    }

    /// <summary>
    /// Devices of this kind have no racks, so this overload always throws.
    /// </summary>
    public override Article AddArticle(Rack rack, string slotName, string mlfb) =>
        throw new NotImplementedException("Device has not racks.");

    /// <summary>
    /// The new device gets this factory's DeviceType, is added to the project in the solution
    /// graph, and has IsOrder set to true before it is returned.
    /// </summary>
    public override Device CreateDeviceInternal(Project project, string? name)
    {
        Device device = SolutionFactory.CreateDevice(name, DeviceType);

        ProjectHelper.AddDevice(SolutionGraph, project, device);
        device.IsOrder = true;
        return device;
    }

    /// <summary>
    /// Tests membership in the "ScalanceW" article group through the product service; AddArticle
    /// runs its own check through IwlanFilterHelper.
    /// </summary>
    public override bool CanAddArticle(string articleMlfb) =>
        ProductService.IsMemberOfArticleGroup(articleMlfb, "ScalanceW");

    #region private helper

    /// <summary>
    /// Walks from page to composition to device option in the engine model; if any step yields null
    /// the method returns silently and nothing is written, otherwise assigning mlfb to the option's
    /// Value is its only change.
    /// </summary>
    private static void TrySetDevice(IUserSelectionConfiguratorCore core, string mlfb)
    {
        var deviceSelectionConfiguratorPage = IwlanStructureHelper.GetDevicePage(core.Model);
        if (null == deviceSelectionConfiguratorPage)
        {
            return;
        }

        var deviceSelectionConfiguratorComposition =
            IwlanStructureHelper.GetDeviceComposition(core.Model, deviceSelectionConfiguratorPage);
        if (null == deviceSelectionConfiguratorComposition)
        {
            return;
        }

        var uiSelectionConfiguratorOptionalString =
            IwlanStructureHelper.GetDeviceOption(core.Model, deviceSelectionConfiguratorComposition);
        if (null == uiSelectionConfiguratorOptionalString)
        {
            return;
        }

        uiSelectionConfiguratorOptionalString.Value = mlfb;
    }

    #endregion
}
