/*
 * Runs a dialog in which the user enters a motor order number and a gearbox order number, checks
 * and normalizes both, runs the adapter-geared search through a controller state machine and shows
 * the found motor and gearbox with a description and an image. Initialize builds the strategy,
 * subscribes to its ResultChanged and StateChanged events, wraps the search service in the state
 * machine and creates the commands, so it must run before anything else is used. ResultChanged
 * caches the four result parts in private fields. StateChanged turns the strategy's state into the
 * bound flags and text ids, and on success it fills the shown products from that cache. OK passes
 * the cache to the strategy, while Cancel and Deinitialize unsubscribe and stop the state machine.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.SS_FindAdapterGearedMotorByOrderNumber;
using Shared.Motor.DomainModel.Enums;
using System;
using System.Windows;
using Desktop.Motor.UI.Backend.AdapterGearedMotor;
using Desktop.Motor.UI.Backend.Helpers;
using Desktop.Common.UI.Frontend.Models;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Desktop.Common.Infrastructure.Globalization;
using Siemens.Sizer.ConfigurationEngineInterface;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Helpers;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.Helpers;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Common.DomainModel.Commons;
using Type = Shared.Motor.DomainModel.Enums.Type;

namespace Desktop.Motor.UI.Frontend.AdapterGearedViewModels
{
    /// <summary>
    /// View model bound to the dialog. BindableBase.SetProperty raises PropertyChanged only when a
    /// value actually changes, so assigning the same flag twice in a handler notifies the view at
    /// most once.
    /// </summary>
    public class AdapterGearedSearchOrderNumberDialogViewModel : BindableBase, IViewModel
    {
        private readonly IServiceBase<FindAdapterGearedMotorByOrderNumberInput, FindAdapterGearedMotorByOrderNumberResult> _findAdapterGearedMotorByOrderNumber;
        private readonly IAxis _axis;
        private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelection;
        private readonly ISS_GetImageId _getImageId;
        private readonly ISizerDesktopGlobalization _globalization;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;
        /// <summary>
        /// Builds the motor description text. Which of its methods is called depends on the motor
        /// type in BuildMotorDescription.
        /// </summary>
        private readonly INonGearedInfoExtractor<MotorInfo> _nonGearedArticleInfoExtractor;
        private readonly IAdapterGearedInfoExtractor<GearboxAndAdapterInfo> _adapterAndGearBoxArticleInfoExtractor;
        /// <summary>
        /// Created in Initialize and deinitialized whenever a new search begins, when the dialog is
        /// cancelled and in Deinitialize.
        /// </summary>
        private ControllerStateMachine<IServiceBase<FindAdapterGearedMotorByOrderNumberInput, FindAdapterGearedMotorByOrderNumberResult>, FindAdapterGearedMotorByOrderNumberInput, FindAdapterGearedMotorByOrderNumberResult> _findAdapterGearedMotorByOrderNumberControllerStateMachine;
        /// <summary>
        /// Both the source of the search result and state and the receiver of the chosen solution
        /// on OK. The handlers read its State and Result properties directly.
        /// </summary>
        private AdapterGearedSearchOrderNumberDialogControllerStrategy _adapterGearedSearchOrderNumberDialogControllerStrategy;
        /// <summary>
        /// Both order number inputs start empty, so the search command cannot execute until the
        /// user has typed into both fields.
        /// </summary>
        private string _motorOrderNumberToSearch = string.Empty;
        private string _gearBoxOrderNumberToSearch = string.Empty;
        private bool _isSearching;
        private bool _isError;
        private string _errorTextId;
        private string _configurationMessage;
        private bool _isProductAvailable;
        /// <summary>
        /// The four fields below hold the last complete search result.
        /// OnSearchOrderNumberResultChanged sets all four together or none of them, and OK is
        /// enabled only when all four are non-null.
        /// </summary>
        private MotorInfo _motorInfo;
        private ArticleDetailsForUI _foundMotorProduct;
        private ArticleDetailsForUI _foundGearBoxProduct;
        private GearboxAndAdapterInfo _gearboxAndAdapterInfo;
        private IConfiguration _configurationMotor;
        private IConfiguration _configurationGearBox;
        private string _productAvailableTextId;
        private ISizerLogger Logger { get; }

        /// <summary>
        /// Only stores the dependencies. No events are wired and no commands exist until Initialize
        /// is called.
        /// </summary>
        public AdapterGearedSearchOrderNumberDialogViewModel(
            IAxis axis,
            IServiceBase<FindAdapterGearedMotorByOrderNumberInput, FindAdapterGearedMotorByOrderNumberResult> findAdapterGearedMotorByOrderNumber,
            IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection,
            ISS_GetImageId getImageId,
            ISizerDesktopGlobalization globalization,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
            INonGearedInfoExtractor<MotorInfo> nonGearedArticleInfoExtractor,
            IAdapterGearedInfoExtractor<GearboxAndAdapterInfo> adapterAndGearBoxArticleInfoExtractor,
            ISizerLogger logger)
        {
            _findAdapterGearedMotorByOrderNumber = findAdapterGearedMotorByOrderNumber;
            _axis = axis;
            _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            _getImageId = getImageId;
            _globalization = globalization;
            _configInputBuilderFactory = configInputBuilderFactory;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            _nonGearedArticleInfoExtractor = nonGearedArticleInfoExtractor;
            _adapterAndGearBoxArticleInfoExtractor = adapterAndGearBoxArticleInfoExtractor;
            Logger = logger;
        }

        public DelegateCommand SearchOrderNumberCommand { get; private set; }

        public DelegateCommand OkCommand { get; private set; }

        public DelegateCommand CancelCommand { get; private set; }

        public string MotorOrderNumberToSearch
        {
            get => _motorOrderNumberToSearch;
            set
            {
                // SearchOrderNumberCommand is created in Initialize, so setting this property
                // before Initialize would throw a NullReferenceException.
                SetProperty(ref _motorOrderNumberToSearch, value);
                // Re-evaluates OnSearchOrderNumberCanExecute, which needs both order numbers to be
                // non-empty.
                SearchOrderNumberCommand.RaiseCanExecuteChanged();
            }
        }

        public string GearBoxOrderNumberToSearch
        {
            get => _gearBoxOrderNumberToSearch;
            set
            {
                SetProperty(ref _gearBoxOrderNumberToSearch, value);
                // Same as for the motor number: the search button is enabled only while neither
                // input is empty.
                SearchOrderNumberCommand.RaiseCanExecuteChanged();
            }
        }

        public ArticleDetailsForUI FoundMotorProduct
        {
            get => _foundMotorProduct;
            set => SetProperty(ref _foundMotorProduct, value);
        }

        public ArticleDetailsForUI FoundGearBoxProduct
        {
            get => _foundGearBoxProduct;
            set => SetProperty(ref _foundGearBoxProduct, value);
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
        /// Must be called before the order number setters or any command is used, because the
        /// commands are created here. The strategy receives the current culture at construction, so
        /// a later change of culture does not reach it.
        /// </summary>
        public void Initialize()
        {
            _adapterGearedSearchOrderNumberDialogControllerStrategy = new AdapterGearedSearchOrderNumberDialogControllerStrategy
                (
                    _axis,
                    _getDefaultFactorsForSimpleSelection,
                    _configInputBuilderFactory,
                    _auxiliaryInterfacesFactory,
                    _globalization.GetCurrentCulture()
                );

            // Subscribed before the state machine is created, so no event raised by the strategy
            // once the state machine exists is missed.
            _adapterGearedSearchOrderNumberDialogControllerStrategy.ResultChanged += OnSearchOrderNumberResultChanged;
            _adapterGearedSearchOrderNumberDialogControllerStrategy.StateChanged += OnSearchOrderNumberServiceStateChanged;

            _findAdapterGearedMotorByOrderNumberControllerStateMachine =
                new ControllerStateMachine<IServiceBase<FindAdapterGearedMotorByOrderNumberInput, FindAdapterGearedMotorByOrderNumberResult>, FindAdapterGearedMotorByOrderNumberInput,
                FindAdapterGearedMotorByOrderNumberResult>(_findAdapterGearedMotorByOrderNumber,
                 _adapterGearedSearchOrderNumberDialogControllerStrategy, Logger);

            // Each command's CanExecute is evaluated again only when its RaiseCanExecuteChanged is
            // called. OK is refreshed in UpdateContent and in
            // StopPreviousSearchSessionAndInitialiseUi.
            OkCommand = new DelegateCommand(OnOkExecute, OnOkCanExecute);
            CancelCommand = new DelegateCommand(OnCancelExecute, OnCancelCanExecute);
            SearchOrderNumberCommand = new DelegateCommand(OnSearchOrderNumberExecute, OnSearchOrderNumberCanExecute);
        }

        /// <summary>
        /// Must follow Initialize, because it dereferences the strategy and the state machine that
        /// Initialize created.
        /// </summary>
        public void Deinitialize()
        {
            _adapterGearedSearchOrderNumberDialogControllerStrategy.ResultChanged -= OnSearchOrderNumberResultChanged;
            _adapterGearedSearchOrderNumberDialogControllerStrategy.StateChanged -= OnSearchOrderNumberServiceStateChanged;
            _findAdapterGearedMotorByOrderNumberControllerStateMachine.Deinitialize();
        }

        /// <summary>
        /// Each state first clears IsError, IsSearching and IsProductAvailable. A state then only
        /// has to set the flags it needs, and nothing from the previous state stays visible.
        /// </summary>
        private void OnSearchOrderNumberServiceStateChanged(object sender, EventArgs e)
        {
            IsError = false;
            IsSearching = false;
            IsProductAvailable = false;

            switch (_adapterGearedSearchOrderNumberDialogControllerStrategy.State)
            {
                // Nothing is reset here, so the view keeps whatever content it showed before.
                case SearchServiceState.__Uninitialized__:
                    break;
                case SearchServiceState.Initial:
                    // Both the start of a search and the initial state clear the shown motor and
                    // the cached result, so OK cannot accept data from an earlier search.
                    FoundMotorProduct = new ArticleDetailsForUI();
                    _motorInfo = null;
                    _gearboxAndAdapterInfo = null;
                    _configurationMotor = null;
                    _configurationGearBox = null;
                    break;
                case SearchServiceState.ServiceIsRunning:
                    FoundMotorProduct = new ArticleDetailsForUI();
                    _motorInfo = null;
                    _gearboxAndAdapterInfo = null;
                    _configurationMotor = null;
                    _configurationGearBox = null;
                    IsSearching = true;
                    break;
                case SearchServiceState.ServiceFailed:
                    // Only the motor and gearbox info are cleared here. That alone makes
                    // OnOkCanExecute false.
                    FoundMotorProduct = new ArticleDetailsForUI();
                    _motorInfo = null;
                    _gearboxAndAdapterInfo = null;
                    IsSearching = false;
                    IsError = true;
                    ErrorTextId = "ID_Search_NotAvailable";
                    break;
                case SearchServiceState.ServiceSucceeded:
                    IsSearching = false;

                    // If Result is null, every comparison in this case is false (null == false and
                    // null == true are both false). The handler then leaves this case with all
                    // three flags cleared and no message.
                    if (_adapterGearedSearchOrderNumberDialogControllerStrategy.Result?.IsInputValid == false)
                    {
                        IsError = true;
                        ErrorTextId = "ID_Search_InvalidInput";
                        break;
                    }

                    // A valid input without a motor or either configuration means the product is
                    // not available. GearboxAndAdapterInfo is not checked here, but the next
                    // condition requires its cached copy.
                    if (_adapterGearedSearchOrderNumberDialogControllerStrategy.Result?.IsInputValid == true &&
                        (_adapterGearedSearchOrderNumberDialogControllerStrategy.Result?.MotorInfo == null ||
                         _adapterGearedSearchOrderNumberDialogControllerStrategy.Result?.ConfigurationMotor == null ||
                         _adapterGearedSearchOrderNumberDialogControllerStrategy.Result?.ConfigurationGearbox == null))
                    {
                        IsError = true;
                        ErrorTextId = "ID_Search_NotAvailable";
                        break;
                    }

                    // Content is shown only when OnSearchOrderNumberResultChanged has already
                    // filled all four cached fields. Without them the state is a success with no
                    // message and no product.
                    if (_adapterGearedSearchOrderNumberDialogControllerStrategy.Result?.IsInputValid == true &&
                        _motorInfo != null &&
                        _gearboxAndAdapterInfo != null &&
                        _configurationMotor != null &&
                        _configurationGearBox != null)
                    {
                        IsProductAvailable = true;
                        // The text id depends on whether the result is an alternative to what the
                        // user asked for.
                        ProductAvailableTextId = _adapterGearedSearchOrderNumberDialogControllerStrategy.Result.IsAlternativeProduct
                            ? "ID_Search_Alternative_Available"
                            : "ID_Search_Available";

                        UpdateContent(_motorInfo, _gearboxAndAdapterInfo, _configurationMotor, _configurationGearBox);
                    }

                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Runs the same steps for the motor and then for the gearbox: build a description, split
        /// the primary order number into its base number and short options, get an image id from
        /// the base number without hyphens, fall back to ID_UnknownDevice, and publish an
        /// ArticleDetailsForUI. If either order number is null, the method returns early and also
        /// skips the OkCommand refresh at the end.
        /// </summary>
        private void UpdateContent(MotorInfo motorInfo, GearboxAndAdapterInfo gearboxAndAdapterInfo, IConfiguration? configurationMotor, IConfiguration? configurationGearBox)
        {
            var motorProductDescription = BuildMotorDescription(motorInfo);
            var motorOrderNumber = configurationMotor?.OrderNumbers?.PrimaryOrderNumber;

            if (motorOrderNumber is null) return;

            // Only the base number goes to the image lookup. The displayed number keeps its
            // options.
            var (orderNumberWithoutOptions, optionsOnly, _) = ArticleWithQuantity.SplitOrderNumberAndShortOptions(motorOrderNumber);

            string orderNumberWithoutHyphens;

            // Check if orderNumberWithoutOptions caontains "-"
            // If it does not contain "-", add hyphens so code search works with motor orderNumber
            if (orderNumberWithoutOptions.Contains("-"))
            {
                // The base number already has hyphens, so they are removed for the lookup and the
                // displayed number stays as it is.
                orderNumberWithoutHyphens = ArticleWithQuantity.RemoveHyphens(orderNumberWithoutOptions);
            }
            else
            {
                orderNumberWithoutHyphens = orderNumberWithoutOptions;
                // The base number has no hyphens, so it is used unchanged for the lookup and only
                // the displayed order number is reformatted.
                motorOrderNumber = ArticleWithQuantity.AddHyphens(motorOrderNumber);
            }

            var motorImageId = ArticleImageProvider.GetArticleImageId(orderNumberWithoutHyphens, optionsOnly, _getImageId);
            // An empty or null image id falls back to a generic picture, so the product is still
            // shown without its own image.
            if (string.IsNullOrEmpty(motorImageId))
                motorImageId = "ID_UnknownDevice";

            var motorProductImage = _globalization.GetTranslatedPicture(motorImageId);
            // The motor appears before the gearbox number is examined. If the gearbox number is
            // null, the motor stays shown and FoundGearBoxProduct keeps its previous value.
            FoundMotorProduct = new ArticleDetailsForUI(motorOrderNumber, motorProductDescription, motorProductImage);

            var gearBoxProductDescription = BuildGearBoxAndAdapterDescription(gearboxAndAdapterInfo);
            var gearBoxOrderNumber = configurationGearBox?.OrderNumbers?.PrimaryOrderNumber;

            if (gearBoxOrderNumber is null) return;

            var (gearboxOrderNumberWithoutOptions, gearboxOptionsOnly, _) = ArticleWithQuantity.SplitOrderNumberAndShortOptions(gearBoxOrderNumber);

            string gearboxOrderNumberWithoutHyphens;

            // Check if gearboxOrderNumberWithoutOptions caontains "-"
            // If it does not contain "-", add hyphens so code search works with gearbox orderNumber
            if (gearboxOrderNumberWithoutOptions.Contains("-"))
            {
                gearboxOrderNumberWithoutHyphens = ArticleWithQuantity.RemoveHyphens(gearboxOrderNumberWithoutOptions);
            }
            else
            {
                gearboxOrderNumberWithoutHyphens = gearboxOrderNumberWithoutOptions;
                gearBoxOrderNumber = ArticleWithQuantity.AddHyphens(gearBoxOrderNumber);
            }

            var imgId = ArticleImageProvider.GetArticleImageId(gearboxOrderNumberWithoutHyphens, gearboxOptionsOnly, _getImageId);

            if (string.IsNullOrEmpty(imgId))
                imgId = "ID_UnknownDevice";

            var adapterGearBoxProductImage = _globalization.GetTranslatedPicture(imgId);
            FoundGearBoxProduct = new ArticleDetailsForUI(gearBoxOrderNumber, gearBoxProductDescription, adapterGearBoxProductImage);

            // The cached result is complete by now, so OK can become enabled if the state is
            // ServiceSucceeded.
            OkCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The checks run in a fixed order: servo-like types first, then MainsMotorAtConverter,
        /// then ConverterDutyMotor. A type that carries both converter flags is therefore described
        /// as a mains motor. A type matching none of the three gets an empty description.
        /// </summary>
        private string BuildMotorDescription(MotorInfo motorInfo)
        {
            var textToShow = string.Empty;
            var type = motorInfo.Type;

            if (type.IsTreatedAsServo())
            {
                return _nonGearedArticleInfoExtractor.ExtractInfoTreatedAsServo(motorInfo);
            }
            else if (type.HasFlag(Type.MainsMotorAtConverter))
            {
                return _nonGearedArticleInfoExtractor.ExtractInfoMainsMotorAtConverter(motorInfo);
            }
            else if (type.HasFlag(Type.ConverterDutyMotor))
            {
                return _nonGearedArticleInfoExtractor.ExtractInfoConverterDutyMotor(motorInfo);
            }

            return textToShow;
        }

        private string BuildGearBoxAndAdapterDescription(GearboxAndAdapterInfo gearBoxAndAdapterInfo)
        {
            return _adapterAndGearBoxArticleInfoExtractor.ExtractInfo(gearBoxAndAdapterInfo);
        }

        /// <summary>
        /// Clears the cache first, so a result that is incomplete or null leaves all four fields
        /// null and OK disabled. There is no partly filled state.
        /// </summary>
        private void OnSearchOrderNumberResultChanged(object sender, EventArgs e)
        {
            _motorInfo = null;
            _gearboxAndAdapterInfo = null;
            _configurationMotor = null;
            _configurationGearBox = null;

            if (_adapterGearedSearchOrderNumberDialogControllerStrategy.Result?.MotorInfo == null ||
                _adapterGearedSearchOrderNumberDialogControllerStrategy.Result?.GearboxAndAdapterInfo == null ||
                _adapterGearedSearchOrderNumberDialogControllerStrategy.Result?.ConfigurationMotor == null ||
                _adapterGearedSearchOrderNumberDialogControllerStrategy.Result?.ConfigurationGearbox == null)
                return;

            _motorInfo = _adapterGearedSearchOrderNumberDialogControllerStrategy.Result.MotorInfo;
            _gearboxAndAdapterInfo = _adapterGearedSearchOrderNumberDialogControllerStrategy.Result.GearboxAndAdapterInfo;
            _configurationMotor = _adapterGearedSearchOrderNumberDialogControllerStrategy.Result.ConfigurationMotor;
            _configurationGearBox = _adapterGearedSearchOrderNumberDialogControllerStrategy.Result.ConfigurationGearbox;
        }

        /// <summary>
        /// Stops any running search and resets the flags. It then checks the motor number before
        /// the gearbox number, so if both are invalid only the motor error is shown. Both numbers
        /// are completed to base-type form before they are searched.
        /// </summary>
        public void OnSearchOrderNumberExecute()
        {
            StopPreviousSearchSessionAndInitialiseUi();

            // Each call returns a validity flag, the plain order number and the short options,
            // which are passed on separately.
            var (isMotorOrderNumberValid, plainMotorOrderNumber, motorShortOptions) = SearchOrderNumberHelper.FormatOrderNumberForDomain(MotorOrderNumberToSearch);
            if (!isMotorOrderNumberValid)
            {
                IsError = true;
                ErrorTextId = "ID_Search_InvalidInput_Motor";
                // Clears any configuration message left from an earlier search, so it is not shown
                // next to the input error.
                ConfigurationMessage = string.Empty;
                return;
            }

            var (isGearBoxOrderNumberValid, plainGearBoxOrderNumber, gearBoxShortOptions) = SearchOrderNumberHelper.FormatOrderNumberForDomain(GearBoxOrderNumberToSearch);
            if (!isGearBoxOrderNumberValid)
            {
                IsError = true;
                ErrorTextId = "ID_Search_InvalidInput_GearBox";
                ConfigurationMessage = string.Empty;
                return;
            }

            plainMotorOrderNumber = SearchOrderNumberHelper.FillBaseTypeOrderNumberIfIncomplete(plainMotorOrderNumber);
            plainGearBoxOrderNumber = SearchOrderNumberHelper.FillBaseTypeOrderNumberIfIncomplete(plainGearBoxOrderNumber);

            // The strategy gets the new order numbers while the state machine is deinitialized,
            // and Initialize then brings the state machine back with these inputs in place.
            _findAdapterGearedMotorByOrderNumberControllerStateMachine.Deinitialize();
            _adapterGearedSearchOrderNumberDialogControllerStrategy.SetOrderNumberAndShortOptionsToSearch(plainMotorOrderNumber, motorShortOptions, plainGearBoxOrderNumber, gearBoxShortOptions);
            _findAdapterGearedMotorByOrderNumberControllerStateMachine.Initialize();
        }

        /// <summary>
        /// Clears both configurations but not the motor or gearbox info. Clearing the
        /// configurations is enough to make OnOkCanExecute false, and the refresh below disables OK
        /// at once.
        /// </summary>
        public void StopPreviousSearchSessionAndInitialiseUi()
        {
            _findAdapterGearedMotorByOrderNumberControllerStateMachine.Deinitialize();
            _configurationMotor = null;
            _configurationGearBox = null;
            IsError = false;
            IsSearching = false;
            IsProductAvailable = false;
            OkCommand.RaiseCanExecuteChanged();
        }

        public bool OnSearchOrderNumberCanExecute()
        {
            // Enabled only when both order numbers are non-empty. A string of spaces counts as
            // non-empty here and is left to FormatOrderNumberForDomain to reject.
            return !(string.IsNullOrEmpty(GearBoxOrderNumberToSearch) || string.IsNullOrEmpty(MotorOrderNumberToSearch));
        }

        public void OnOkExecute()
        {
            // Passes the same four cached objects that OnOkCanExecute checked to the strategy as
            // the chosen solution.
            _adapterGearedSearchOrderNumberDialogControllerStrategy.SetBaseTypeSolution(_motorInfo, _gearboxAndAdapterInfo, _configurationMotor, _configurationGearBox);
        }

        public bool OnOkCanExecute()
        {
            // Requires a succeeded search and a complete cached result. Either alone is not
            // enough, because a success with missing parts leaves the cache empty.
            return _adapterGearedSearchOrderNumberDialogControllerStrategy.State == SearchServiceState.ServiceSucceeded
                && _motorInfo != null && _gearboxAndAdapterInfo != null && _configurationMotor != null && _configurationGearBox != null;
        }

        public void OnCancelExecute()
        {
            // Cancelling unsubscribes from the strategy's events and deinitializes the state
            // machine, so later strategy events no longer change this view model.
            Deinitialize();
        }

        public bool OnCancelCanExecute()
        {
            // Cancel is always available, including while a search is running.
            return true;
        }
    }
}
