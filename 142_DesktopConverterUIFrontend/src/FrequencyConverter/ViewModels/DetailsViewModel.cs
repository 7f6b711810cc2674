/*
 * Drives the details panel for one selected frequency converter. It passes the chosen product to a
 * controller strategy and to the ramp-up controller, then turns the strategy's latest result into
 * bindable collections, texts and visibility flags. The constructor wraps the details service and
 * the DetailsControllerStrategy in a ControllerStateMachine. InitializeVM subscribes to the
 * strategy's StateChanged event, starts the machine and creates the commands; DeinitializeVM
 * undoes the subscription and stops the machine and the ramp-up view model. UpdateContent rebuilds
 * every collection and then derives the flags, while the show/hide command rebuilds only the
 * section whose button was pressed.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels.RampUp;
using Desktop.Converter.Infrastructure.Globalization;
using Desktop.Converter.UI.Backend.FrequencyConverter.ControllerStrategies;
using Desktop.Converter.UI.Frontend.Common.Models;
using Desktop.Converter.UI.Frontend.FrequencyConverter.Models;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Microsoft.Practices.Prism.Commands;
using Shared.Common.ApplicationServices.Commons;
using Shared.Converter.ApplicationServices;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_DEV_GetDetails4Developer;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Converter.DomainModel.Common;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Help;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.ViewModels
{
    /// <summary>
    /// Adds disposal of the controller state machine to the base details behaviour. The commands
    /// exist only after InitializeVM has run, because they are created there and not in the
    /// constructor.
    /// </summary>
    public class DetailsViewModel : BaseDetailsViewModel, IDisposable
    {
        #region Private variables

        #region Binding variables

        /// <summary>
        /// Backing fields for bound flags and texts, written through SetProperty in their
        /// properties so bindings receive change notification.
        /// </summary>
        private bool _showSolution;
        private string _brakingResistorShowDetailsButtonText;
        private string _brakingResistorSuitabilityTitleText;
        private bool _showFrequencyConverterDetails;
        private bool _showBrakingResistorDetails;
        private bool _showBrakingResistor;
        private bool _showBrakingResistorProductData;

        #endregion

        #region Controller variables

        /// <summary>
        /// Created in the constructor and handed to the state machine. Its Result is what
        /// UpdateContent, the flag methods and the developer-info check read, and its StateChanged
        /// event is what InitializeVM subscribes to.
        /// </summary>
        private readonly DetailsControllerStrategy _controllerStrategy;

        /// <summary>
        /// Runs the details service together with the strategy and logger. It is initialized in
        /// InitializeVM, deinitialized in DeinitializeVM and disposed in Dispose.
        /// </summary>
        private readonly ControllerStateMachine<IServiceBase<GetFreqConvDetailsInput, GetFreqConvDetailsResult>, GetFreqConvDetailsInput, GetFreqConvDetailsResult>
            _controllerStateMachine;

        private ObservableCollection<SuitabilityDetailModel> _brakingResistorSuitabilityCollection;
        private ObservableCollection<SuitabilityDetailModel> _brakingResistorProductDetailsCollection;

        private bool _showProtectiveDevicesInfo;
        private ConfigurableLinkData _protectiveDeviceLink;
        private bool _devInfoButtonIsVisible;
        /// <summary>
        /// Created anew on each InitializeVM. SetConverterToShowDetails writes its DataId, so that
        /// method needs InitializeVM to have run first.
        /// </summary>
        private DeveloperInfoViewModel _developerInfoViewModel;
        private readonly IChangeObserver _changeObserver;

        private readonly ISizerPluginPopUpService _popupService;
        private readonly ISS_DEV_GetDetails4Developer _getDetails4Developer;

        private readonly IAxis _axis;
        private readonly ISizerDesktopGlobalization _globalization;
        private readonly IRampUpController _rampUpController;
        /// <summary>
        /// Created in the constructor with the details-view context, then initialized and
        /// deinitialized together with this view model.
        /// </summary>
        private RampUpViewModel _rampUpViewModel;

        #endregion

        #endregion

        #region Constructor

        public DetailsViewModel(IChangeObserver changeObserver,
            ISizerPluginPopUpService popupService,
            IServiceBase<GetFreqConvDetailsInput, GetFreqConvDetailsResult> getFreqConvDetails,
            ISS_DEV_GetDetails4Developer getDetails4Developer,
            IAxis axis,
            ISizerDesktopGlobalization globalization,
            IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory,
            IFreqConvDataFactory converterDataFactory,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IDimensioningSpecificationsFactory dimensioningSpecificationsFactory,
            IRampUpController rampUpController,
            IFeatureToggleState featureToggleState,
            ISizerLogger logger)
        {
            _changeObserver = changeObserver;
            _popupService = popupService;

            _getDetails4Developer = getDetails4Developer;
            _axis = axis;
            _globalization = globalization;

            // The strategy gets the same change observer, axis and globalization as this view
            // model, plus the four factories passed in.
            _controllerStrategy =
                new DetailsControllerStrategy(changeObserver, _axis, globalization, motorData4ConverterDimensioningFactory, converterDataFactory, configInputBuilderFactory,
                    dimensioningSpecificationsFactory);
            _controllerStateMachine = new ControllerStateMachine<IServiceBase<GetFreqConvDetailsInput, GetFreqConvDetailsResult>, GetFreqConvDetailsInput,
                GetFreqConvDetailsResult>(
                getFreqConvDetails, _controllerStrategy, logger);
            // Frequency rows are visible only when the axis reports a low-voltage supply system.
            // This class sets the flag only here, at construction.
            IsFrequenciesVisible = _axis.IsAxis4LowVoltageSupplySystem();
            _rampUpController = rampUpController;
            _rampUpViewModel = new RampUpViewModel(RampUpViewModel.Context.InDetailsView, _popupService, _rampUpController, _globalization, featureToggleState);
        }
        #endregion

        #region Properties

        public string BrakingResistorShowDetailsButtonText
        {
            get => _brakingResistorShowDetailsButtonText;
            set => SetProperty(ref _brakingResistorShowDetailsButtonText, value);
        }

        public string BrakingResistorSuitabilityTitleText
        {
            get => _brakingResistorSuitabilityTitleText;
            set => SetProperty(ref _brakingResistorSuitabilityTitleText, value);
        }

        /// <summary>
        /// Set only from SetVisibilityFlags, where it is true whenever the result carries
        /// configurable link data.
        /// </summary>
        public bool ShowProtectiveDevicesInfo
        {
            get => _showProtectiveDevicesInfo;
            private set => SetProperty(ref _showProtectiveDevicesInfo, value);
        }

        public bool ShowFrequencyConverterDetails
        {
            get => _showFrequencyConverterDetails;
            set => SetProperty(ref _showFrequencyConverterDetails, value);
        }

        public bool ShowBrakingResistorProductData
        {
            get => _showBrakingResistorProductData;
            set => SetProperty(ref _showBrakingResistorProductData, value);
        }

        public bool ShowBrakingResistor
        {
            get => _showBrakingResistor;
            set => SetProperty(ref _showBrakingResistor, value);
        }

        public bool ShowBrakingResistorDetails
        {
            get => _showBrakingResistorDetails;
            set => SetProperty(ref _showBrakingResistorDetails, value);
        }

        public ObservableCollection<SuitabilityDetailModel> BrakingResistorSuitabilityCollection
        {
            get => _brakingResistorSuitabilityCollection;
            set => SetProperty(ref _brakingResistorSuitabilityCollection, value);
        }

        public ObservableCollection<SuitabilityDetailModel> BrakingResistorProductDetailsCollection
        {
            get => _brakingResistorProductDetailsCollection;
            set => SetProperty(ref _brakingResistorProductDetailsCollection, value);
        }

        /// <summary>
        /// Created in InitializeVM and always executable.
        /// </summary>
        public DelegateCommand<object> OpenProtectiveDeviceUrlCommand { get; private set; }

        /// <summary>
        /// Created in InitializeVM as a DelegateCommand. HandleDeveloperInfoButton and
        /// SetVisibilityFlags cast it back to raise CanExecuteChanged.
        /// </summary>
        public System.Windows.Input.ICommand ShowDeveloperInfoCommand { get; set; }

        public bool DevInfoButtonIsVisible
        {
            get => _devInfoButtonIsVisible;
            set => SetProperty(ref _devInfoButtonIsVisible, value);
        }

        public bool ShowSolution
        {
            get => _showSolution;
            set => SetProperty(ref _showSolution, value);
        }

        public ConfigurableLinkData ProtectiveDeviceLink
        {
            get => _protectiveDeviceLink;
            set => SetProperty(ref _protectiveDeviceLink, value);
        }

        /// <summary>
        /// Evaluated on every read, so the picture follows whatever culture is current when the
        /// binding queries it.
        /// </summary>
        public ImageSource BrakingResistorCharacteristicsImage => _globalization.GetTranslatedPicture("ID_BrakingResistor_Characteristics", _globalization.GetCurrentCulture());

        public RampUpViewModel RampUpViewModel
        {
            get => _rampUpViewModel;
            set => SetProperty(ref _rampUpViewModel, value);
        }

        #endregion

        #region IInitialize

        /// <summary>
        /// Order matters here. ShowDeveloperInfoCommand must exist before HandleDeveloperInfoButton
        /// casts it, and the StateChanged handler is attached before the machine is initialized.
        /// </summary>
        protected override void InitializeVM()
        {
            _controllerStrategy.StateChanged += OnStateChanged;
            _controllerStateMachine.Initialize();
            _brakingResistorShowDetailsButtonText = "ID_Show_Details";
            SuitabilityHeaderText = "ID_FrequencyConverter_Suitability";
            _rampUpViewModel.Initialize();
            _developerInfoViewModel = new DeveloperInfoViewModel(_changeObserver, _getDetails4Developer, _axis);
            ShowDeveloperInfoCommand = new DelegateCommand(OnShowDeveloperInfoCommandExecute, OnShowDeveloperInfoCommandCanExecute);
            // Always executable; the handler itself ignores parameters that are not strings.
            OpenProtectiveDeviceUrlCommand = new DelegateCommand<object>(OnOpenProtectiveDeviceUrlCommandExecute, (x) => true);
            HandleDeveloperInfoButton();
        }

        /// <summary>
        /// Reverses InitializeVM's subscription so the view model stops reacting to strategy state
        /// changes. The commands and the developer-info view model are kept.
        /// </summary>
        protected override void DeinitializeVM()
        {
            _controllerStrategy.StateChanged -= OnStateChanged;
            _controllerStateMachine.Deinitialize();
            _rampUpViewModel.Deinitialize();
        }

        #endregion

        #region Private methods

        private void SetVisibilityFlags()
        {
            // True only when the result has a non-empty DataIdBaseType; a null Result, DataId or
            // base type all count as empty.
            var converterProductDataIsNotEmpty = !string.IsNullOrEmpty(_controllerStrategy.Result?.DataId?.DataIdBaseType);
            // With a null Result the lifted negation yields null and ?? picks true, so "not
            // available in database" is shown. Example: a Result with ProductAvailableInDatabase =
            // true and an empty DataIdBaseType gives NotAvailable false, NoDeviceSelected true and
            // ShowSolution false.
            ShowNotAvailableInDatabase = !_controllerStrategy.Result?.ProductAvailableInDatabase ?? true;
            ShowNoDeviceSelected = !converterProductDataIsNotEmpty && !ShowNotAvailableInDatabase;

            // Exactly one of ShowNotAvailableInDatabase, ShowNoDeviceSelected and ShowSolution
            // ends up true.
            ShowSolution = !ShowNotAvailableInDatabase && !ShowNoDeviceSelected;
            ShowProtectiveDevicesInfo = _controllerStrategy.Result?.ConfigurableLinkData != null;
            // The developer-info can-execute check depends on the Result's order number, so it is
            // re-queried after each update, but only while the button is visible.
            if (DevInfoButtonIsVisible)
            {
                ((DelegateCommand)ShowDeveloperInfoCommand).RaiseCanExecuteChanged();
            }

            SetBrakingResistorVisibility();
        }

        /// <summary>
        /// Builds a fresh factory from the pending/error state, the current Result, the axis's
        /// frequency-converter ambient and voltage settings and the motor selection. Every
        /// collection is then replaced with a new instance rather than edited in place.
        /// </summary>
        protected override void UpdateContent()
        {
            ProtectiveDeviceLink = _controllerStrategy.Result?.ConfigurableLinkData;
            FreqConvPortfolioSelectionSettings portfolioSettings = _axis.GetPortfolioSettings().GetFrequencyConverterPortfolioSelectionSettings();
            bool isMotorSelected = _axis.IsMotorSelected();
            FreqConvDetailFactory detailFactory = new FreqConvDetailFactory(IsPending, ErrorOccurred, _controllerStrategy.Result, portfolioSettings.AmbientConditions,
                portfolioSettings.ConverterVoltageData, _globalization, isMotorSelected);
            // The current expand states feed the factory, so a refresh keeps the detail level the
            // user chose.
            SuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetSuitabilityData(_showFrequencyConverterDetails));
            FrequencyCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetFrequencyData());
            ConverterCapabilityCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetFrequencyConverterProductDetailsCapabilityData());
            BrakingResistorSuitabilityTitleText = detailFactory.GetBrakingResistorSuitabilityTitle();
            BrakingResistorSuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetBrakingResistorSuitabilityData(_showBrakingResistorDetails));
            // A custom braking resistor switches the product rows to braking-chopper data; false
            // or a null Result uses the braking-resistor rows.
            BrakingResistorProductDetailsCollection = new ObservableCollection<SuitabilityDetailModel>(
                _controllerStrategy.Result?.CustomBrakingResistorSelected == true
                    ? detailFactory.GetBrakingChopperProductDetailsSuitabilityData(_showBrakingResistorDetails)
                    : detailFactory.GetBrakingResistorProductDetailsSuitabilityData(_showBrakingResistorDetails));
            // Flags are set last so they match the collections just built from the same Result.
            SetVisibilityFlags();
        }

        /// <summary>
        /// Builds a product id only for a FrequencyConverterBasetype4UI that has a SeriesId. Any
        /// other input, including null, leaves the id null, and that null is still passed to the
        /// strategy.
        /// </summary>
        public override void SetConverterToShowDetails(BaseBasetype4UI basetype4UI, bool considerOptions)
        {
            FrequencyConverterBasetype4UI frequencyConverterBasetype4UI = basetype4UI as FrequencyConverterBasetype4UI;
            FreqConvProductId freqConvProductId = null;
            if (frequencyConverterBasetype4UI != null)
            {
                if (frequencyConverterBasetype4UI.SeriesId != null)
                {
                    // Hyphens are stripped from the order number, so "12-34-5" becomes "12345"; a
                    // null order number stays null.
                    freqConvProductId = new FreqConvProductId(frequencyConverterBasetype4UI.OrderNumber?.Replace("-", string.Empty),
                        frequencyConverterBasetype4UI.SeriesId.Value,
                        frequencyConverterBasetype4UI.Series,
                        frequencyConverterBasetype4UI.ShortOptions,
                        ConverterEnumExtensions.GetCoolingMethod(frequencyConverterBasetype4UI.CoolingMethod),
                        frequencyConverterBasetype4UI.IpProtection,
                        frequencyConverterBasetype4UI.MainPhases,
                        frequencyConverterBasetype4UI.MainsFrequency,
                        frequencyConverterBasetype4UI.ReferenceVoltage);
                }
            }

            _controllerStrategy?.SetFreqConvProductIdToShowDetails(freqConvProductId, considerOptions);
            _developerInfoViewModel.DataId = (FreqConvProductDataId)frequencyConverterBasetype4UI?.DataId!;
            // SetConverterInputData is called only when a product id was built.
            if (freqConvProductId != null)
            {
                var converterInputData =
                    new Shared.Common.DomainModel.Commons.RampUp.RampUpConverterInputData(considerOptions,
                        freqConvProductId.OrderNumber, freqConvProductId.SeriesId, freqConvProductId.ShortOptions, (int)freqConvProductId.CoolingMethod,
                        freqConvProductId.IpProtection, freqConvProductId.MainPhases, freqConvProductId.MainsFrequency, freqConvProductId.ReferenceVoltage);
                _rampUpController.SetConverterInputData(converterInputData);
            }
        }

        /// <summary>
        /// Shows the button only when the environment variable parses as the integer 1. An unset
        /// variable (null) or a non-numeric value fails TryParse and leaves the button hidden.
        /// </summary>
        private void HandleDeveloperInfoButton()
        {
            DevInfoButtonIsVisible = false;
            if (int.TryParse(Environment.GetEnvironmentVariable("SZ4TST_showDeveleoperInfos.frequencyConverter"), out int value) && 1 == value)
            {
                DevInfoButtonIsVisible = true;
                ((DelegateCommand)ShowDeveloperInfoCommand).RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Enabled only when the result has a product id with a non-empty order number, so a null
        /// Result disables it.
        /// </summary>
        private bool OnShowDeveloperInfoCommandCanExecute()
        {
            if (!string.IsNullOrEmpty(_controllerStrategy.Result?.ProductId?.OrderNumber))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Re-initializes the developer-info view model each time before showing it modally. OK
        /// uses its OkCommand, while both Cancel and the header close button go to its
        /// CancelCommand.
        /// </summary>
        private void OnShowDeveloperInfoCommandExecute()
        {
            _developerInfoViewModel.Initialize();
            SizerPopupDefinition popupDefinition = new SizerPopupDefinition { Content = _developerInfoViewModel };
            popupDefinition.TitleTextId = "Frequency Converter - Developer Infos";
            popupDefinition.OkCommand = (System.Windows.Input.ICommand)_developerInfoViewModel.OkCommand;
            popupDefinition.CancelCommand = (System.Windows.Input.ICommand)_developerInfoViewModel.CancelCommand;
            popupDefinition.Buttons = SizerPopupFooterButtons.Ok;
            popupDefinition.Size = SizerPopUpSize.Small;
            popupDefinition.HeaderButtons = SizerPopupHeaderButtons.Close;
            popupDefinition.CloseCommand = (System.Windows.Input.ICommand)_developerInfoViewModel.CancelCommand;
            // Nothing is shown when no popup service was injected.
            _popupService?.ShowModal(popupDefinition);
        }

        /// <summary>
        /// Only string parameters are handled. An unknown button name passes through the switch
        /// without changes, although the factory has already been built.
        /// </summary>
        protected override void OnShowHideDetailCommandExecute(object parameter)
        {
            if (parameter is string buttonName)
            {
                var portfolioSettings = _axis.GetPortfolioSettings().GetFrequencyConverterPortfolioSelectionSettings();
                bool isMotorSelected = _axis.IsMotorSelected();
                FreqConvDetailFactory detailFactory = new FreqConvDetailFactory(IsPending, ErrorOccurred, _controllerStrategy.Result, portfolioSettings.AmbientConditions, portfolioSettings.ConverterVoltageData,
                    _globalization, isMotorSelected);

                switch (buttonName)
                {
                    case "BrakingResistor":
                        ShowBrakingResistorDetails = !ShowBrakingResistorDetails;
                        BrakingResistorShowDetailsButtonText = ShowBrakingResistorDetails ? "ID_Hide_Details" : "ID_Show_Details";
                        // Product data rows appear only while details are expanded and adjusted
                        // resistor or chopper data exists.
                        ShowBrakingResistorProductData = (_controllerStrategy.Result?.CompleteDimensioningData.BrakingResistorAdjustedData != null ||
                                                          _controllerStrategy.Result?.CompleteDimensioningData.BrakingChopperAdjustedData != null) && ShowBrakingResistorDetails;
                        BrakingResistorSuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetBrakingResistorSuitabilityData(_showBrakingResistorDetails));
                        // Same choice as in UpdateContent: true selects chopper rows, while false
                        // or null selects resistor rows.
                        BrakingResistorProductDetailsCollection = new ObservableCollection<SuitabilityDetailModel>(
                            _controllerStrategy.Result?.CustomBrakingResistorSelected switch
                            {
                                true => detailFactory.GetBrakingChopperProductDetailsSuitabilityData(_showBrakingResistorDetails),
                                _ => detailFactory.GetBrakingResistorProductDetailsSuitabilityData(_showBrakingResistorDetails)
                            });
                        break;
                    case "Converter":
                        // Only the converter suitability list depends on this flag, so just that
                        // collection is rebuilt.
                        ShowFrequencyConverterDetails = !ShowFrequencyConverterDetails;
                        ConverterShowDetailsButtonText = ShowFrequencyConverterDetails ? "ID_Hide_Details" : "ID_Show_Details";
                        SuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetSuitabilityData(_showFrequencyConverterDetails));
                        break;
                }
            }
        }

        /// <summary>
        /// The braking resistor section shows when adjusted resistor data exists, a custom resistor
        /// is selected, or regenerative energy is dissipated. Every null along these chains counts
        /// as false.
        /// </summary>
        private void SetBrakingResistorVisibility()
        {
            ShowBrakingResistor = _controllerStrategy?.Result?.CompleteDimensioningData?.BrakingResistorAdjustedData != null || _controllerStrategy?.Result?.CompleteDimensioningData?.BrakingResistorDimensioningResults?.CustomBrakingResistorSelected == true ||
                                  _controllerStrategy?.Result?.CompleteDimensioningData?.RegenerativeEnergyData?.IsEnergyDissipation == true;
            ShowBrakingResistorProductData = (_controllerStrategy?.Result?.CompleteDimensioningData?.BrakingResistorAdjustedData != null || _controllerStrategy?.Result?.CompleteDimensioningData?.BrakingChopperAdjustedData != null) && ShowBrakingResistorDetails;
        }

        /// <summary>
        /// Substitutes the current UI language for the %lang% placeholder, for example "de" under a
        /// German culture. The result is opened with the shell's default handler only if it forms a
        /// valid absolute or relative URI.
        /// </summary>
        private void OnOpenProtectiveDeviceUrlCommandExecute(object parameter)
        {
            if (parameter is string url)
            {
                url = url.Replace("%lang%", _globalization.GetCurrentCulture().TwoLetterISOLanguageName);

                if (Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out var uri))
                {
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(url) { UseShellExecute = true });
                }
            }
        }
        #endregion
        /// <summary>
        /// Disposes only the state machine; the StateChanged subscription is removed by
        /// DeinitializeVM, not here.
        /// </summary>
        public void Dispose()
        {
            _controllerStateMachine?.Dispose();
        }
    }
}
