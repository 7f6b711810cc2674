/*
 * Hosts the motor module configuration page, built from four child view models: product articles,
 * details, options and a summary state. The constructor only stores its dependencies. Initialize
 * creates the children, wires them together, initializes them and creates the cable-overview
 * command, so that command and the child properties stay null until it runs. The summary view
 * model receives the options view model's RepairCommand, so options must be built first.
 * Deinitialize deinitializes the four children in the same order but keeps the instances, and a
 * later Initialize replaces them with new ones.
 */
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Converter.UI.Backend.MotorModule.Controllers;
using Cyravex.Base.Ui.Controls;
using Microsoft.Practices.Prism.Commands;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleDetails;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using System.Globalization;
using System.Windows.Input;

namespace Desktop.Converter.UI.Frontend.MotorModule.ViewModels
{
    public class MotorModuleConfigurationViewModel : NavigatableViewModelBase
    {
        private MotorModuleSumStateViewModel _motorModuleSumStateViewModel;
        private MotorModuleProductArticlesViewModel _motorModuleProductArticlesViewModel;
        private MotorModuleDetailsViewModel _motorModuleDetailsViewModel;
        private MotorModuleOptionsViewModel _motorModuleOptionsViewModel;
        private IDownloadableDatasheet _downloadableDatasheetLink;
        private IChangeObserver _changeObserver;
        private ISizerPluginPopUpService _popupService;
        private IServiceBase<GetMotorModuleDetailsInput, GetMotorModuleDetailsResult> _getMotorModuleDetails;
        private ISizerDesktopGlobalization _globalization;
        private IMotorData4ConverterDimensioningFactory _motorData4ConverterDimensioningFactory;
        private IMotorModuleDataFactory _motorModuleDataFactory;
        private IAxisDataForMMFactory _axisDataForMotorModuleFactory;
        private IConfigHelpDataFactory _configurationHelpFactory;
        private IServiceBase<GetConfigurationInput, GetConfigurationResult> _getConfiguration;
        private IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> _changeConfiguration;
        private IServiceBase<StartConfigurationInput, StartConfigurationResult> _startConfiguration;
        private IAxis _axis;
        private IConfigInputBuilderFactory _configInputBuilderFactory;
        private IMotorModuleInputFactory _motorModuleInputFactory;
        private IRepairConfigController _repairConfigController;
        private IRampUpController _rampUpController;

        /// <summary>
        /// Feature toggle state passed on to the details view model.
        /// </summary>
        private IFeatureToggleState? FeatureToggleState { get; }

        /// <summary>
        /// Logger passed on to the details and options view models.
        /// </summary>
        private ISizerLogger Logger { get;}

        /// <summary>
        /// Stores every dependency without using it yet. The axis, the navigator and the
        /// MotorModuleConfiguration module id go to the navigation base class.
        /// </summary>
        public MotorModuleConfigurationViewModel(IChangeObserver changeObserver,
                                                 ISizerPluginPopUpService popupService,
                                                 IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration,
                                                 IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> changeConfiguration,
                                                 IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
                                                 IServiceBase<GetMotorModuleDetailsInput, GetMotorModuleDetailsResult> getMotorModuleDetails,
                                                 IAxis axis,
                                                 ISizerDesktopGlobalization globalization,
                                                 IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory,
                                                 IMotorModuleDataFactory motorModuleDataFactory,
                                                 IAxisDataForMMFactory axisDataForMotorModuleFactory,
                                                 IConfigHelpDataFactory configurationHelpFactory,
                                                 ISizerNavigator sizerNavigator,
                                                 IDownloadableDatasheet downloadableDatasheetLink,
                                                 IConfigInputBuilderFactory configInputBuilderFactory,
                                                 IMotorModuleInputFactory motorModuleInputFactory,
                                                 IRepairConfigController repairConfigController,
                                                 IRampUpController rampUpController,
                                                 IFeatureToggleState featureToggleState,
                                                 ISizerLogger logger) : base(axis, sizerNavigator, SizerModule.MotorModuleConfiguration)
        {
            this._changeObserver = changeObserver;
            this._popupService = popupService;
            this._getConfiguration = getConfiguration;
            this._startConfiguration = startConfiguration;
            this._changeConfiguration = changeConfiguration;
            this._getMotorModuleDetails = getMotorModuleDetails;
            this._globalization = globalization;
            this._motorData4ConverterDimensioningFactory = motorData4ConverterDimensioningFactory;
            this._motorModuleDataFactory = motorModuleDataFactory;
            this._axisDataForMotorModuleFactory = axisDataForMotorModuleFactory;
            this._configurationHelpFactory = configurationHelpFactory;
            this._axis = axis;
            this._downloadableDatasheetLink = downloadableDatasheetLink;
            this._configInputBuilderFactory = configInputBuilderFactory;
            this._motorModuleInputFactory = motorModuleInputFactory;
            this._repairConfigController = repairConfigController;
            this._rampUpController = rampUpController;
            FeatureToggleState = featureToggleState;
            Logger = logger;
        }

        /// <summary>
        /// Builds a new icon resource on every read, looking up the "ID_iconCable" picture with the
        /// invariant culture rather than the current one.
        /// </summary>
        public BitmapIconResource NavigateToCableOverviewIcon
        {
            get
            {
                return new BitmapIconResource()
                {
                    BitmapIconSource = _globalization.GetTranslatedPicture("ID_iconCable", CultureInfo.InvariantCulture)
                };
            }
        }

        /// <summary>
        /// Assigned in Initialize and null until then.
        /// </summary>
        public ICommand NavigateToCableOverviewCommand { get; private set; }

        /// <summary>
        /// The summary child; Initialize assigns a MotorModuleSumStateConfigViewModel to it.
        /// </summary>
        public MotorModuleSumStateViewModel MotorModuleSumStateViewModel
        {

            get => this._motorModuleSumStateViewModel;
            set => this.SetProperty(ref this._motorModuleSumStateViewModel, value);

        }

        public MotorModuleProductArticlesViewModel MotorModuleProductArticlesViewModel
        {
            get => this._motorModuleProductArticlesViewModel;
            set => this.SetProperty(ref this._motorModuleProductArticlesViewModel, value);
        }

        public MotorModuleDetailsViewModel MotorModuleDetailsViewModel
        {
            get => this._motorModuleDetailsViewModel;
            set => this.SetProperty(ref this._motorModuleDetailsViewModel, value);
        }

        public MotorModuleOptionsViewModel MotorModuleOptionsViewModel
        {
            get => this._motorModuleOptionsViewModel;
            set => this.SetProperty(ref this._motorModuleOptionsViewModel, value);
        }

        /// <summary>
        /// Creates each child from the shared change observer, axis and services, then initializes
        /// all of them. Every call creates new children and replaces any left from an earlier call.
        /// </summary>
        public override void Initialize()
        {
            // Gets a new product-articles controller for this axis; the datasheet link is passed
            // through unchanged.
            MotorModuleProductArticlesViewModel = new MotorModuleProductArticlesViewModel(new MotorModuleProductArticlesController(_changeObserver, _axis),
                                                                                          _downloadableDatasheetLink);

            MotorModuleDetailsViewModel = new MotorModuleDetailsViewModel(_changeObserver,
                                                                          _axis,
                                                                          _motorModuleInputFactory,
                                                                          _getMotorModuleDetails,
                                                                          _globalization,
                                                                          _rampUpController,
                                                                          _popupService,
                                                                          FeatureToggleState,
                                                                          Logger);

            // Receives both the globalization service and the culture current at this moment,
            // which is taken once here.
            MotorModuleOptionsViewModel = new MotorModuleOptionsViewModel(_changeObserver,
                                                                          _getConfiguration,
                                                                          _changeConfiguration,
                                                                          _startConfiguration,
                                                                          _popupService,
                                                                          _motorModuleDataFactory,
                                                                          _configurationHelpFactory,
                                                                          _globalization.GetCurrentCulture(),
                                                                          _axis,
                                                                          _configInputBuilderFactory,
                                                                          _globalization,
                                                                          _repairConfigController,
                                                                          Logger);
            // Must come after the options view model because it takes that view model's
            // RepairCommand, so the summary's repair action is the one exposed by the options
            // view.
            this.MotorModuleSumStateViewModel = new MotorModuleSumStateConfigViewModel(new MotorModuleSumStateController(_changeObserver, _axis),
                                                                                       MotorModuleOptionsViewModel.RepairCommand,
                                                                                       _globalization);

            // Initialization starts only after all four children exist, through the backing fields
            // just set via the properties.
            _motorModuleProductArticlesViewModel.Initialize();
            _motorModuleSumStateViewModel.Initialize();
            _motorModuleDetailsViewModel.Initialize();
            _motorModuleOptionsViewModel.Initialize();

            // Created after the children. Its can-execute always returns true, so the command is
            // never disabled.
            this.NavigateToCableOverviewCommand = new DelegateCommand(OnNavigateToCableOverviewCommandExecute, OnNavigateToCableOverviewCommandCanExecute);
        }

        /// <summary>
        /// Requires that Initialize has run, since the children it deinitializes are created there.
        /// </summary>
        public override void Deinitialize()
        {
            _motorModuleProductArticlesViewModel.Deinitialize();
            _motorModuleSumStateViewModel.Deinitialize();
            _motorModuleDetailsViewModel.Deinitialize();
            _motorModuleOptionsViewModel.Deinitialize();
        }

        private bool OnNavigateToCableOverviewCommandCanExecute()
        {
            return true;
        }

        private void OnNavigateToCableOverviewCommandExecute()
        {
            // Opens the cable overview for this page's axis.
            _sizerNavigator.NavigateToCables(_axis);
        }
    }
}
