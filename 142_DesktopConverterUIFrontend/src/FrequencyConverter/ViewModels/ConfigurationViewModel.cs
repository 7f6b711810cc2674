/*
 * Assembles the frequency converter configuration page from four child view models (product
 * articles, details, options and sum state), all sharing one change observer, axis and
 * globalization service. The constructor only stores dependencies and reads the portfolio settings
 * and frequency converter from the axis. Initialize builds the children, initializes them, and
 * then creates the cable navigation command. The sum state child must be built after the options
 * child because it reuses the options repair command. The sum state also receives a command that
 * opens the multi-axis move dialog; that command is enabled only while a CUA is configured and the
 * axis is not yet in a group.
 */
using System.Globalization;
using System.Windows.Input;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;
using Desktop.Multiaxis.UI.Interfaces;
using Cyravex.Base.Ui.Controls;
using Microsoft.Practices.Prism.Commands;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_DEV_GetDetails4Developer;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Desktop.Common.Infrastructure.Globalization;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.ViewModels
{
    /// <summary>
    /// Navigatable page for the converter configure module; the base constructor receives the axis,
    /// the navigator and SizerModule.ConverterConfigure.
    /// </summary>
    public class ConfigurationViewModel : NavigatableViewModelBase
    {
        private SumStateConfigViewModel _sumStateViewModel;
        private ProductArticlesViewModel _productArticlesViewModel;
        private DetailsViewModel _detailsViewModel;
        private FrequencyConverterOptionsViewModel _optionsViewModel;
        private IDownloadableDatasheet _downloadableDatasheetLink;
        /// <summary>
        /// Shared with every child view model, so all children watch the same change source.
        /// </summary>
        private readonly IChangeObserver _changeObserver;
        private readonly IAxis _axis;
        private readonly ISizerPluginPopUpService _popupService;
        private readonly IServiceBase<GetFreqConvDetailsInput, GetFreqConvDetailsResult> _getFreqConvDetails;
        private readonly ISS_DEV_GetDetails4Developer _getDetails4DeveloperService;
        private IServiceBase<GetConfigurationInput, GetConfigurationResult> _getConfiguration;
        private IServiceBase<Shared.Common.DomainServices.Commons.ConfigurationEngine.ChangeConfigurationInput, Shared.Common.DomainServices.Commons.ConfigurationEngine.ChangeConfigurationResult> _changeConfiguration;
        private IServiceBase<Shared.Common.ApplicationServices.General.SS_StartConfiguration.StartConfigurationInput, Shared.Common.ApplicationServices.General.SS_StartConfiguration.StartConfigurationResult> _startConfiguration;
        private readonly ISizerDesktopGlobalization _globalization;
        /// <summary>
        /// Obtained once in the constructor from the axis and later used to decide whether the
        /// multi-axis move command can execute.
        /// </summary>
        private readonly IReadOnlyFrequencyConverter _fc;
        private readonly IMotorData4ConverterDimensioningFactory _motorData4ConverterDimensioningFactory;
        private readonly IFreqConvDataFactory _converterDataFactory;
        private readonly IConfigHelpDataFactory _configurationHelpFactory;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
        private readonly IDimensioningSpecificationsFactory _dimensioningSpecificationsFactory;
        private readonly IPortfolioSettings _portfolioSettings;
        private readonly IRampUpController _rampUpController;
        private readonly IRepairConfigController _repairConfigController;
        private readonly IMultiAxisDialogs _multiAxisDialogs;

        /// <summary>
        /// Exposed publicly and also forwarded to the details view model in Initialize.
        /// </summary>
        public Shared.Common.DomainModel.Commons.IFeatureToggleState FeatureToggleState { get; }
        private ISizerLogger Logger { get; }

        public ConfigurationViewModel(IChangeObserver changeObserver,
                                      ISizerPluginPopUpService popupService,
                                      IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration,
                                      IServiceBase<Shared.Common.DomainServices.Commons.ConfigurationEngine.ChangeConfigurationInput, Shared.Common.DomainServices.Commons.ConfigurationEngine.ChangeConfigurationResult> changeConfiguration,
                                      IServiceBase<Shared.Common.ApplicationServices.General.SS_StartConfiguration.StartConfigurationInput, Shared.Common.ApplicationServices.General.SS_StartConfiguration.StartConfigurationResult> startConfiguration,
                                      IServiceBase<GetFreqConvDetailsInput, GetFreqConvDetailsResult> getFreqConvDetails,
                                      ISS_DEV_GetDetails4Developer getDetails4DeveloperService,
                                      IAxis axis,
                                      ISizerDesktopGlobalization globalization,
                                      IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory,
                                      IFreqConvDataFactory converterDataFactory,
                                      IConfigHelpDataFactory configurationHelpFactory,
                                      ISizerNavigator sizerNavigator,
                                      IDownloadableDatasheet downloadableDatasheetLink,
                                      IConfigInputBuilderFactory configInputBuilderFactory,
                                      IDimensioningSpecificationsFactory dimensioningSpecificationsFactory,
                                      IRepairConfigController repairConfigController,
                                      IRampUpController rampUpController,
                                      Shared.Common.DomainModel.Commons.IFeatureToggleState featureToggleState,
                                      IMultiAxisDialogs multiAxisDialogs,
                                      ISizerLogger logger)
            : base(axis, sizerNavigator, SizerModule.ConverterConfigure)
        {
            _changeObserver = changeObserver;
            _axis = axis;
            _popupService = popupService;

            _getConfiguration = getConfiguration;
            _startConfiguration = startConfiguration;
            _changeConfiguration = changeConfiguration;
            _getFreqConvDetails = getFreqConvDetails;

            _getDetails4DeveloperService = getDetails4DeveloperService;

            _globalization = globalization;
            _motorData4ConverterDimensioningFactory = motorData4ConverterDimensioningFactory;
            _converterDataFactory = converterDataFactory;

            _configurationHelpFactory = configurationHelpFactory;

            _downloadableDatasheetLink = downloadableDatasheetLink;

            _configInputBuilderFactory = configInputBuilderFactory;
            _dimensioningSpecificationsFactory = dimensioningSpecificationsFactory;

            _repairConfigController = repairConfigController;

            _multiAxisDialogs = multiAxisDialogs;
            _portfolioSettings = _axis.GetPortfolioSettings();
            _fc = _axis.GetFrequencyConverter();
            FeatureToggleState = featureToggleState;
            _rampUpController = rampUpController;
            Logger = logger;
        }

        /// <summary>
        /// A new resource is built on each read; the invariant culture is passed, so the icon
        /// lookup does not depend on the user's language.
        /// </summary>
        public BitmapIconResource NavigateToCableOverviewIcon
        {
            get
            {
                return new BitmapIconResource { BitmapIconSource = _globalization.GetTranslatedPicture("ID_iconCable", CultureInfo.InvariantCulture) };
            }
        }
        /// <summary>
        /// Stays null until Initialize runs, so bindings read before initialization get no command.
        /// </summary>
        public ICommand NavigateToCableOverviewCommand { get; private set; }

        /// <summary>
        /// Each child property goes through SetProperty so that views bound to it see the child
        /// that Initialize creates.
        /// </summary>
        public SumStateConfigViewModel SumStateViewModel
        {
            get { return _sumStateViewModel; }
            set { SetProperty(ref _sumStateViewModel, value); }
        }

        public ProductArticlesViewModel ProductArticlesViewModel
        {
            get { return _productArticlesViewModel; }
            set { SetProperty(ref _productArticlesViewModel, value); }
        }

        public DetailsViewModel DetailsViewModel
        {
            get { return _detailsViewModel; }
            set { SetProperty(ref _detailsViewModel, value); }
        }

        public FrequencyConverterOptionsViewModel OptionsViewModel
        {
            get { return _optionsViewModel; }
            set { SetProperty(ref _optionsViewModel, value); }
        }

        /// <summary>
        /// Construction and initialization are separate passes: all four children are created
        /// first, and only then is each one's Initialize called.
        /// </summary>
        public override void Initialize()
        {
            // The articles controller is built here over the same observer and axis rather than
            // injected.
            ProductArticlesViewModel = new ProductArticlesViewModel(new ProductArticlesController(_changeObserver, _axis), _downloadableDatasheetLink);

            DetailsViewModel = new DetailsViewModel(_changeObserver, _popupService, _getFreqConvDetails, _getDetails4DeveloperService, _axis, _globalization,
                _motorData4ConverterDimensioningFactory, _converterDataFactory, _configInputBuilderFactory, _dimensioningSpecificationsFactory, _rampUpController, FeatureToggleState, Logger);
            // The current culture is read at Initialize time, so a later culture change is not
            // seen by this options instance until the page is initialized again.
            OptionsViewModel = new FrequencyConverterOptionsViewModel(_changeObserver, _getConfiguration, _changeConfiguration, _startConfiguration, _popupService, _converterDataFactory, _globalization.GetCurrentCulture(), _axis, _globalization, _configurationHelpFactory, _configInputBuilderFactory, _repairConfigController, Logger);

            // Must follow the OptionsViewModel assignment because CreateSumStateViewModel reads
            // OptionsViewModel.RepairCommand; moving it earlier would dereference a null options
            // view model.
            SumStateViewModel = CreateSumStateViewModel();

            // The order runs articles, sum state, details, options, so the sum state child
            // initializes before the details and options children it sits beside.
            _productArticlesViewModel.Initialize();
            _sumStateViewModel.Initialize();
            _detailsViewModel.Initialize();
            _optionsViewModel.Initialize();

            // Created last, after every child is ready; it has no dependency on the children.
            NavigateToCableOverviewCommand = new DelegateCommand(OnNavigateToCableOverviewCommandExecute, OnNavigateToCableOverviewCommandCanExecute);
        }

        /// <summary>
        /// Precondition: Initialize must have run, since every child field is dereferenced without
        /// a null check. The teardown order matches the initialization order.
        /// </summary>
        public override void Deinitialize()
        {
            _productArticlesViewModel.Deinitialize();
            _sumStateViewModel.Deinitialize();
            _detailsViewModel.Deinitialize();
            _optionsViewModel.Deinitialize();
        }

        /// <summary>
        /// Always true, so the cable overview command is never disabled.
        /// </summary>
        private bool OnNavigateToCableOverviewCommandCanExecute()
        {
            return true;
        }

        private void OnNavigateToCableOverviewCommandExecute()
        {
            // Uses the navigator held by the base class and passes this page's axis so the cable
            // view opens for the same axis.
            _sizerNavigator.NavigateToCables(_axis);
        }

        /// <summary>
        /// Example: with a CUA configured and the axis not in a group, this is true and the move is
        /// offered. Once the axis is in a group, or when no CUA is configured, it is false.
        /// </summary>
        private bool IsMoveAxisToMultiAxisGroupCommandCanExecute()
        {
            return _fc.HasCuaConfigured() && !_axis.IsUnderMultiAxisGroup();
        }

        /// <summary>
        /// The move command is created here and owned by the sum state view model, which exposes it
        /// to the view; the repair command it gets is the one the options view model already owns.
        /// </summary>
        private SumStateConfigViewModel CreateSumStateViewModel()
        {
            DelegateCommand moveAxisToMultiAxisGroupCommand = new DelegateCommand(ShowMoveAxisToMultiAxisGroupModal, IsMoveAxisToMultiAxisGroupCommandCanExecute);
            return new SumStateConfigViewModel(_changeObserver, OptionsViewModel.RepairCommand, moveAxisToMultiAxisGroupCommand, _axis, _globalization);
        }

        private void ShowMoveAxisToMultiAxisGroupModal()
        {
            // The dialog result decides whether a refresh is needed. Only when it returns true is
            // CanExecute re-evaluated, so the button can disable itself now that
            // IsUnderMultiAxisGroup may report true. The cast relies on the property holding the
            // DelegateCommand built in CreateSumStateViewModel.
            if (_multiAxisDialogs.PmbToMultiAxisDialog(_axis.Id))
            {
                ((DelegateCommand)SumStateViewModel.MoveAxisToMultiAxisGroupCommand).RaiseCanExecuteChanged();
            }
        }
    }
}
