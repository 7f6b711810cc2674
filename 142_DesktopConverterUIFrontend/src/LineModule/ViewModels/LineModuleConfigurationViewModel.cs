// Written for this build (no file held it): the configuration screen of a line module on its DC link, which 190's LineModuleConfigurationModule creates.
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies;
using Desktop.Converter.UI.Backend.LineModule.Controllers;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Converter.UI.Frontend.LineModule.ViewModels
{
    /// <summary>
    /// Configuration page of a line module: articles, details, options and overall status, as the
    /// motor module's configuration page has them.
    /// </summary>
    public class LineModuleConfigurationViewModel : NavigatableViewModelBase
    {
        /// <summary>
        /// Builds the line module configuration page out of four child view models: product
        /// articles, details, options and an overall status. The constructor only stores its
        /// services. Every Initialize creates new children, publishes them through the bindable
        /// properties and then initializes them. Their controllers share the change observer taken
        /// from the details strategy parameters. The status child receives the options child's
        /// repair command, which fixes the order in which they are created, and Deinitialize passes
        /// the call on to whichever children exist.
        /// </summary>
        private readonly DetailsControllerStrategyParameters _detailsControllerStrategyParameters;
        private readonly IProject _project;
        private readonly IDCLink _dcLink;
        private readonly ILineModule _lineModule;
        private readonly ISizerDesktopGlobalization _globalization;
        private readonly ISizerPluginPopUpService _popupService;
        private readonly ISS_GetLineModuleDetails _getLineModuleDetails;
        /// <summary>
        /// Passed on only to the details view model.
        /// </summary>
        private readonly IDCLinkForLineModuleFactory _dcLinkForLineModuleFactory;
        /// <summary>
        /// Configuration help data, given only to the options view model.
        /// </summary>
        private readonly IConfigHelpDataFactory _configurationHelpFactory;
        /// <summary>
        /// Start, read and change services of the configuration engine; all three go to the options
        /// view model.
        /// </summary>
        private readonly IServiceBase<StartConfigurationInput, StartConfigurationResult> _startConfiguration;
        private readonly IServiceBase<GetConfigurationInput, GetConfigurationResult> _getConfiguration;
        private readonly IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> _changeConfiguration;
        /// <summary>
        /// Datasheet link given to the product articles view model.
        /// </summary>
        private readonly IDownloadableDatasheet _downloadableDatasheetLink;
        /// <summary>
        /// Handed to the options view model together with its configuration services.
        /// </summary>
        private readonly IRepairConfigController _repairConfigController;
        private readonly IFeatureToggleState _featureToggleState;
        private readonly ISizerLogger _logger;

        /// <summary>
        /// The four children stay null until the first Initialize, which is why Deinitialize checks
        /// each one for null.
        /// </summary>
        private LineModuleSumStateViewModel _lineModuleSumStateViewModel;
        private LineModuleProductArticlesViewModel _lineModuleProductArticlesViewModel;
        private LineModuleDetailsViewModel _lineModuleDetailsViewModel;
        private LineModuleOptionsViewModel _lineModuleOptionsViewModel;

        /// <summary>
        /// The base class receives the DC link, not the line module, together with the line-module
        /// configure program module.
        /// </summary>
        public LineModuleConfigurationViewModel(DetailsControllerStrategyParameters detailsControllerStrategyParameters,
                                                IProject project,
                                                IDCLink dcLink,
                                                ILineModule lineModule,
                                                ISizerNavigator sizerNavigator,
                                                ISizerDesktopGlobalization globalization,
                                                ISizerPluginPopUpService popupService,
                                                ISS_GetLineModuleDetails getLineModuleDetails,
                                                IDCLinkForLineModuleFactory dcLinkForLineModuleFactory,
                                                IConfigHelpDataFactory configurationHelpFactory,
                                                IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
                                                IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration,
                                                IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> changeConfiguration,
                                                IDownloadableDatasheet downloadableDatasheetLink,
                                                IRepairConfigController repairConfigController,
                                                IFeatureToggleState featureToggleState,
                                                ISizerLogger logger)
            : base(dcLink, sizerNavigator, Shared.Common.PlugIn.Factories.ProgramModuleFactories.SizerModule.LineModuleConfigure)
        {
            // Dependencies are only stored here, and nothing is created or requested until
            // Initialize.
            _detailsControllerStrategyParameters = detailsControllerStrategyParameters;
            _project = project;
            _dcLink = dcLink;
            _lineModule = lineModule;
            _globalization = globalization;
            _popupService = popupService;
            _getLineModuleDetails = getLineModuleDetails;
            _dcLinkForLineModuleFactory = dcLinkForLineModuleFactory;
            _configurationHelpFactory = configurationHelpFactory;
            _startConfiguration = startConfiguration;
            _getConfiguration = getConfiguration;
            _changeConfiguration = changeConfiguration;
            _downloadableDatasheetLink = downloadableDatasheetLink;
            _repairConfigController = repairConfigController;
            _featureToggleState = featureToggleState;
            _logger = logger;
        }

        /// <summary>
        /// SetProperty notifies a bound view when Initialize assigns a new child; the three
        /// properties below work the same way.
        /// </summary>
        public LineModuleSumStateViewModel LineModuleSumStateViewModel
        {
            get => _lineModuleSumStateViewModel;
            set => SetProperty(ref _lineModuleSumStateViewModel, value);
        }

        public LineModuleProductArticlesViewModel LineModuleProductArticlesViewModel
        {
            get => _lineModuleProductArticlesViewModel;
            set => SetProperty(ref _lineModuleProductArticlesViewModel, value);
        }

        public LineModuleDetailsViewModel LineModuleDetailsViewModel
        {
            get => _lineModuleDetailsViewModel;
            set => SetProperty(ref _lineModuleDetailsViewModel, value);
        }

        public LineModuleOptionsViewModel LineModuleOptionsViewModel
        {
            get => _lineModuleOptionsViewModel;
            set => SetProperty(ref _lineModuleOptionsViewModel, value);
        }

        public override void Initialize()
        {
            // A single change observer, taken from the strategy parameters, is shared by the
            // articles controller, the options view model and the status controller, so all three
            // react to the same changes.
            var changeObserver = _detailsControllerStrategyParameters.ChangeObserver;
            // The child view models are created on every Initialize, so each visit starts fresh.
            LineModuleProductArticlesViewModel = new LineModuleProductArticlesViewModel(
                new LineModuleProductArticlesController(changeObserver, _dcLink, _lineModule), _downloadableDatasheetLink);

            // The details view model receives the whole strategy parameters object, and its
            // globalization comes from those parameters rather than from the injected one.
            LineModuleDetailsViewModel = new LineModuleDetailsViewModel(_detailsControllerStrategyParameters, _dcLink, _dcLinkForLineModuleFactory,
                _getLineModuleDetails, _project, _detailsControllerStrategyParameters.Globalization, _featureToggleState, _logger);

            // The options view model also takes its globalization and line module config input
            // builder factory from the strategy parameters, while the status view model below gets
            // the injected globalization.
            LineModuleOptionsViewModel = new LineModuleOptionsViewModel(changeObserver, _lineModule, _getConfiguration, _changeConfiguration,
                _startConfiguration, _popupService, _detailsControllerStrategyParameters.Globalization, _configurationHelpFactory,
                _detailsControllerStrategyParameters.LineModuleConfigInputBuilderFactory, _repairConfigController, _logger);

            // The status view model gets the options view model's repair command, so options are created first.
            LineModuleSumStateViewModel = new LineModuleSumStateConfigViewModel(new LineModuleSumStateController(changeObserver, _dcLink),
                LineModuleOptionsViewModel.RepairCommand, _globalization);

            // Initialization starts only after all four children are created and assigned, so the
            // repair command the status view model holds already exists even though options are
            // initialized last. The order is articles, status, details, options.
            _lineModuleProductArticlesViewModel.Initialize();
            _lineModuleSumStateViewModel.Initialize();
            _lineModuleDetailsViewModel.Initialize();
            _lineModuleOptionsViewModel.Initialize();
        }

        /// <summary>
        /// The children are deinitialized but kept, and the next Initialize replaces them.
        /// </summary>
        public override void Deinitialize()
        {
            // Children are deinitialized in the same order they were initialized, articles first
            // and options last.
            _lineModuleProductArticlesViewModel?.Deinitialize();
            _lineModuleSumStateViewModel?.Deinitialize();
            _lineModuleDetailsViewModel?.Deinitialize();
            _lineModuleOptionsViewModel?.Deinitialize();
        }
    }
}
