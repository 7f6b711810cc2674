/*
 * Assembles the dimensioning view for one control unit device. OnShowViewModel finds the control
 * unit adapter and its parent control electronics group in the project. It then wires several
 * controllers around them: an assignment controller with its strategy; sidebar controllers for
 * articles, suitability and frequency limitations; an in/out data panel driven by a controller
 * state machine; a properties controller for technical data; and a deferred factory for the
 * configuration view model. Everything goes into a DimensioningViewModel, which is initialized
 * before it is returned. Three of the controllers are also kept in fields, which each show
 * overwrites.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using Desktop.Common.PlugIn.Types;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.CE.Infrastructure.Factories;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.CE.UI.Backend.ControlElectronicsControllers;
using Desktop.CE.UI.Backend.ControlUnitControllers;
using Desktop.CE.UI.Backend.ControlUnitControllers.ControllerInterfaces;
using Desktop.CE.UI.Backend.Interfaces;
using Desktop.CE.UI.Frontend.ViewModels.ControlUnit;
using Cyravex.Plugin;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DateTime;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.CE.ApplicationServices.SS_Assignment;
using Shared.CE.ApplicationServices.SS_GetControlUnitInAndOutputs;
using Shared.CE.ApplicationServices.SS_GetReassignmentTargets;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.UI.Backend.Suitability;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;

namespace Desktop.Plugin.Modules.ControlUnit
{
    /// <summary>
    /// Every call to OnShowViewModel builds a fresh object graph and replaces the three controller
    /// fields set by the previous call.
    /// </summary>
    public sealed class DimensioningModule : DeviceModuleBase
    {
        #region Fields

        /// <summary>
        /// Assignment controller from the latest OnShowViewModel call; null before the first call.
        /// </summary>
        private IAssignmentController? _assignmentController;
        /// <summary>
        /// Properties controller from the latest show, built for the control electronics group
        /// rather than the control unit.
        /// </summary>
        private ICePropertiesController? _cePropertiesController;
        /// <summary>
        /// State machine that runs the get-in-and-outputs service; the in/out panel view model
        /// holds the same instance.
        /// </summary>
        private IControllerStateMachine? _getCuInAndOutputsControllerStateMachine;
        #endregion Fields

        #region Properties

        /// <summary>
        /// Places this module in the dimensioning category.
        /// </summary>
        public override string Category => DeviceModuleTypes.DimensioningType;

        #endregion Properties

        #region Methods

        public override string GetTitle(CultureInfo culture)
        {
            // Title text comes from the desktop globalization service, so Resolver must already be
            // set.
            return Resolver!.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_Dimension", true);
        }

        protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
        {
            // Hiding is handed to SizerModuleHelper.
            SizerModuleHelper.HandleOnHide(viewModel);
        }

        protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
        {
            if (device == null)
            {
                // Rejects a null device before device.Id is used below.
                throw new ArgumentNullException(nameof(device));
            }

            // Project adapter
            var project = Resolver!.Resolve<IProject>();
            // device.Id is taken as the control unit id. The adapter's ParentId then locates the
            // owning control electronics group.
            IControlUnitAdapter controlUnit = project.ControlElectronics.GetControlUnit(device.Id);

            // Controllers for the assignment of the axis to a control unit
            var strategy = new AssignmentControllerStrategy
            (Resolver!.Resolve<IAssignmentDataCollector>(),
             controlUnit,
             Resolver.Resolve<IChangeObserver>(),
             project);

            // This single change observer reference is passed to the articles, suitability,
            // frequency, in/out and properties controllers. The assignment strategy and the
            // dimensioning view model get IChangeObserver from separate Resolve calls.
            IChangeObserver changeObserver = Resolver.Resolve<IChangeObserver>();
            IFunctionModuleContainerFactory functionModuleContainerFactory = Resolver.Resolve<IFunctionModuleContainerFactory>();
            // Found through controlUnit.ParentId, so the control unit must belong to a control
            // electronics group in the project.
            var controlElectronicsGroup = project.ControlElectronics.GetControlElectronics(controlUnit.ParentId);
            // The whole control electronics collection, passed alongside the single group to the
            // assignment controller.
            var controlElectronics = project.ControlElectronics;
            ISizerDesktopGlobalization globalization = Resolver.Resolve<ISizerDesktopGlobalization>();
            IDCLinkForCuDataFactory dcLinkForCuDataFactory = Resolver.Resolve<IDCLinkForCuDataFactory>();
            ILineModuleDataFactory lineModuleDataFactory = Resolver.Resolve<ILineModuleDataFactory>();
            // Null when resolving ISizerLogging yields null; it is then passed on as null to the
            // assignment controller and the configuration view model.
            var logger = Resolver.Resolve<Siemens.Sizer.Logging.Interfaces.ISizerLogging>()?.GetLogger("Controller");
            IRepairControlUnitConfigControllerFactory repairConfigControllerFactory = Resolver.Resolve<IRepairControlUnitConfigControllerFactory>();
            // The same pop-up service reference goes to both the assignment controller and the
            // dimensioning view model.
            ISizerPluginPopUpService assignmentPopupService = Resolver.Resolve<ISizerPluginPopUpService>();
            IControlUnitConfigInputBuilderFactory configInputBuilderFactory = Resolver.Resolve<IControlUnitConfigInputBuilderFactory>();

            // The assignment controller combines the strategy built above, the group, the full
            // control electronics collection and the line module and DC link data factories. It
            // also takes the feature toggle state and the reassignment-targets service.
            _assignmentController = new AssignmentController
            (project,
             controlUnit,
             Resolver.Resolve<IAxisDataForCuFactory>(),
             functionModuleContainerFactory,
             controlElectronicsGroup,
             controlElectronics,
             globalization,
             dcLinkForCuDataFactory,
             lineModuleDataFactory,
             Resolver.Resolve<IControlUnitConfigInput4AxisAssignmentFactory>(),
             Resolver.Resolve<IServiceBase<AssignmentInput, AssignmentResult>>(),
             strategy,
             logger,
             repairConfigControllerFactory,
             assignmentPopupService,
             Resolver.Resolve<IConverterForControlUnitFactory>(),
             Resolver.Resolve<IDBAdapterForControlElectronics>(),
             Resolver.Resolve<IFeatureToggleState>(),
             Resolver.Resolve<ICuReassignmentDataFactory>(),
             Resolver.Resolve<IServiceBase<GetReassignmentTargetsInput, GetReassignmentTargetsResult>>());

            ISizerNavigator sizerNavigator = Resolver.Resolve<ISizerNavigator>();

            // Wraps the same controller instance that is kept in _assignmentController.
            var assignmentViewModel = new AssignmentViewModel
            (_assignmentController, controlUnit, globalization, sizerNavigator);

            // Needed for getting the InAndOut data
            IDBAdapterForControlElectronics controlUnitDBAdapter = Resolver.Resolve<IDBAdapterForControlElectronics>();
            IControlUnitConfigFactory configFactory = Resolver.Resolve<IControlUnitConfigFactory>();
            IConfigurator configurator = Resolver.Resolve<IConfigurator>();
            // Despite the variable name, this is the articles controller; it becomes the first
            // sidebar entry.
            var inAndOutputsController = new ArticlesController(changeObserver, controlUnit);

            // One suitability detail factory is shared by the suitability and frequency
            // limitations controllers.
            ISuitabilityDetailFactory suitabilityDetailFactory = Resolver.Resolve<ISuitabilityDetailFactory>();
            var suitabilityController =
                new ControlUnitSuitabilityController(changeObserver,
                                                     controlUnit,
                                                     suitabilityDetailFactory,
                                                     globalization,
                                                     Resolver.Resolve<IFeatureToggleState>());
            var frequencyLimitationsController = new FrequencyLimitationsController
                                                     (changeObserver,
                                                      controlUnit,
                                                      project,
                                                      suitabilityDetailFactory,
                                                      Resolver.Resolve<IUnitGlobalization>());
            // This strategy is passed both to the state machine and directly to
            // InAndOutputsViewModel, so the panel and the state machine act on one shared strategy
            // object.
            var getCuInAndOutputsControllerStrategy = new GetControlUnitInAndOutputsControllerStrategy(changeObserver,
                                                       project,
                                                       controlUnit,
                                                       configurator,
                                                       globalization,
                                                       configFactory);
            // The state machine's generic arguments are the service type, its input and its
            // result. It takes the resolved service, the strategy above and a logger obtained by a
            // fresh GetLogger call rather than the earlier logger variable.
            _getCuInAndOutputsControllerStateMachine = new ControllerStateMachine<IServiceBase<GetControlUnitInAndOutputsInput, GetControlUnitInAndOutputsResult>, GetControlUnitInAndOutputsInput, GetControlUnitInAndOutputsResult>
                (Resolver!.Resolve<IServiceBase<GetControlUnitInAndOutputsInput, GetControlUnitInAndOutputsResult>>(),
                 getCuInAndOutputsControllerStrategy,
                 Resolver.Resolve<Siemens.Sizer.Logging.Interfaces.ISizerLogging>()?.GetLogger("Controller")
                );
            // The panel receives both the strategy and the stored state machine.
            var inAndOutputsPropertyPanelViewModel = new InAndOutputsViewModel(getCuInAndOutputsControllerStrategy, _getCuInAndOutputsControllerStateMachine);

            // Groups the articles, suitability and frequency controllers, the in/out panel and the
            // downloadable datasheet service for the sidebar.
            var modulesViewModel = new CuSidebarViewModel(inAndOutputsController,
                                                          suitabilityController,
                                                          frequencyLimitationsController,
                                                          inAndOutputsPropertyPanelViewModel,
                                                          Resolver.Resolve<IDownloadableDatasheet>());
            // Needed for the technical data
            IServiceBase<StartConfigurationInput,
                         StartConfigurationResult> startConfigurationService = Resolver!.Resolve<IServiceBase<StartConfigurationInput, StartConfigurationResult>>();

            // Uses the group-level adapter together with the start configuration service resolved
            // just above.
            _cePropertiesController = new CePropertiesController(changeObserver,
                                                                 project,
                                                                 controlElectronicsGroup,
                                                                 globalization,
                                                                 configurator,
                                                                 startConfigurationService,
                                                                 configFactory,
                                                                 configInputBuilderFactory,
                                                                 Resolver.Resolve<Siemens.Sizer.Logging.Interfaces.ISizerLogging>()?.GetLogger("Controller"));

            // Resolved separately from assignmentPopupService; this reference goes to the
            // configuration view model and the dimensioning view model.
            ISizerPluginPopUpService popupService = Resolver.Resolve<ISizerPluginPopUpService>();
            // The configuration view model is not built here. It is built each time
            // DimensioningViewModel invokes this delegate. Each invocation resolves its services
            // again through the Resolver property at call time and creates a new repair controller
            // with ConfigInput4NoInput, so Resolver must still be set when the delegate runs.
            Func<ControlUnitConfigurationViewModel> configurationViewModelCreator = () =>
                new ControlUnitConfigurationViewModel(
                    Resolver.Resolve<IServiceBase<GetConfigurationInput, GetConfigurationResult>>(),
                    Resolver.Resolve<IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult>>(),
                    startConfigurationService,
                    popupService,
                    Resolver.Resolve<IConfigHelpDataFactory>(),
                    globalization,
                    controlElectronicsGroup,
                    project.ControlElectronics,
                    project,
                    controlUnit,
                    controlUnitDBAdapter,
                    configFactory,
                    configInputBuilderFactory,
                    Resolver.Resolve<IDateTimeProvider>(),
                    changeObserver,
                    Resolver.Resolve<IRepairControlUnitConfigControllerFactory>().Create(
                            project.ControlElectronics,
                            controlUnit,
                            new ConfigInput4NoInput()),
                    logger);

            // Receives the properties controller, the assignment and sidebar view models and the
            // creator delegate. Several factories are resolved again here instead of reusing the
            // local variables.
            var viewModel = new DimensioningViewModel(_cePropertiesController,
                                                      assignmentViewModel,
                                                      modulesViewModel,
                                                      configurationViewModelCreator,
                                                      project,
                                                      Resolver.Resolve<IChangeObserver>(),
                                                      popupService,
                                                      controlUnit,
                                                      Resolver.Resolve<ISizerDesktopGlobalization>(),
                                                      functionModuleContainerFactory,
                                                      Resolver.Resolve<IDCLinkForCuDataFactory>(),
                                                      Resolver.Resolve<ILineModuleDataFactory>(),
                                                      sizerNavigator,
                                                      Resolver.Resolve<ISizerNavigationService>(),
                                                      Resolver.Resolve<ISizerModuleNameResolver>(),
                                                      Resolver.Resolve<IAxisDataForCuFactory>(),
                                                      Resolver.Resolve<IRepairControlUnitConfigControllerFactory>(),
                                                      Resolver.Resolve<IControlUnitConfigInput4AxisAssignmentFactory>(),
                                                      assignmentPopupService);

            // Initialize runs before return so the view is populated when shown.
            viewModel.Initialize();
            return viewModel;
        }
        #endregion Methods
    }
}
