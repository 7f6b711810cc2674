/*
 * Provides the portfolio selection page for an axis group. On show, it looks up the axis with the
 * group's id in the resolved project and collects a long list of services from the resolver:
 * globalization, country selection, combinations, gearbox comparison, unit globalization, feature
 * toggles, change observer, load-cycle creation and transform controllers. It also builds two
 * helper objects, MultiAxisDialogs and UpdateArticleModal, and passes everything into
 * AxisPortfolioSelectionViewModel, which is initialized before it is returned. Graph changes are
 * not forwarded, and hiding the page defers to the shared hide helper.
 */
using System.ComponentModel;
using System.Globalization;
using Desktop.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Desktop.Axis.UI.Frontend.ViewModels;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.Backend.Controller;
using Desktop.Multiaxis.UI.Frontend;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Axis.ApplicationServices.SS_GetCountrySelection;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Axis.ApplicationServices.SS_GetGearboxDataForCompare;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Desktop.Axis.UI.Backend.UpdateArticle;

namespace Desktop.Plugin.Modules.Axis;

public class AxisPortfolioSelectionModule : PluginGroupModule
{
    /// <summary>
    /// Resolver must be assigned before GetTitle or OnShow is called; until then it holds null and
    /// every Resolve call throws NullReferenceException.
    /// </summary>
    public IInstanceProvider Resolver { get; set; } = null!;
    /// <summary>
    /// The view model receives this property as its popup service, while MultiAxisDialogs and
    /// UpdateArticleModal each receive the instance resolved from Resolver.
    /// </summary>
    public ISizerPluginPopUpService PopupService { get; set; } = null!;

    public override string GetTitle(CultureInfo culture)
    {
        var globalization = Resolver.Resolve<ISizerDesktopGlobalization>();
        return globalization.GetTranslatedText("ID_Axis_PortfolioSelection", true);
    }

    public override string Category => DeviceModuleTypes.DimensioningType;

    public override bool IsVisible(IReadOnlyExtensibleGroup group)
    {
        // The page is offered for any group that is not null, so the null branch in OnShow is
        // reached only if the host shows it without this check.
        return group != null;
    }

    /// <summary>
    /// Graph change sets are ignored here; nothing is pushed into the view model from this hook.
    /// </summary>
    public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
    {
    }

    public override void OnHide(INotifyPropertyChanged viewModel)
    {
        // No state is kept in the module, so hiding only hands the view model to the shared
        // helper.
        SizerModuleHelper.HandleOnHide(viewModel);
    }

    public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
    {
        // For a null group, no services are resolved and the host gets null, which matches
        // IsVisible returning false for it.
        if (group != null)
        {
            var project = Resolver.Resolve<IProject>();
            // The value returned for the group id goes straight into the view model without a null
            // check.
            var axis = project.GetAxis(group.Id);
            // The dialogs receive their own resolved popup service, globalization, project and
            // common transform controller, and are then passed on as multiAxisDialogsService.
            var portfolioDialogs = new MultiAxisDialogs(Resolver.Resolve<ISizerPluginPopUpService>(), Resolver.Resolve<ISizerGlobalization>(), Resolver.Resolve<IProject>(), Resolver.Resolve<ICommonAxisTransformController>());
            ISizerDesktopGlobalization sizerDesktopGlobalization = Resolver.Resolve<ISizerDesktopGlobalization>();
            IServiceBase<GetCountrySelectionInput, GetCountrySelectionResult> getCountrySelectionService = Resolver.Resolve<IServiceBase<GetCountrySelectionInput, GetCountrySelectionResult>>();
            ISizerPluginPopUpService sizerPopUpService = PopupService;
            ICombinationsServiceCaller combinationsService = Resolver.Resolve<ICombinationsServiceCaller>();
            ISizerNavigator sizerNavigator = Resolver.Resolve<ISizerNavigator>();
            ISS_GetGearboxDataForCompare getGearboxDataForCompareService = Resolver.Resolve<ISS_GetGearboxDataForCompare>();
            IUnitGlobalization unitGlobalization = Resolver.Resolve<IUnitGlobalization>();
            ISS_UpdateArticles updateArticles = Resolver.Resolve<ISS_UpdateArticles>();
            
            
            // UpdateArticleModal is built with the same project instance that was used for the
            // axis lookup. Its logger uses the "Controller" category and becomes null when no
            // logging service is resolved, because of `?.`.
            var updateVm = new UpdateArticleModal(
                updateArticles,
                Resolver.Resolve<IMotorDataProviderForAxisFactory>(),
                Resolver.Resolve<ISizerPluginPopUpService>(),
                Resolver.Resolve<IConfigurator>(),
                Resolver.Resolve<ISizerLogging>()?.GetLogger("Controller"),
                project);
            IFeatureToggleState featureToggle = Resolver.Resolve<IFeatureToggleState>(); 
            IChangeObserver observer = Resolver.Resolve<IChangeObserver>();
            IMechanicalSystemDataFactory mechanicalSystemDataFactory = Resolver.Resolve<IMechanicalSystemDataFactory>();
       

            ICuNewUpdateArticleControllerFactory newUpdateArticleControllerFactory = Resolver.Resolve<ICuNewUpdateArticleControllerFactory>();

            
            MultiAxisDialogs multiAxisDialogsService = portfolioDialogs;
            IAxisTransformController axisTransformController = Resolver.Resolve<IAxisTransformController>();
            IServiceBase<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult> createLoadCycle4DimensioningService = Resolver.Resolve<IServiceBase<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult>>();
            ICreateLoadCycle4DimensioningControllerStrategyFactory createLoadCycle4DimensioningControllerStrategyFactory = Resolver.Resolve<ICreateLoadCycle4DimensioningControllerStrategyFactory>();
            // The logger is resolved again in the same way as for the modal, so it may also be
            // null and must be accepted as null by the view model.
            ISizerLogger? controller = Resolver.Resolve<ISizerLogging>()?.GetLogger("Controller"); 
            // Arguments are passed by position, so their order has to follow the constructor's
            // parameter order exactly; swapping two of the same interface type would not be caught
            // by the compiler.
            var vm = new AxisPortfolioSelectionViewModel(axis, sizerDesktopGlobalization, getCountrySelectionService, sizerPopUpService, combinationsService, sizerNavigator, getGearboxDataForCompareService, unitGlobalization, updateVm, featureToggle, observer, mechanicalSystemDataFactory, newUpdateArticleControllerFactory, multiAxisDialogsService, axisTransformController, createLoadCycle4DimensioningService, createLoadCycle4DimensioningControllerStrategyFactory, controller); 
            // Initialize runs after every dependency is in place and before the view model reaches
            // the host.
            vm.Initialize();
            return vm;
        }
        else
        {        
            return null;
        }
    }
}
