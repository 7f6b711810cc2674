/*
 * Drives a dialog that looks up a geared motor by order number and lets the user accept the match.
 * Initialize wires a controller strategy to a state machine around the find service and creates
 * the commands. The strategy raises ResultChanged and StateChanged, and the handlers turn those
 * into error, searching and availability flags plus a FoundProduct summary. The result handler
 * stores the found base type and configuration, which the state handler, the OK command's guard
 * and OnOkExecute all read. Initialize must run before any command or property setter that touches
 * a command, and Deinitialize or Cancel detaches the handlers.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Helpers;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.Helpers;
using Desktop.Common.UI.Frontend.Models;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend.GearedMotor;
using Desktop.Motor.UI.Backend.Helpers;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.SS_FindGearedMotorByOrderNumber;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;
using Type = Shared.Motor.DomainModel.Enums.Type;

namespace Desktop.Motor.UI.Frontend.GearViewModels
{
    public class GearedSearchOrderNumberDialogViewModel : BindableBase, IViewModel
    {
        /// <summary>
        /// Find service; it is handed to the state machine in Initialize rather than called
        /// directly.
        /// </summary>
        private readonly IServiceBase<FindGearedMotorByOrderNumberInput, FindGearedMotorByOrderNumberResult> _findGearedMotorByOrderNumber;

        private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput,
                      GetDefaultFactorsForSimpleSelectionResult>
            _getDefaultFactorsForSimpleSelection;

        private readonly ISS_GetImageId _getImageId;
        private readonly ISizerDesktopGlobalization _globalization;
        private readonly ISizerLogger _sizerLogger;
        private readonly IAxis _axis;
        /// <summary>
        /// May be null; it is only forwarded to the strategy's constructor.
        /// </summary>
        private readonly IConfigInputBuilderFactory? _configInputBuilderFactory;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;
        private readonly IGearedInfoExtractor<GearedMotorOrDriveSystemData> _gearedInfoExtractor;

        /// <summary>
        /// Created in Initialize; each search tears it down with Deinitialize and starts it again
        /// with Initialize once the strategy holds new input.
        /// </summary>
        private ControllerStateMachine<IServiceBase<FindGearedMotorByOrderNumberInput, FindGearedMotorByOrderNumberResult>,
                      FindGearedMotorByOrderNumberInput, FindGearedMotorByOrderNumberResult>
            _findGearedMotorByOrderNumberControllerStateMachine;

        /// <summary>
        /// Source of State and Result for every handler and guard below; created in Initialize
        /// together with its event subscriptions.
        /// </summary>
        private GearedSearchOrderNumberDialogControllerStrategy _gearedSearchOrderNumberDialogControllerStrategy;

        private string _orderNumberToSearch;

        private bool _isSearching;

        private bool _isError;

        private string _errorTextId;

        private string? _configurationMessage;

        private bool _isProductAvailable;

        private string _productAvailableTextId;

        /// <summary>
        /// Base type from the latest result; kept only when the result also carries a
        /// configuration, otherwise null together with _configuration.
        /// </summary>
        private GearedMotorOrDriveSystemData _gearedMotorBaseTypeData;

        /// <summary>
        /// Configuration paired with _gearedMotorBaseTypeData; OK is enabled only while both are
        /// non-null.
        /// </summary>
        private IConfiguration _configuration;

        /// <summary>
        /// Read once, when Initialize builds the strategy, so it has to be set before Initialize.
        /// </summary>
        public System.Globalization.CultureInfo CultureInfo { get; set; }

        public GearedSearchOrderNumberDialogViewModel(
            IAxis axis,
            IServiceBase<FindGearedMotorByOrderNumberInput, FindGearedMotorByOrderNumberResult> findGearedMotorByOrderNumber,
            IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection,
            ISS_GetImageId getImageId,
            ISizerDesktopGlobalization globalization,
            ISizerLogger sizerLogger,
            IConfigInputBuilderFactory? configInputBuilderFactory,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
            IGearedInfoExtractor<GearedMotorOrDriveSystemData> gearedInfoExtractor)
        {
            _findGearedMotorByOrderNumber = findGearedMotorByOrderNumber;
            _axis = axis;
            _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            _getImageId = getImageId;
            _globalization = globalization;
            _sizerLogger = sizerLogger;
            _configInputBuilderFactory = configInputBuilderFactory;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            _gearedInfoExtractor = gearedInfoExtractor;
        }

        public DelegateCommand SearchOrderNumberCommand { get; private set; }

        public DelegateCommand OkCommand { get; private set; }

        public DelegateCommand CancelCommand { get; private set; }

        public string OrderNumberToSearch
        {
            get => this._orderNumberToSearch;
            // The command is only created in Initialize, so setting this before then throws a
            // NullReferenceException.
            set
            {
                this.SetProperty(ref this._orderNumberToSearch, value, "OrderNumberToSearch");
                // Re-evaluates the search guard, which enables the command only for a non-empty
                // order number.
                SearchOrderNumberCommand.RaiseCanExecuteChanged();
            }
        }

        private ArticleDetailsForUI _foundProduct;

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

        public string? ConfigurationMessage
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

        public void Initialize()
        {
            // Order matters: the strategy must exist and have its handlers attached before the
            // state machine that drives it is built.
            _gearedSearchOrderNumberDialogControllerStrategy = new GearedSearchOrderNumberDialogControllerStrategy(this._axis, this._getDefaultFactorsForSimpleSelection, _configInputBuilderFactory, _auxiliaryInterfacesFactory, CultureInfo);
            _gearedSearchOrderNumberDialogControllerStrategy.ResultChanged += OnSearchOrderNumberResultChanged;
            _gearedSearchOrderNumberDialogControllerStrategy.StateChanged += OnSearchOrderNumberServiceStateChanged;

            _findGearedMotorByOrderNumberControllerStateMachine =
                new ControllerStateMachine<IServiceBase<FindGearedMotorByOrderNumberInput, FindGearedMotorByOrderNumberResult>,
                    FindGearedMotorByOrderNumberInput, FindGearedMotorByOrderNumberResult>(
                    this._findGearedMotorByOrderNumber, _gearedSearchOrderNumberDialogControllerStrategy, _sizerLogger);

            OkCommand = new DelegateCommand(OnOkExecute, OnOkCanExecute);
            CancelCommand = new DelegateCommand(OnCancelExecute, OnCancelCanExecute);

            SearchOrderNumberCommand = new DelegateCommand(OnSearchOrderNumberExecute,
                                                           OnSearchOrderNumberCanExecute);
        }

        public void Deinitialize()
        {
            _gearedSearchOrderNumberDialogControllerStrategy.ResultChanged -= OnSearchOrderNumberResultChanged;
            _gearedSearchOrderNumberDialogControllerStrategy.StateChanged -= OnSearchOrderNumberServiceStateChanged;

            _findGearedMotorByOrderNumberControllerStateMachine.Deinitialize();
        }

        /// <summary>
        /// Maps each strategy state to UI flags, clearing all three flags first so that each state
        /// sets only the ones it needs.
        /// </summary>
        private void OnSearchOrderNumberServiceStateChanged(object sender, EventArgs e)
        {
            this.IsError = false;
            this.IsSearching = false;
            IsProductAvailable = false;
            switch (_gearedSearchOrderNumberDialogControllerStrategy.State)
            {
                case SearchServiceState.__Uninitialized__:
                    break;
                case SearchServiceState.Initial:
                    // Initial and ServiceIsRunning clear the shown product and the stored result
                    // so that OK cannot accept stale data.
                    FoundProduct = new ArticleDetailsForUI();
                    _gearedMotorBaseTypeData = null;
                    _configuration = null;
                    break;
                case SearchServiceState.ServiceIsRunning:
                    FoundProduct = new ArticleDetailsForUI();
                    _gearedMotorBaseTypeData = null;
                    _configuration = null;
                    this.IsSearching = true;
                    break;
                // ServiceFailed empties FoundProduct and the base type and always shows the
                // not-available text.
                case SearchServiceState.ServiceFailed:
                    FoundProduct = new ArticleDetailsForUI();
                    _gearedMotorBaseTypeData = null;
                    this.IsSearching = false;
                    this.IsError = true;
                    this.ErrorTextId = "ID_Search_NotAvailable";
                    break;
                case SearchServiceState.ServiceSucceeded:
                    this.IsSearching = false;
                    // A result with IsInputValid false gets the invalid-input text. A null result
                    // matches neither this test nor the next, so it ends with no flag set.
                    if (_gearedSearchOrderNumberDialogControllerStrategy.Result?.IsInputValid == false)
                    {
                        this.IsError = true;
                        this.ErrorTextId = "ID_Search_InvalidInput";
                        break;
                    }
                    else if (_gearedSearchOrderNumberDialogControllerStrategy.Result?.IsInputValid ?? false)
                    {
                        if (_gearedSearchOrderNumberDialogControllerStrategy.Result?.GearedMotorBaseType == null ||
                            _gearedSearchOrderNumberDialogControllerStrategy.Result?.Configuration == null)
                        {
                            this.IsError = true;
                            this.ErrorTextId = "ID_Search_NotAvailable";
                            break;
                        }
                    }

                    // Reads the fields filled by OnSearchOrderNumberResultChanged, so the product
                    // is shown only when that handler has already stored both values for this
                    // result.
                    if ((_gearedSearchOrderNumberDialogControllerStrategy.Result?.IsInputValid ?? false) &&
                        _gearedMotorBaseTypeData != null && _configuration != null)
                    {
                        this.IsProductAvailable = true;
                        // The availability text depends on whether the service returned an
                        // alternative product.
                        this.ProductAvailableTextId = _gearedSearchOrderNumberDialogControllerStrategy.Result.IsAlternativeProduct
                            ? "ID_Search_Alternative_Available"
                            : "ID_Search_Available";

                        UpdateContent(_gearedMotorBaseTypeData, _configuration);
                    }

                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Builds FoundProduct from the stored data and enables OK. The description is built first,
        /// and the product is left unchanged when the configuration has no primary order number.
        /// </summary>
        private void UpdateContent(GearedMotorOrDriveSystemData? gearedMotorBaseTypeData,
                                   IConfiguration? configuration)
        {
            var motorDescriptionText = this.BuildDescription(gearedMotorBaseTypeData);

            var orderNumber = configuration?.OrderNumbers?.PrimaryOrderNumber;
            if (orderNumber == null)
            {
                return;
            }
            // Splits the number into base part, short options and supplements; the supplements are
            // not used here.
            var (oNumber, shortOptions, supplements) = ArticleWithQuantity.SplitOrderNumberAndShortOptions(orderNumber);
            string orderNumberWithoutHyphens;
            // The image lookup needs the base number without hyphens. If it already has them they
            // are stripped for the lookup; if not, the full displayed number is passed through
            // AddHyphens instead.
            if (oNumber.Contains("-"))
            {
                orderNumberWithoutHyphens = ArticleWithQuantity.RemoveHyphens(oNumber);
            }
            else
            {
                orderNumberWithoutHyphens = oNumber;
                orderNumber = ArticleWithQuantity.AddHyphens(orderNumber);
            }

            // The image id comes from the hyphen-free base number and the short options and is
            // then turned into a translated picture.
            var articleImageId = ArticleImageProvider.GetArticleImageId(orderNumberWithoutHyphens, shortOptions,
                _getImageId);
            var image = _globalization.GetTranslatedPicture(articleImageId);
            FoundProduct = new ArticleDetailsForUI(orderNumber, motorDescriptionText, image);
            // OnOkCanExecute reads the same stored fields, so the OK command is told to recheck
            // once the product is shown.
            OkCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Picks an extractor method by motor type flags and passes it the gearbox short
        /// description from the axis motor's configuration consequences. It returns an empty string
        /// when no branch matches.
        /// </summary>
        private string BuildDescription(GearedMotorOrDriveSystemData gearedMotorBaseTypeData)
        {
            // If the key is missing, description stays null, so shortDescription is null as well.
            _axis.GetMotor().GetConfigurationConsequences()
                 .TryGetValue(ConfigurationConsequenceList.GearboxShortDescription, out var description);

            // A non-string value also becomes null through the as cast.
            var shortDescription = description as string;

            var motorType = gearedMotorBaseTypeData.MotorCompleteDimensioningData.ProductData.BasicData.Type;

            // The servo-like check comes first, so a type matching it and ConverterDutyMotor uses
            // the servo extractor.
            if (motorType.IsTreatedAsServo())
            {
                return _gearedInfoExtractor.ExtractInfoTreatedAsServo(gearedMotorBaseTypeData, shortDescription);
            }

            if (motorType.HasFlag(Type.ConverterDutyMotor))
            {
                return _gearedInfoExtractor.ExtractInfoMainsMotorAtConverter(gearedMotorBaseTypeData, shortDescription);
            }

            if (motorType.HasFlag(Type.ConverterDutyMotor))
            {
                return _gearedInfoExtractor.ExtractInfoConverterDutyMotor(gearedMotorBaseTypeData, shortDescription);
            }

            return string.Empty;
        }

        /// <summary>
        /// Clears both stored values first, so a result missing either one leaves nothing for OK to
        /// accept.
        /// </summary>
        private void OnSearchOrderNumberResultChanged(object sender, EventArgs e)
        {
            _gearedMotorBaseTypeData = null;
            _configuration = null;

            if (_gearedSearchOrderNumberDialogControllerStrategy.Result?.GearedMotorBaseType == null ||
                _gearedSearchOrderNumberDialogControllerStrategy.Result?.Configuration == null)
                return;

            this._gearedMotorBaseTypeData = _gearedSearchOrderNumberDialogControllerStrategy.Result.GearedMotorBaseType;
            this._configuration = _gearedSearchOrderNumberDialogControllerStrategy.Result.Configuration;
        }

        /// <summary>
        /// Resets the UI, validates and normalises the input, then restarts the state machine with
        /// the new search values.
        /// </summary>
        public void OnSearchOrderNumberExecute()
        {
            this.StopPreviousSearchSessionAndInitialiseUi();
            // FormatOrderNumberForDomain also splits off the short options, which travel to the
            // strategy alongside the number.
            var (inputValid, actualOrderNumberToSearch, shortOptions) =
                SearchOrderNumberHelper.FormatOrderNumberForDomain(this.OrderNumberToSearch);
            // Invalid input is rejected here without contacting the service, and the configuration
            // message is cleared.
            if (!inputValid)
            {
                this.IsError = true;
                this.ErrorTextId = "ID_Search_InvalidInput";
                this.ConfigurationMessage = string.Empty;
                return;
            }

            // A shortened base number is padded by FillBaseTypeOrderNumberIfIncomplete before it
            // is searched.
            actualOrderNumberToSearch =
                SearchOrderNumberHelper.FillBaseTypeOrderNumberIfIncomplete(actualOrderNumberToSearch);

            // The strategy receives the new values between Deinitialize and Initialize, so the
            // restarted state machine works on them and not on the previous search.
            _findGearedMotorByOrderNumberControllerStateMachine.Deinitialize();
            _gearedSearchOrderNumberDialogControllerStrategy.SetOrderNumberAndShortOptionsToSearch(
                actualOrderNumberToSearch, shortOptions);
            _findGearedMotorByOrderNumberControllerStateMachine.Initialize();
        }

        /// <summary>
        /// Also called at the start of each search. It stops the state machine, drops the stored
        /// result and flags, and disables OK by rechecking its guard.
        /// </summary>
        public void StopPreviousSearchSessionAndInitialiseUi()
        {
            _findGearedMotorByOrderNumberControllerStateMachine.Deinitialize();

            _gearedMotorBaseTypeData = null;
            _configuration = null;
            this.IsError = false;
            this.IsSearching = false;
            this.IsProductAvailable = false;
            this.OkCommand.RaiseCanExecuteChanged();
        }

        public bool OnSearchOrderNumberCanExecute()
        {
            return !string.IsNullOrEmpty(OrderNumberToSearch);
        }

        /// <summary>
        /// Hands the stored base type and configuration to the strategy; OnOkCanExecute keeps this
        /// from running while either is null.
        /// </summary>
        public void OnOkExecute()
        {
            _gearedSearchOrderNumberDialogControllerStrategy.SetBaseTypeSolution(this._gearedMotorBaseTypeData, _configuration);
        }

        /// <summary>
        /// OK requires a succeeded state and a stored base type and configuration, so an invalid or
        /// incomplete result keeps it disabled.
        /// </summary>
        public bool OnOkCanExecute()
        {
            return this._gearedSearchOrderNumberDialogControllerStrategy.State == SearchServiceState.ServiceSucceeded &&
                   this._gearedMotorBaseTypeData != null && _configuration != null;
        }

        /// <summary>
        /// Cancel only detaches the handlers and stops the state machine; the stored fields and
        /// flags are left as they are.
        /// </summary>
        public void OnCancelExecute()
        {
            Deinitialize();
        }

        public bool OnCancelCanExecute()
        {
            return true;
        }
    }
}
