/*
 * Backs a dialog that looks up a frequency converter by order number and, when a motor is already
 * selected, configures that motor for the found converter's series before offering the result. The
 * search command checks and completes the typed text, hands it to the search strategy and starts a
 * state machine over the find service. The strategy's result and state events fill the cached base
 * type and configuration and drive the busy, error and availability flags. A successful search
 * either finishes at once or waits for the motor controller's state event. Finishing builds the
 * displayed article and enables OK, which passes everything back to the strategy. Initialize must
 * run before any property or command is used, and Deinitialize undoes its subscriptions.
 */
using System;
using System.Linq;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Desktop.Converter.UI.Backend.FrequencyConverter.ControllerStrategies;
using Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend.Models;
using Desktop.Common.UI.Backend.Helpers;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindFreqConvByOrderNumber;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Converter.DomainModel.FrequencyConverter;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.FrequencyConverter.IConverterDomainServicesImplementation;
using Shared.Converter.DomainServices.Interfaces.Database;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Converter.DomainModel.Common;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend.Helpers;
using System.Globalization;
using System.Windows.Media.Imaging;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.ViewModels
{
    public class SearchOrderNumberDialogViewModel : BindableBase, IViewModel, IDisposable
    {
        private readonly IServiceBase<FindFreqConvByOrderNumberInput, FindFreqConvByOrderNumberResult> _findFreqConvByOrderNumber;
        private readonly ISS_GetImageId _getImageId;
        private readonly ISizerDesktopGlobalization _globalization;
        private readonly ISizerLogger _sizerLogger;
        private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;
        private readonly IDBAdapterForPortfolioSelection _dbAdapterForPortfolio;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory4Converter;
        private readonly Shared.Motor.Infrastructure.Interfaces.Factories.IConfigInputBuilderFactory _configInputBuilderFactory4Motor;
        private readonly IPortfolioSelectionSettingsProviderFactory _portfolioSelectionSettingsProviderFactory;
        private readonly IAxis _axis;
        /// <summary>
        /// Created in Initialize, but started only per search: OnSearchOrderNumberExecute
        /// initialises it and StopPreviousSearchSessionAndInitialiseUi deinitialises it, so each
        /// search gets its own session.
        /// </summary>
        private ControllerStateMachine<IServiceBase<FindFreqConvByOrderNumberInput, FindFreqConvByOrderNumberResult>,
            FindFreqConvByOrderNumberInput, FindFreqConvByOrderNumberResult> _findFreqConvByOrderNumberControllerStateMachine;
        /// <summary>
        /// Runs the shared start-configuration service with the gearbox strategy; initialised once
        /// in Initialize for the dialog's lifetime.
        /// </summary>
        private ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>,
            StartConfigurationInput, StartConfigurationResult> _adapterGearboxStartConfigurationStateMachine;
        private ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>,
            StartConfigurationInput, StartConfigurationResult> _motorStartConfigurationStateMachine;
        /// <summary>
        /// Holds both the search input and its result; every handler below reads the result from
        /// here rather than from event arguments.
        /// </summary>
        private SearchOrderNumberDialogControllerStrategy _searchOrderNumberDialogControllerStrategy;
        private ConfigureMotorWithFreqConvSeriesIdController _configureMotorWithFreqConvSeriesIdController;
        private readonly IUpdatedMotorBaseTypeProviderFactory _updatedSelectedMotorBaseTypeFactory;
        private readonly IServiceBase<StartConfigurationInput, StartConfigurationResult> _startConfiguration;
        private string _orderNumberToSearch;
        private bool _isSearching;
        private bool _isError;
        private string _errorTextId;
        private string _configurationMessage;
        private bool _isProductAvailable;
        private string _productAvailableTextId;
        /// <summary>
        /// Cached together with _freqConvConfiguration: both are assigned non-null in
        /// OnSearchOrderNumberResultChanged, and every other path clears both, so they are either
        /// both set or both null.
        /// </summary>
        private FreqConvBasetypeData _freqConvBaseTypeData;
        private IConfiguration _freqConvConfiguration;
        private ArticleDetailsForUI _foundProduct;

        /// <summary>
        /// Only stores dependencies; the strategies, state machines and commands are not built
        /// until Initialize.
        /// </summary>
        public SearchOrderNumberDialogViewModel(IAxis axis,
            IServiceBase<FindFreqConvByOrderNumberInput, FindFreqConvByOrderNumberResult> findFreqConvByOrderNumber,
            ISS_GetImageId getImageId, ISizerDesktopGlobalization globalization, IUpdatedMotorBaseTypeProviderFactory updatedSelectedMotorBaseTypeFactory,
            IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration, ISizerLogger sizerLogger,
            IDBAdapterForFreqConv dbAdapterForFreqConv,
            IDBAdapterForPortfolioSelection dbAdapterForPortfolio,
            IConfigInputBuilderFactory configInputBuilderFactory4Converter,
            Shared.Motor.Infrastructure.Interfaces.Factories.IConfigInputBuilderFactory configInputBuilderFactory4Motor, IPortfolioSelectionSettingsProviderFactory portfolioSelectionSettingsProviderFactory)

        {
            _findFreqConvByOrderNumber = findFreqConvByOrderNumber;
            _axis = axis;
            _getImageId = getImageId;
            _globalization = globalization;
            _updatedSelectedMotorBaseTypeFactory = updatedSelectedMotorBaseTypeFactory;
            _startConfiguration = startConfiguration;
            _sizerLogger = sizerLogger;
            _dbAdapterForFreqConv = dbAdapterForFreqConv;
            _dbAdapterForPortfolio = dbAdapterForPortfolio;
            _configInputBuilderFactory4Converter = configInputBuilderFactory4Converter;
            _configInputBuilderFactory4Motor = configInputBuilderFactory4Motor;
            _portfolioSelectionSettingsProviderFactory = portfolioSelectionSettingsProviderFactory;
        }

        public DelegateCommand SearchOrderNumberCommand { get; private set; }
        public DelegateCommand OkCommand { get; private set; }
        public DelegateCommand CancelCommand { get; private set; }

        public string OrderNumberToSearch
        {
            get => _orderNumberToSearch;
            // The setter raises CanExecuteChanged on a command created in Initialize, so assigning
            // this before Initialize throws a NullReferenceException.
            set
            {
                SetProperty(ref _orderNumberToSearch, value);
                SearchOrderNumberCommand.RaiseCanExecuteChanged();
            }
        }

        public ArticleDetailsForUI FoundProduct
        {
            get { return _foundProduct; }
            set { SetProperty(ref _foundProduct, value); }
        }

        public bool IsSearching
        {
            get => _isSearching;
            set => SetProperty(ref _isSearching, value);
        }

        public bool IsError
        {
            get => _isError;
            set => SetProperty(ref _isError, value);
        }

        public string ErrorTextId
        {
            get => _errorTextId;
            set => SetProperty(ref _errorTextId, value);
        }

        public string ConfigurationMessage
        {
            get => _configurationMessage;
            set => SetProperty(ref _configurationMessage, value);
        }

        public bool IsProductAvailable
        {
            get => _isProductAvailable;
            set => SetProperty(ref _isProductAvailable, value);
        }

        public string ProductAvailableTextId
        {
            get => _productAvailableTextId;
            set => SetProperty(ref _productAvailableTextId, value);
        }

        /// <summary>
        /// Order matters: the search strategy is subscribed before its state machine exists. The
        /// two start-configuration strategies are built before the motor controller and the state
        /// machines that share them. Commands come last.
        /// </summary>
        public void Initialize()
        {
            _searchOrderNumberDialogControllerStrategy = new SearchOrderNumberDialogControllerStrategy(_axis, _dbAdapterForPortfolio,
                _configInputBuilderFactory4Converter, _globalization.GetCurrentCulture());
            _searchOrderNumberDialogControllerStrategy.ResultChanged += OnSearchOrderNumberResultChanged;
            _searchOrderNumberDialogControllerStrategy.StateChanged += OnSearchOrderNumberServiceStateChanged;
            _findFreqConvByOrderNumberControllerStateMachine =
                new ControllerStateMachine<IServiceBase<FindFreqConvByOrderNumberInput, FindFreqConvByOrderNumberResult>,
                    FindFreqConvByOrderNumberInput, FindFreqConvByOrderNumberResult>(_findFreqConvByOrderNumber,
                    _searchOrderNumberDialogControllerStrategy, _sizerLogger);

            // Built exactly like motorStrategy, but as a separate instance, so the gearbox and
            // motor state machines each report through their own strategy.
            var gearboxStrategy = new StartMotorWithFreqConvConfigurationControllerStrategy(_axis,
                _dbAdapterForFreqConv, _configInputBuilderFactory4Motor, _globalization.GetCurrentCulture());

            var motorStrategy = new StartMotorWithFreqConvConfigurationControllerStrategy(_axis,
                _dbAdapterForFreqConv, _configInputBuilderFactory4Motor, _globalization.GetCurrentCulture());

            // Apart from the freq-conv database adapter and the portfolio selection settings
            // provider for this axis, every FCDataForMotor argument is left at its default.
            _configureMotorWithFreqConvSeriesIdController = new ConfigureMotorWithFreqConvSeriesIdController(_axis,
                motorStrategy, gearboxStrategy, _updatedSelectedMotorBaseTypeFactory, new FCDataForMotor(
                    _dbAdapterForFreqConv, default, default, default, default, default, default,
                    _portfolioSelectionSettingsProviderFactory.GetFreqConvPortfolioSelectionSettingsProvider(_axis.Id), default,
                    default));
            _configureMotorWithFreqConvSeriesIdController.ConfigurationStateChanged += OnMotorConfigurationStateChanged;
            _configureMotorWithFreqConvSeriesIdController.Initialize();

            _motorStartConfigurationStateMachine =
                new ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>,
                    StartConfigurationInput, StartConfigurationResult>(_startConfiguration,
                    motorStrategy, _sizerLogger);
            _motorStartConfigurationStateMachine.Initialize();

            _adapterGearboxStartConfigurationStateMachine =
               new ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>,
                   StartConfigurationInput, StartConfigurationResult>(_startConfiguration,
                   gearboxStrategy, _sizerLogger);
            _adapterGearboxStartConfigurationStateMachine.Initialize();

            OkCommand = new DelegateCommand(OnOkExecute, OnOkCanExecute);

            CancelCommand = new DelegateCommand(OnCancelExecute, OnCancelCanExecute);

            SearchOrderNumberCommand = new DelegateCommand(OnSearchOrderNumberExecute, OnSearchOrderNumberCanExecute);
        }

        /// <summary>
        /// Reverses Initialize, roughly in reverse order. It dereferences every field without null
        /// checks, so it may only be called after Initialize; OnCancelExecute calls it too.
        /// </summary>
        public void Deinitialize()
        {
            _adapterGearboxStartConfigurationStateMachine.Deinitialize();
            _motorStartConfigurationStateMachine.Deinitialize();

            _configureMotorWithFreqConvSeriesIdController.ConfigurationStateChanged -= OnMotorConfigurationStateChanged;
            _configureMotorWithFreqConvSeriesIdController.Deinitialize();

            _searchOrderNumberDialogControllerStrategy.ResultChanged -= OnSearchOrderNumberResultChanged;
            _searchOrderNumberDialogControllerStrategy.StateChanged -= OnSearchOrderNumberServiceStateChanged;
            _findFreqConvByOrderNumberControllerStateMachine.Deinitialize();
        }

        /// <summary>
        /// Finishes a search that waited for motor configuration, which is started in the
        /// ServiceSucceeded branch below. Any other state, or success without motor base type
        /// information, leaves the dialog as it is, with IsSearching still true.
        /// </summary>
        private void OnMotorConfigurationStateChanged(object sender, EventArgs e)
        {
            if (_configureMotorWithFreqConvSeriesIdController.ConfigurationState == SearchServiceState.ServiceSucceeded &&
                 _configureMotorWithFreqConvSeriesIdController.MotorBaseTypeInformation != null)
            {
                SearchFinished();
            }
        }

        /// <summary>
        /// All three flags are cleared first, so each state only has to set the flags that apply to
        /// it. Initial, Pending and ServiceFailed also drop the found product and both cached
        /// fields.
        /// </summary>
        private void OnSearchOrderNumberServiceStateChanged(object sender, EventArgs e)
        {
            IsError = false;
            IsSearching = false;
            IsProductAvailable = false;
            switch (_searchOrderNumberDialogControllerStrategy.State)
            {
                case SearchServiceState.Initial:
                    {
                        FoundProduct = new ArticleDetailsForUI();
                        _freqConvBaseTypeData = null;
                        _freqConvConfiguration = null;
                        break;
                    }
                case SearchServiceState.Pending:
                    {
                        FoundProduct = new ArticleDetailsForUI();
                        _freqConvBaseTypeData = null;
                        _freqConvConfiguration = null;
                        IsSearching = true;
                        break;
                    }
                case SearchServiceState.ServiceFailed:
                    {
                        FoundProduct = new ArticleDetailsForUI();
                        _freqConvBaseTypeData = null;
                        _freqConvConfiguration = null;
                        IsSearching = false;
                        IsError = true;
                        ErrorTextId = "ID_Search_NotAvailable";
                        break;
                    }
                case SearchServiceState.ServiceSucceeded:
                    {
                        // Invalid input sets the error here without breaking. Both later
                        // conditions require IsInputValid to be true, so control still reaches the
                        // break. A null Result matches none of the branches and shows neither an
                        // error nor a product.
                        if (_searchOrderNumberDialogControllerStrategy.Result?.IsInputValid == false)
                        {
                            IsError = true;
                            ErrorTextId = "ID_Search_InvalidInput";
                        }
                        else if (_searchOrderNumberDialogControllerStrategy.Result?.IsInputValid == true &&
                       (_searchOrderNumberDialogControllerStrategy.Result?.FrequencyConverterBaseTypeSolution == null ||
                       _searchOrderNumberDialogControllerStrategy.Result?.Configuration == null))
                        {
                            IsError = true;
                            ErrorTextId = "ID_Search_NotAvailable";
                            break;
                        }
                        // The cached fields are filled only by OnSearchOrderNumberResultChanged,
                        // so this branch acts only if that handler has already run for the current
                        // result. Otherwise the state change ends here without a product.
                        if (_searchOrderNumberDialogControllerStrategy.Result?.IsInputValid == true &&
                            _freqConvBaseTypeData != null && _freqConvConfiguration != null)
                        {
                            // With a motor selected, the product is shown only after the motor
                            // controller reports success; IsSearching stays true until then.
                            // Without a motor, the result is shown at once.
                            if (_configureMotorWithFreqConvSeriesIdController.IsMotorSelected)
                            {
                                IsSearching = true;
                                _configureMotorWithFreqConvSeriesIdController.ConfigureMotor(_freqConvBaseTypeData.SeriesId);
                            }
                            else
                            {
                                SearchFinished();
                            }
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Marks the product as available and fills the displayed article. Result is dereferenced
        /// without a null check, so this must only run after a successful search with a result. The
        /// alternative text is chosen only when IsAlternativeProduct equals true.
        /// </summary>
        private void SearchFinished()
        {
            IsSearching = false;
            IsProductAvailable = true;
            ProductAvailableTextId =
                _searchOrderNumberDialogControllerStrategy.Result.IsAlternativeProduct == true ?
                    "ID_Search_Alternative_Available" :
                    "ID_Search_Available";

            UpdateContent(_freqConvBaseTypeData, _freqConvConfiguration);
        }

        /// <summary>
        /// Builds the FoundProduct from the base type description, the primary order number and an
        /// image. Only this method and StopPreviousSearchSessionAndInitialiseUi raise
        /// CanExecuteChanged on OK.
        /// </summary>
        private void UpdateContent(FreqConvBasetypeData freqConvBaseTypeData, IConfiguration configuration)
        {
            var articleDescription = FreqConvOrderListHelper.GetArticleDescription4FreqConv(freqConvBaseTypeData, _globalization,
              _globalization.GetCurrentCulture(), _sizerLogger);

            // Without a primary order number, the method returns before replacing FoundProduct and
            // before refreshing OK, even though SearchFinished has already set IsProductAvailable.
            string fullOrderNumber = configuration?.OrderNumbers?.PrimaryOrderNumber;
            if (fullOrderNumber is null)
            {
                return;
            }

            // Splits the full order number into its base part and short options. The short options
            // go only to the image lookup; the displayed number keeps them.
            var orderNumberAndShortOptions = ArticleWithQuantity.SplitOrderNumberAndShortOptions(fullOrderNumber);
            string primaryOrderNumber = orderNumberAndShortOptions.OrderNumber;
            string shortOptions = orderNumberAndShortOptions.ShortOptions;

            string primaryOrderNumberWithoutDots;
            // Two forms are needed: the image lookup uses the base number without hyphens, and the
            // display uses the hyphenated full number. Whichever form the input lacks is derived
            // here.
            if (primaryOrderNumber.Contains("-"))
            {
                primaryOrderNumberWithoutDots = ArticleWithQuantity.RemoveHyphens(primaryOrderNumber);
            }
            else
            {
                primaryOrderNumberWithoutDots = primaryOrderNumber;
                fullOrderNumber = ArticleWithQuantity.AddHyphens(fullOrderNumber);
            }

            // image id for the converter
            string barcodeImageId =
                ArticleImageProvider.GetArticleImageId(primaryOrderNumberWithoutDots, shortOptions, _getImageId);
            // The image is looked up with the invariant culture, so it does not change with the UI
            // language.
            BitmapSource picture = _globalization.GetTranslatedPicture(barcodeImageId, CultureInfo.InvariantCulture);

            FoundProduct = new ArticleDetailsForUI(fullOrderNumber, articleDescription, picture);
            OkCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Both cached fields are cleared first, so a result that lacks either the base type
        /// solution or the configuration never leaves data from an earlier search behind.
        /// </summary>
        private void OnSearchOrderNumberResultChanged(object sender, EventArgs e)
        {
            _freqConvBaseTypeData = null;
            _freqConvConfiguration = null;
            if (_searchOrderNumberDialogControllerStrategy.Result?.FrequencyConverterBaseTypeSolution == null ||
                _searchOrderNumberDialogControllerStrategy.Result?.Configuration == null)
            {
                return;
            }

            _freqConvBaseTypeData = _searchOrderNumberDialogControllerStrategy.Result.FrequencyConverterBaseTypeSolution;
            _freqConvConfiguration = _searchOrderNumberDialogControllerStrategy.Result.Configuration;
        }

        /// <summary>
        /// Each execution first tears down any running search and resets the UI. After that, the
        /// input is checked and completed, and only then is the search state machine started, so
        /// the strategy already holds the order number.
        /// </summary>
        public void OnSearchOrderNumberExecute()
        {
            StopPreviousSearchSessionAndInitialiseUi();

            var (isValidInput, orderNumber, shortOptions) =
                SearchOrderNumberHelper.FormatOrderNumberForDomain(OrderNumberToSearch);

            // Invalid text never reaches the strategy, and the search state machine stays
            // deinitialised, so no service state events follow this error.
            if (!isValidInput)
            {
                IsError = true;
                ErrorTextId = "ID_Search_InvalidInput";
                ConfigurationMessage = string.Empty;
                return;
            }

            // A base type order number that is incomplete is completed here before the search,
            // after the format check has already passed.
            orderNumber = SearchOrderNumberHelper.FillBaseTypeOrderNumberIfIncomplete(orderNumber);

            _searchOrderNumberDialogControllerStrategy.SetOrderNumberAndShortOptionsToSearch(orderNumber, shortOptions);

            _findFreqConvByOrderNumberControllerStateMachine.Initialize();
        }

        /// <summary>
        /// Besides clearing the cached results and flags, it refreshes OK because
        /// IsProductAvailable has just become false. FoundProduct itself is not replaced here.
        /// </summary>
        public void StopPreviousSearchSessionAndInitialiseUi()
        {
            _findFreqConvByOrderNumberControllerStateMachine.Deinitialize();
            _freqConvBaseTypeData = null;
            _freqConvConfiguration = null;

            IsError = false;
            IsSearching = false;
            IsProductAvailable = false;
            OkCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Only the presence of text is checked here; its format is checked on execution.
        /// </summary>
        public bool OnSearchOrderNumberCanExecute()
        {
            return !string.IsNullOrEmpty(OrderNumberToSearch);
        }

        /// <summary>
        /// Hands the cached converter data and the motor controller's current results to the
        /// strategy. When no motor was selected, SearchFinished ran without ConfigureMotor being
        /// called from this dialog, and the motor values are passed as the controller holds them.
        /// </summary>
        public void OnOkExecute()
        {
            _searchOrderNumberDialogControllerStrategy.SetBaseTypeSolution(_freqConvBaseTypeData,
                _freqConvConfiguration,
                _configureMotorWithFreqConvSeriesIdController.MotorBaseTypeInformation,
                _configureMotorWithFreqConvSeriesIdController.MotorConfigurationResult,
                _configureMotorWithFreqConvSeriesIdController.AdapterGearboxConfigurationResult);

        }

        /// <summary>
        /// Setting IsSearching or IsProductAvailable does not refresh this command by itself;
        /// CanExecuteChanged is raised only from UpdateContent and
        /// StopPreviousSearchSessionAndInitialiseUi.
        /// </summary>
        public bool OnOkCanExecute()
        {
            return !IsSearching && IsProductAvailable;
        }

        /// <summary>
        /// Cancel only deinitialises; disposing the state machines is left to Dispose.
        /// </summary>
        public void OnCancelExecute()
        {
            Deinitialize();
        }

        public bool OnCancelCanExecute()
        {
            return true;
        }

        /// <summary>
        /// The null-conditional calls let Dispose run even if Initialize never did. Only the three
        /// state machines are disposed; the event subscriptions are removed only by Deinitialize.
        /// </summary>
        public void Dispose()
        {
            _findFreqConvByOrderNumberControllerStateMachine?.Dispose();
            _adapterGearboxStartConfigurationStateMachine?.Dispose();
            _motorStartConfigurationStateMachine?.Dispose();
        }
    }

}
