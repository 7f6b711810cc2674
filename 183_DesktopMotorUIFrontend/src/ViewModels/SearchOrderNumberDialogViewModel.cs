/*
 * Lets the user enter an order number, runs a motor lookup service for it, and shows the found
 * product with description and picture so the user can accept it. Initialize builds a controller
 * strategy and a ControllerStateMachine that drives the find service through that strategy. The
 * strategy's ResultChanged event fills a cached motor base type and configuration, and its
 * StateChanged event sets the error, searching and availability flags the view binds to.
 * Initialize must run before OrderNumberToSearch is set or any command is used, because the
 * commands are created there. A search first stops any running session, then formats the input
 * before restarting the state machine, and OK hands the cached pair back to the strategy.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Media.Imaging;
using Siemens.Sizer.ConfigurationEngineInterface;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Helpers;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.Helpers;
using Desktop.Common.UI.Frontend.Models;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.SS_FindMotorByOrderNumber;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Frontend.ViewModels
{
    public class SearchOrderNumberDialogViewModel : BindableBase, IViewModel
    {
        private readonly IServiceBase<FindMotorByOrderNumberInput, FindMotorByOrderNumberResult> _findMotorByOrderNumber;
        /// <summary>
        /// Not readonly because it is built in Initialize. Each search restarts this same instance
        /// with Deinitialize followed by Initialize.
        /// </summary>
        private ControllerStateMachine<IServiceBase<FindMotorByOrderNumberInput, FindMotorByOrderNumberResult>,
            FindMotorByOrderNumberInput, FindMotorByOrderNumberResult> _findMotorByOrderNumberControllerStateMachine;
        private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput,
            GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelection;
        private readonly ISS_GetImageId _getImageId;
        private readonly ISizerDesktopGlobalization _globalization;
        private readonly IAxis _axis;
        private readonly ISizerLogger _sizerLogger;
        /// <summary>
        /// Created in Initialize with the CultureInfo value at that moment. It holds the search
        /// input, the service result and the current SearchServiceState that the handlers below
        /// read.
        /// </summary>
        private SearchOrderNumberDialogControllerStrategy _searchOrderNumberDialogControllerStrategy;
        private string _orderNumberToSearch;
        private bool _isSearching;
        private bool _isError;
        private string _errorTextId;
        private string _configurationMessage;
        private bool _isProductAvailable;
        private string _productAvailableTextId;
        /// <summary>
        /// Cached from the strategy's result together with _configuration. Every code path sets
        /// both or clears both, so they are either both null or both set. OnOkCanExecute requires
        /// both.
        /// </summary>
        private MotorBaseTypeData _motorBaseTypeData;
        private IConfiguration _configuration;
        private ArticleDetailsForUI _foundProduct;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
        private INonGearedInfoExtractor<MotorBaseTypeData> _infoExtractor;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;

        public SearchOrderNumberDialogViewModel(
            IAxis axis,
            IServiceBase<FindMotorByOrderNumberInput, FindMotorByOrderNumberResult> findMotorByOrderNumber,
            IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection,
            ISS_GetImageId getImageId,
            ISizerDesktopGlobalization globalization,
            ISizerLogger sizerLogger,
            IConfigInputBuilderFactory configInputBuilderFactory,
            INonGearedInfoExtractor<MotorBaseTypeData> infoExtractor,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
        {
            _findMotorByOrderNumber = findMotorByOrderNumber;

            _axis = axis;
            _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            _getImageId = getImageId;
            _globalization = globalization;
            _sizerLogger = sizerLogger;
            _configInputBuilderFactory = configInputBuilderFactory;
            _infoExtractor = infoExtractor;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
        }

        /// <summary>
        /// Gets or sets the culture info.
        /// </summary>
        /// <value>
        /// The culture info.
        /// </value>
        public CultureInfo CultureInfo { get; set; }

        /// <summary>
        /// Gets the search order number command.
        /// </summary>
        /// <value>
        /// The search order number command.
        /// </value>
        public DelegateCommand SearchOrderNumberCommand { get; private set; }

        /// <summary>
        /// Gets the ok command.
        /// </summary>
        /// <value>
        /// The ok command.
        /// </value>
        public DelegateCommand OkCommand { get; private set; }

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        /// <value>
        /// The cancel command.
        /// </value>
        public DelegateCommand CancelCommand { get; private set; }

        /// <summary>
        /// Gets or sets the order number to search, which was entered by the user.
        /// </summary>
        /// <value>
        /// The order number to search.
        /// </value>
        public string OrderNumberToSearch
        {
            get { return _orderNumberToSearch; }
            set
            {
                // Raising CanExecuteChanged lets the search button enable as soon as the text
                // becomes non-empty. This throws a NullReferenceException if Initialize has not
                // yet created SearchOrderNumberCommand.
                SetProperty(ref _orderNumberToSearch, value);
                SearchOrderNumberCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Gets or sets the found product.
        /// </summary>
        /// <value>
        /// The found product.
        /// </value>
        public ArticleDetailsForUI FoundProduct
        {
            get { return _foundProduct; }
            set { SetProperty(ref _foundProduct, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is searching.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is searching; otherwise, <c>false</c>.
        /// </value>
        public bool IsSearching
        {
            get { return _isSearching; }
            set { SetProperty(ref _isSearching, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether an error occurred.
        /// </summary>
        /// <value>
        ///   <c>true</c> if an error occurred; otherwise, <c>false</c>.
        /// </value>
        public bool IsError
        {
            get { return _isError; }
            set { SetProperty(ref _isError, value); }
        }

        /// <summary>
        /// Gets or sets the error text id.
        /// </summary>
        /// <value>
        /// The error text id.
        /// </value>
        public string ErrorTextId
        {
           get { return _errorTextId; }
            set { SetProperty(ref _errorTextId, value); }
        }

        /// <summary>
        /// Gets or sets the configuration message.
        /// </summary>
        /// <value>
        /// The configuration message.
        /// </value>
        public string ConfigurationMessage
        {
            get { return _configurationMessage; }
            set { SetProperty(ref _configurationMessage, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether product is available.
        /// </summary>
        /// <value>
        ///   <c>true</c> if product is available; otherwise, <c>false</c>.
        /// </value>
        public bool IsProductAvailable
        {
            get { return _isProductAvailable; }
            set { SetProperty(ref _isProductAvailable, value); }
        }

        /// <summary>
        /// Gets or sets the product available text id.
        /// </summary>
        /// <value>
        /// The product available text id.
        /// </value>
        public string ProductAvailableTextId
        {
            get { return _productAvailableTextId; }
            set { SetProperty(ref _productAvailableTextId, value); }
        }

        /// <summary>
        /// CultureInfo must be assigned before this call, because it is passed into the strategy
        /// constructor here. Setting it later has no effect on the strategy.
        /// </summary>
        public void Initialize()
        {
            _searchOrderNumberDialogControllerStrategy = new SearchOrderNumberDialogControllerStrategy(
                _axis,
                _getDefaultFactorsForSimpleSelection,
                _configInputBuilderFactory,
                _auxiliaryInterfacesFactory,
                CultureInfo);
            
            // The handlers are attached before the state machine is created around the strategy.
            // The strategy's events are already wired when a search starts it.
            _searchOrderNumberDialogControllerStrategy.ResultChanged += OnSearchOrderNumberResultChanged;
            _searchOrderNumberDialogControllerStrategy.StateChanged += OnSearchOrderNumberServiceStateChanged;

            _findMotorByOrderNumberControllerStateMachine =
                new ControllerStateMachine<IServiceBase<FindMotorByOrderNumberInput, FindMotorByOrderNumberResult>,
                    FindMotorByOrderNumberInput, FindMotorByOrderNumberResult>(_findMotorByOrderNumber,
                    _searchOrderNumberDialogControllerStrategy, _sizerLogger);

            // The commands are created last. Nothing that raises CanExecuteChanged may run before
            // this point.
            OkCommand = new DelegateCommand(OnOkExecute, OnOkCanExecute);
            CancelCommand = new DelegateCommand(OnCancelExecute, OnCancelCanExecute);
            SearchOrderNumberCommand = new DelegateCommand(OnSearchOrderNumberExecute, OnSearchOrderNumberCanExecute);
        }

        /// <summary>
        /// After this, strategy events no longer reach the view model, and the running lookup is
        /// stopped. Calling Initialize again builds a fresh strategy and state machine.
        /// </summary>
        public void Deinitialize()
        {
            _searchOrderNumberDialogControllerStrategy.ResultChanged -= OnSearchOrderNumberResultChanged;
            _searchOrderNumberDialogControllerStrategy.StateChanged -= OnSearchOrderNumberServiceStateChanged;

            _findMotorByOrderNumberControllerStateMachine.Deinitialize();
        }

        /// <summary>
        /// Resets the flags and message first so that each state starts from a clean set. Only the
        /// flags for the current state are then switched on. ErrorTextId is not reset; it only
        /// matters while IsError is true.
        /// </summary>
        private void OnSearchOrderNumberServiceStateChanged(object sender, EventArgs e)
        {
            IsError = false;
            IsSearching = false;
            IsProductAvailable = false;
            ConfigurationMessage = string.Empty;

            switch (_searchOrderNumberDialogControllerStrategy.State)
            {
                case SearchServiceState.__Uninitialized__:
                    break;
                case SearchServiceState.Initial:
                    // An empty ArticleDetailsForUI is used instead of null, so bindings always
                    // have an object. The cached pair is cleared so OK cannot accept a stale
                    // product.
                    FoundProduct = new ArticleDetailsForUI();
                    _motorBaseTypeData = null;
                    _configuration = null;
                    break;
                case SearchServiceState.ServiceIsRunning:
                    FoundProduct = new ArticleDetailsForUI();
                    _motorBaseTypeData = null;
                    _configuration = null;
                    IsSearching = true;
                    break;
                case SearchServiceState.ServiceFailed:
                    FoundProduct = new ArticleDetailsForUI();
                    _motorBaseTypeData = null;
                    _configuration = null;
                    IsSearching = false;
                    IsError = true;
                    ErrorTextId = "ID_Search_NotAvailable";
                    break;
                // The checks run in order and the first match breaks out. Input reported invalid
                // gives ID_Search_InvalidInput. Valid input missing a solution or configuration
                // gives ID_Search_NotAvailable. Valid input with the cached pair present shows the
                // product. If Result is null, none of the checks match, and only the searching
                // flag is cleared.
                case SearchServiceState.ServiceSucceeded:
                    IsSearching = false;

                    if (_searchOrderNumberDialogControllerStrategy.Result?.IsInputValid == false)
                    {
                        IsError = true;
                        ErrorTextId = "ID_Search_InvalidInput";
                        break;
                    }

                    if (_searchOrderNumberDialogControllerStrategy.Result?.IsInputValid == true &&
                       (_searchOrderNumberDialogControllerStrategy.Result?.RotaryMotorBaseTypeSolution == null ||
                        _searchOrderNumberDialogControllerStrategy.Result?.Configuration == null))
                    {
                        IsError = true;
                        ErrorTextId = "ID_Search_NotAvailable";
                        break;
                    }

                    // This check reads the cached fields that OnSearchOrderNumberResultChanged
                    // fills, not the result directly. If those fields are still null, the product
                    // is not shown.
                    if (_searchOrderNumberDialogControllerStrategy.Result?.IsInputValid == true &&
                        _motorBaseTypeData != null && _configuration != null)
                    {
                        IsProductAvailable = true;
                        // This text id is read only while IsProductAvailable is true, which was
                        // set on the line above.
                        ProductAvailableTextId = _searchOrderNumberDialogControllerStrategy.Result.IsAlternativeProduct
                            ? "ID_Search_Alternative_Available"
                            : "ID_Search_Available";

                        UpdateContent(_motorBaseTypeData, _configuration);
                    }

                    break;
                default:
                    // Any SearchServiceState value not listed above throws, so a newly added state
                    // must get its own case here.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Builds the displayed product from the primary order number. The number is split into its
        /// base part and short options. If the base part contains a hyphen, the picture lookup uses
        /// the unhyphenated base while the display keeps the number as it is. Otherwise the picture
        /// uses the base as given, and AddHyphens is applied to the whole number for display.
        /// </summary>
        private void UpdateContent(MotorBaseTypeData motorBaseTypeData, IConfiguration configuration)
        {
            string description = BuildDescription(motorBaseTypeData);
            string orderNumber = configuration?.OrderNumbers?.PrimaryOrderNumber;
            // With no primary order number the method returns early. FoundProduct keeps the empty
            // instance set by the state handler, and OK is not re-evaluated.
            if(orderNumber == null) { return; }
            
            (string orderNum, string shortOptions, string _) = ArticleWithQuantity.SplitOrderNumberAndShortOptions(orderNumber);
            string orderNumberForPic;
            if (orderNum.Contains(@"-"))
            {
                orderNumberForPic =ArticleWithQuantity.RemoveHyphens(orderNum);
            }
            else
            {
                orderNumberForPic = orderNum;
                orderNumber = ArticleWithQuantity.AddHyphens(orderNumber);
            }

            string articleImageId = ArticleImageProvider.GetArticleImageId(orderNumberForPic, shortOptions, _getImageId);
            BitmapSource productImage = _globalization.GetTranslatedPicture(articleImageId);

            FoundProduct = new ArticleDetailsForUI(orderNumber, description, productImage);

            // At this point the state is ServiceSucceeded and the cached pair is set, so
            // re-evaluating OK can enable it.
            OkCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The first matching branch wins. A type that is treated as servo and also carries a
        /// converter flag is described by the servo extractor. A type matching none of the three
        /// branches gets an empty description.
        /// </summary>
        private string BuildDescription(MotorBaseTypeData motorBaseTypeData)
        {
            string description = string.Empty;
            Shared.Motor.DomainModel.Enums.Type motorType = motorBaseTypeData.Type;
            if (motorType.IsTreatedAsServo())
            {
                return _infoExtractor.ExtractInfoTreatedAsServo(motorBaseTypeData);
             }
             if (motorType.HasFlag(Shared.Motor.DomainModel.Enums.Type.MainsMotorAtConverter))
             {
                 return _infoExtractor.ExtractInfoMainsMotorAtConverter(motorBaseTypeData);
             }

             if (motorType.HasFlag(Shared.Motor.DomainModel.Enums.Type.ConverterDutyMotor))
             {
                 return _infoExtractor.ExtractInfoConverterDutyMotor(motorBaseTypeData);
            }

            return description;
        }

        /// <summary>
        /// Clears the cache first, so a result missing either the solution or the configuration
        /// leaves both fields null and OK disabled.
        /// </summary>
        private void OnSearchOrderNumberResultChanged(object sender, EventArgs e)
        {
            _motorBaseTypeData = null;
            _configuration = null;

            if (_searchOrderNumberDialogControllerStrategy.Result?.RotaryMotorBaseTypeSolution == null ||
                _searchOrderNumberDialogControllerStrategy.Result?.Configuration == null)
            {
                return;
            }

            _motorBaseTypeData = _searchOrderNumberDialogControllerStrategy.Result.RotaryMotorBaseTypeSolution;
            _configuration = _searchOrderNumberDialogControllerStrategy.Result.Configuration;
        }

        /// <summary>
        /// Method which is called on OnSearchOrderNumberCommand execute.
        /// Start the service to check if there exist a product for the entered ordernumber.
        /// </summary>
        public void OnSearchOrderNumberExecute()
        {
            // Stops the state machine before anything else, so a lookup still running from an
            // earlier search cannot report into the new one.
            StopPreviousSearchSessionAndInitialiseUi();

            (bool successfully, string orderNumber, IList<string> shortOptions) = SearchOrderNumberHelper.FormatOrderNumberForDomain(OrderNumberToSearch);
            // A number that cannot be formatted shows the invalid-input error without starting the
            // service. The state machine stays stopped from the step above.
            if (!successfully)
            {
                IsError = true;
                ErrorTextId = "ID_Search_InvalidInput";
                ConfigurationMessage = string.Empty;
                return;
            }
            
            // Only the base part is passed through FillBaseTypeOrderNumberIfIncomplete. The short
            // options go to the strategy as the formatter returned them.
            orderNumber = SearchOrderNumberHelper.FillBaseTypeOrderNumberIfIncomplete(orderNumber);
        
            _searchOrderNumberDialogControllerStrategy.SetOrderNumberAndShortOptionsToSearch(orderNumber, shortOptions);
            // Starting the state machine runs the find service through the strategy. Progress and
            // results come back through the two event handlers.
            _findMotorByOrderNumberControllerStateMachine.Initialize();
        }

        /// <summary>
        /// Leaves FoundProduct, ErrorTextId and ConfigurationMessage as they were. OK is
        /// re-evaluated because the cleared cache now makes OnOkCanExecute false.
        /// </summary>
        public void StopPreviousSearchSessionAndInitialiseUi()
        {
            _findMotorByOrderNumberControllerStateMachine.Deinitialize();
            _motorBaseTypeData = null; 
            _configuration = null;
            IsError = false;
            IsSearching = false;
            IsProductAvailable = false;
            OkCommand.RaiseCanExecuteChanged();
        }


        /// <summary>
        /// Method which checks if OnSearchOrderNumberCommand can be executed.
        /// </summary>
        public bool OnSearchOrderNumberCanExecute()
        {
            // Only null or empty text disables the search. Whitespace-only input is accepted here
            // and left to FormatOrderNumberForDomain, which can turn it into the invalid-input
            // error.
            return !string.IsNullOrEmpty(OrderNumberToSearch);
        }

        /// <summary>
        /// Method which is called on OnOkCommand execute.
        /// Saves the found product in the application.
        /// </summary>
        public void OnOkExecute()
        {
            // Relies on OnOkCanExecute having gated the command, so both cached values are
            // non-null when they are handed to the strategy.
            _searchOrderNumberDialogControllerStrategy.SetBaseTypeSolution(_motorBaseTypeData, _configuration);
        }

        /// <summary>
        /// Method which checks if OnOkCommand can be executed.
        /// </summary>
        public bool OnOkCanExecute()
        {
            // All three conditions are needed. A succeeded state whose result lacked a solution or
            // configuration leaves the cache null and OK disabled.
            return _searchOrderNumberDialogControllerStrategy.State == SearchServiceState.ServiceSucceeded
                   && _motorBaseTypeData != null && _configuration!= null;
        }

        /// <summary>
        /// Method which is called on OnCancelCommand execute.
        /// </summary>
        public void OnCancelExecute()
        {
            // Cancel only stops the lookup and detaches the handlers. The displayed product and
            // flags are left unchanged.
            Deinitialize();
        }

        /// <summary>
        /// Method which checks if OnCancelCommand can be executed.
        /// </summary>
        public bool OnCancelCanExecute()
        {
            return true;
        }
    }
}
