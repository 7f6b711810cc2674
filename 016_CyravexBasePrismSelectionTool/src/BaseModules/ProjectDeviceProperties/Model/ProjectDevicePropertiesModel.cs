/*
 * Gathers the services the device-properties module needs into one object, resolving each from
 * ServiceLocator.Current once in the constructor, so the locator must already hold all eleven
 * registrations when it is built. Every service property is get-only and stays fixed afterwards.
 * SummaryItem is the one settable member and carries the item being shown.
 * SolutionPropertiesViewModel casts SummaryItem to Solution in its own constructor, so SummaryItem
 * has to be set before that view model is created.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model;

internal class ProjectDevicePropertiesModel
{
    public ProjectDevicePropertiesModel()
    {
        IServiceLocator locator = ServiceLocator.Current;
        Messenger = locator.GetInstance<IMessenger>();
        ProductService = locator.GetInstance<IProductService>();
        CommercialService = locator.GetInstance<ICommercialService>();
        LocaleAppComponent = locator.GetInstance<ILocaleAppComponent>();
        LocaleText = locator.GetInstance<ITextAppComponent>();
        ChangeTracking = locator.GetInstance<IChangeTrackingService>();
        SolutionGraph = locator.GetInstance<ISolutionGraph>();
        StateMachineClientBusiness = locator.GetInstance<IStateMachineClientBusiness>();
        NonPersistentProductService = locator.GetInstance<INonPersistentProductService>();
        DevicePropertiesStrategyRepository = locator.GetInstance<IDevicePropertiesStrategyRepository>();
        AppSettings = locator.GetInstance<IAppSettings>();
    }

    public IAppSettings AppSettings { get; }
    public IChangeTrackingService ChangeTracking { get; }
    public ICommercialService CommercialService { get; }
    public IDevicePropertiesStrategyRepository DevicePropertiesStrategyRepository { get; }
    public ILocaleAppComponent LocaleAppComponent { get; }
    public ITextAppComponent LocaleText { get; }
    public IMessenger Messenger { get; }
    public INonPersistentProductService NonPersistentProductService { get; }
    public IProductService ProductService { get; }
    public ISolutionGraph SolutionGraph { get; }
    public IStateMachineClientBusiness StateMachineClientBusiness { get; }
    /// <summary>
    /// The constructor does not fill this, so it stays null until a caller assigns it.
    /// </summary>
    public Identifiable SummaryItem { get; set; }
}
