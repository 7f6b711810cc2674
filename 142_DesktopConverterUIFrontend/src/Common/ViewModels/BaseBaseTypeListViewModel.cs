/*
 * Abstract view model base for a list of suitable base types for one device type, with bindable
 * properties for the search's progress, state and error message, and commands to navigate away.
 * Initialize chooses message keys from DeviceType, subscribes to the controller's events,
 * initializes the controller, builds the commands and then calls the derived InitializeVM.
 * Deinitialize removes the same subscriptions, deinitializes the controller and calls
 * DeinitializeVM. Derived classes must assign BaseTypeListController,
 * SuitableSolutionsControllerStrategy and DeviceType before Initialize, because these are read
 * without null checks.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Desktop.Converter.UI.Backend.Common.ControllerStrategies;
using Desktop.Converter.UI.Frontend.Common.Models;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Converter.ApplicationServices.Common.SS_FindSuitableSolutions;
using Desktop.Common.UI.Backend.Controller;

namespace Desktop.Converter.UI.Frontend.Common.ViewModels
{
    /// <summary>
    /// Derived classes supply the controller and strategy, fill BaseTypes in OnBaseTypesChanged,
    /// and implement the select and filter actions.
    /// </summary>
    public abstract class BaseBaseTypeListViewModel : BindableBase, IViewModel
    {
        private bool _baseTypeListIsBusy;
        private int _progress;
        private bool _progressIsVisible;
        private string _errorMessage;
        private bool _errorMessageIsVisible;
        private bool _isServoMotor;
        private bool _motorLinkIsVisible;
        private bool _isFilterLinkVisible;
        private ObservableCollection<BaseBasetype4UI> _baseTypes;
        /// <summary>
        /// Assigned by the derived class; Initialize and Deinitialize dereference it directly, so
        /// it must be set before either is called.
        /// </summary>
        protected BaseBaseTypeListController BaseTypeListController;
        private ProductType _productType;
        private bool _selectButtonIsEnabled;

        protected BaseBaseTypeListViewModel(ISizerGlobalization globalization, IStatisticService statisticService,
            ISizerPluginPopUpService pluginPopupService, ISizerNavigationService navigationService,
            ISizerModuleNameResolver moduleNameResolver)
        {
            Globalization = globalization;
            StatisticService = statisticService;
            PluginPopupService = pluginPopupService;
            NavigationService = navigationService;
            ModuleNameResolver = moduleNameResolver;
            // IsSelectedBaseType has no setter, so the false assigned here is its value for the
            // life of the instance.
            IsSelectedBaseType = false;
        }

        protected ISizerGlobalization Globalization { get; }
        protected ISizerNavigationService NavigationService { get; }
        protected ISizerModuleNameResolver ModuleNameResolver { get; }

        /// <summary>
        /// Source of Progress and State for the progress and state handlers; both dereference it,
        /// so it must be set before the controller raises those events.
        /// </summary>
        protected BaseSuitableSolutionsControllerStrategy SuitableSolutionsControllerStrategy { get; set; }

        /// <summary>
        /// These two hold resource keys, not display text; SetMessages fills them and the state
        /// handler copies one into ErrorMessage.
        /// </summary>
        protected string NoConverterAvailable { get; set; }
        protected string NotSelectedConverterPortfolio { get; set; }
        public bool IsSelectedBaseType { get; }

        /// <summary>
        /// Read only by SetMessages during Initialize, so changing it afterwards does not change
        /// the message keys.
        /// </summary>
        public ProductType DeviceType
        {
            get => _productType;
            set => SetProperty(ref _productType, value);
        }

        /// <summary>
        /// Raised after OnBaseTypesChanged has handled a servo solution change, so listeners see
        /// the refreshed list.
        /// </summary>
        public event EventHandler ServoSolutionChanged;

        /// <summary>
        /// The commands are null until Initialize creates them.
        /// </summary>
        public ICommand FilterCommand { get; protected set; }
        public ICommand DeleteAllFilterCommand { get; protected set; }
        public ICommand GotoPortfolioSelectionCommand { get; protected set; }
        public ICommand GotoMotorCommand { get; protected set; }
        public ICommand GotoDcLinkCommand { get; protected set; }
        public ICommand SelectCommand { get; protected set; }

        /// <summary>
        /// The state handler assigns a new empty collection rather than clearing the old one, so
        /// bindings get a property change for the whole list.
        /// </summary>
        public ObservableCollection<BaseBasetype4UI> BaseTypes
        {
            get => _baseTypes;
            set => SetProperty(ref _baseTypes, value);
        }

        public int Progress
        {
            get => _progress;
            set => SetProperty(ref _progress, value);
        }

        public bool ProgressIsVisible
        {
            get => _progressIsVisible;
            set => SetProperty(ref _progressIsVisible, value);
        }

        public string ErrorMessage
        {
            get => _errorMessage;
            set => SetProperty(ref _errorMessage, value);
        }

        public bool ErrorMessageIsVisible
        {
            get => _errorMessageIsVisible;
            set => SetProperty(ref _errorMessageIsVisible, value);
        }

        public bool IsServoMotor
        {
            get => _isServoMotor;
            set => SetProperty(ref _isServoMotor, value);
        }

        public bool MotorLinkIsVisible
        {
            get => _motorLinkIsVisible;
            set => SetProperty(ref _motorLinkIsVisible, value);
        }

        public bool IsFilterLinkVisible
        {
            get => _isFilterLinkVisible;
            set => SetProperty(ref _isFilterLinkVisible, value);
        }

        public bool BaseTypeListIsBusy
        {
            get => _baseTypeListIsBusy;
            set => SetProperty(ref _baseTypeListIsBusy, value);
        }

        public bool SelectButtonIsEnabled
        {
            get => _selectButtonIsEnabled;
            set => SetProperty(ref _selectButtonIsEnabled, value);
        }

        public IStatisticService StatisticService { get; }

        public ISizerPluginPopUpService PluginPopupService { get; }

        protected abstract void InitializeVM();

        protected abstract void DeinitializeVM();

        protected abstract void OnBaseTypesChanged(object sender, EventArgs e);
        protected abstract void OnSelectCommandExecute();
        protected abstract void OnFilterCommandExecute();
        protected abstract void OnDeleteAllFilterCommandExecute();

        /// <summary>
        /// Order matters: messages exist before any state change can show them, handlers are
        /// attached before the controller is initialized, and commands exist before InitializeVM
        /// runs.
        /// </summary>
        public virtual void Initialize()
        {
            SetMessages();

            BaseTypeListController.FindSuitableSolutionsResultChanged += OnBaseTypesChanged;
            BaseTypeListController.ProgressChanged += OnBaseTypesProgressChanged;
            BaseTypeListController.FindSuitableSolutionsServiceStateChanged += OnBaseTypesStateChanged;
            BaseTypeListController.NavigationInformationChanged += OnNavigationInformationChanged;

            // Only a ConverterBaseTypeListController exposes ServoSolutionChanged; other
            // controllers skip this subscription.
            if (BaseTypeListController is ConverterBaseTypeListController internalController)
            {
                internalController.ServoSolutionChanged += OnServoSolutionChanged;
            }

            // Because subscriptions come first, any event the controller raises during its own
            // initialization reaches the handlers above.
            BaseTypeListController.Initialize();

            SelectCommand = new DelegateCommand(OnSelectCommandExecute, OnSelectCommandCanExecute);
            FilterCommand = new DelegateCommand(OnFilterCommandExecute, OnFilterCommandCanExecute);
            DeleteAllFilterCommand = new DelegateCommand(OnDeleteAllFilterCommandExecute,
                OnDeleteAllFilterCommandCanExecute);
            GotoPortfolioSelectionCommand = new DelegateCommand(OnGotoPortfolioSelectionCommandExecute,
                OnGotoPortfolioSelectionCommandCanExecute);
            GotoMotorCommand = new DelegateCommand(OnGotoMotorCommandExecute, OnGotoMotorCommandCanExecute);
            GotoDcLinkCommand = new DelegateCommand(OnGotoDcLinkCommandExecute, OnGotoDcLinkCommandCanExecute);

            SelectButtonIsEnabled = true;

            // Runs last so the derived setup can use the commands and message keys.
            InitializeVM();
        }

        /// <summary>
        /// Mirrors Initialize: each handler added there is removed here, including the servo
        /// handler under the same type check, before the controller and derived parts are torn
        /// down.
        /// </summary>
        public virtual void Deinitialize()
        {
            BaseTypeListController.FindSuitableSolutionsResultChanged -= OnBaseTypesChanged;
            BaseTypeListController.ProgressChanged -= OnBaseTypesProgressChanged;
            BaseTypeListController.FindSuitableSolutionsServiceStateChanged -= OnBaseTypesStateChanged;
            BaseTypeListController.NavigationInformationChanged -= OnNavigationInformationChanged;

            if (BaseTypeListController is ConverterBaseTypeListController internalController)
            {
                internalController.ServoSolutionChanged -= OnServoSolutionChanged;
            }

            BaseTypeListController.Deinitialize();
            DeinitializeVM();
        }

        /// <summary>
        /// Refreshes the list through the derived handler first, then forwards the same sender and
        /// arguments to this view model's own listeners.
        /// </summary>
        private void OnServoSolutionChanged(object sender, EventArgs e)
        {
            OnBaseTypesChanged(sender, e);
            ServoSolutionChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Maps DeviceType to three resource keys; for example MoMo gives the motor module keys,
        /// and any type not listed gets empty strings, so its error message shows nothing.
        /// </summary>
        private void SetMessages()
        {
            switch (DeviceType)
            {
                case ProductType.FreqConv:
                    NoConverterAvailable = "ID_MsgNoFreqConvAvailable";
                    NotSelectedConverterPortfolio = "ID_MsgNoSelectionOnPortfolio_FrequencyConverter";
                    // ErrorMessage is set now but stays hidden until ErrorMessageIsVisible becomes
                    // true.
                    ErrorMessage = "ID_MsgErrorFreqConvCalculation";
                    break;
                case ProductType.MoMo:
                    NoConverterAvailable = "ID_MsgNoMotorModuleAvailable";
                    NotSelectedConverterPortfolio = "ID_MsgNoSelectionOnPortfolio_MotorModule";
                    ErrorMessage = "ID_MsgErrorMoMoCalculation";
                    break;
                case ProductType.LineModule:
                    NoConverterAvailable = "ID_MsgNoLineModuleAvailable";
                    NotSelectedConverterPortfolio = "ID_MsgNoSelectionOnPortfolio_LineModule";
                    ErrorMessage = "ID_MsgErrorNoSuitableLineModules";
                    break;
                default:
                    NoConverterAvailable = string.Empty;
                    NotSelectedConverterPortfolio = string.Empty;
                    ErrorMessage = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Copies the strategy's current progress value into the bound Progress property.
        /// </summary>
        protected virtual void OnBaseTypesProgressChanged(object sender, EventArgs e)
        {
            Progress = SuitableSolutionsControllerStrategy.Progress;
        }

        /// <summary>
        /// All three flags are cleared first so that only the flag for the new state ends up true;
        /// for example ServiceFailed empties the list and shows just the error message, with busy
        /// and progress hidden.
        /// </summary>
        protected virtual void OnBaseTypesStateChanged(object sender, EventArgs e)
        {
            BaseTypeListIsBusy = false;
            ProgressIsVisible = false;
            ErrorMessageIsVisible = false;

            switch (SuitableSolutionsControllerStrategy.State)
            {
                case SearchServiceState.Pending:
                    BaseTypes = new ObservableCollection<BaseBasetype4UI>();
                    BaseTypeListIsBusy = true;
                    break;
                // Progress is read once here too, so the bar starts at the current value instead
                // of waiting for the next progress event.
                case SearchServiceState.ServiceIsRunning:
                    BaseTypes = new ObservableCollection<BaseBasetype4UI>();
                    ProgressIsVisible = true;
                    Progress = SuitableSolutionsControllerStrategy.Progress;
                    break;
                case SearchServiceState.ServiceFailed:
                    BaseTypes = new ObservableCollection<BaseBasetype4UI>();
                    ErrorMessageIsVisible = true;
                    break;
                // A successful search does not replace BaseTypes here; filling it is left to
                // OnBaseTypesChanged.
                case SearchServiceState.ServiceSucceeded:
                {
                    // Covers both a missing result and a result whose BaseTypeSolutions is empty;
                    // a non-empty result leaves every message hidden.
                    if (BaseTypeListController?.FindSuitableSolutionsResult == null ||
                        !BaseTypeListController.FindSuitableSolutionsResult.BaseTypeSolutions.Any())
                    {
                        ErrorMessageIsVisible = true;
                        // With no result the generic no-converter key is shown; otherwise the
                        // result is read as ConverterBaseResult and
                        // WasSelectedOnPortfolioSelection chooses between the two keys.
                        if (BaseTypeListController?.FindSuitableSolutionsResult == null ||
                            ((ConverterBaseResult)BaseTypeListController.FindSuitableSolutionsResult).WasSelectedOnPortfolioSelection)
                        {
                            ErrorMessage = NoConverterAvailable;
                        }
                        else
                        {
                            // When nothing was chosen on the portfolio selection, the filter and
                            // motor links are hidden and only the portfolio message remains.
                            IsFilterLinkVisible = false;
                            MotorLinkIsVisible = false;
                            ErrorMessage = NotSelectedConverterPortfolio;
                        }
                    }

                    break;
                }
            }
        }

        protected virtual void OnNavigationInformationChanged(object sender, EventArgs e)
        {
            // Null-safe at both steps: a missing controller or navigation information hides the
            // motor link.
            MotorLinkIsVisible = BaseTypeListController?.NavigationInformation?.MotorAvailable ?? false;
        }

        /// <summary>
        /// All can-execute hooks return true, so the commands are always enabled unless a derived
        /// class overrides them.
        /// </summary>
        protected virtual bool OnSelectCommandCanExecute()
        {
            return true;
        }

        protected virtual bool OnFilterCommandCanExecute()
        {
            return true;
        }

        protected virtual bool OnDeleteAllFilterCommandCanExecute()
        {
            return true;
        }

        protected virtual bool OnGotoPortfolioSelectionCommandCanExecute()
        {
            return true;
        }

        protected virtual void OnGotoPortfolioSelectionCommandExecute()
        {
            // Navigates to the axis properties module for the axis in the controller's navigation
            // information.
            var axisId = BaseTypeListController.NavigationInformation.AxisId;
            NavigationService.Navigate(axisId, ModuleNameResolver.ResolveFullName(SizerModule.AxisProperties));
        }

        protected virtual bool OnGotoMotorCommandCanExecute()
        {
            return true;
        }

        protected virtual void OnGotoMotorCommandExecute()
        {
            // Navigation happens only for a non-empty motor id, so a null or empty id leaves the
            // command without effect.
            var motorId = BaseTypeListController?.NavigationInformation?.MotorId;
            if (!string.IsNullOrEmpty(motorId))
            {
                NavigationService?.Navigate(motorId, ModuleNameResolver?.ResolveFullName(SizerModule.MotorProperties));
            }
        }
        
        /// <summary>
        /// Like the other hooks, this returns true unless overridden.
        /// </summary>
        protected virtual bool OnGotoDcLinkCommandCanExecute()
        {
            return true;
        }

        protected virtual void OnGotoDcLinkCommandExecute()
        {
 
        }
    }
}
