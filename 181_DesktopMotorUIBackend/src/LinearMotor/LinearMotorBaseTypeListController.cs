/*
 * Drives the linear-motor base-type list for one axis and lets a chosen base type be applied to
 * it. The constructor gets two pairs of strategy and state machine from its factories: one finds
 * suitable motors, the other runs a start configuration. Initialize attaches handlers, starts both
 * pairs and registers with the change observer, and Deinitialize undoes all of it. When the find
 * result changes, the filter count is refreshed and MotorBaseTypeListChanged is raised.
 * SetBaseTypeSolution starts a configuration run; when that run succeeds without an error, the
 * base type, its options and its load factors are written to the axis.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;

using Desktop.Common.UI.Backend.Controller;

using Desktop.Motor.UI.Backend.Interfaces.Common;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

using Shared.Axis.Infrastructure.Adapter.Interfaces;

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

using Shared.Load.Infrastructure.Adapter.Interfaces;

using Shared.Motor.ApplicationServices.LinearMotor.SS_FindSuitableLinearMotors;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetDefaultFactorsForSimpleSelectionLinear;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Motor.UI.Backend.LinearMotor
{
    /// <summary>
    /// Implements IChangeNotifiable so the change observer can call Notify for this axis.
    /// </summary>
    public class LinearMotorBaseTypeListController : ILinearMotorBaseTypeListController, IChangeNotifiable
    {
        public bool IsPending => true;
        public bool ErrorOccurred => true;

        /// <summary>
        /// Only the product filter factory and the update context handler factory are null-checked;
        /// the other arguments are stored as given.
        /// </summary>
        public LinearMotorBaseTypeListController(IAxis axis, ILinearMotorBaseTypeListControllerStrategyFactory baseTypeListControllerStrategyFactory, IStartConfigurationControllerStrategyFactory startConfigurationControllerStrategyFactory, IProductFilterControllerFactory productFilterControllerFactory, IControllerUpdateContextHandlerFactory controllerUpdateContextHandlerFactory, IConverterDataProviderFactory converterDataProviderFactory, IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult> getDefaultFactorsForSimpleSelectionLinear, IConfigurationResultsProviderFactory configurationResultsProviderFactory, IChangeObserver changeObserver)
        {
            ArgumentNullException.ThrowIfNull(productFilterControllerFactory);
            ArgumentNullException.ThrowIfNull(controllerUpdateContextHandlerFactory);

            Axis = axis;
            BaseTypeListControllerStrategyFactory = baseTypeListControllerStrategyFactory;
            StartConfigurationControllerStrategyFactory = startConfigurationControllerStrategyFactory;
            ConverterDataProviderFactory = converterDataProviderFactory;
            GetDefaultFactorsForSimpleSelectionLinear = getDefaultFactorsForSimpleSelectionLinear;
            ConfigurationResultsProviderFactory = configurationResultsProviderFactory;
            ChangeObserver = changeObserver;
            (FindSuitableLinearMotorsControllerStrategyResult, FindSuitableLinearMotorsStateMachine) = BaseTypeListControllerStrategyFactory.Create(Axis);
            (var startConfigurationControllerStrategy, StartConfigurationStateMachine) = StartConfigurationControllerStrategyFactory.Create(Axis, DetailedConfigurationProductType.LinearMotor);
            // The start-configuration strategy must be the motor-selector kind, because
            // SetBaseTypeSolution calls StartCalcLinearMotor on it; any other kind throws
            // InvalidOperationException.
            StartConfigurationControllerStrategy = startConfigurationControllerStrategy as StartConfigurationMotorSelectorControllerStrategy ?? throw new InvalidOperationException("missing StartConfigurationMotorSelectorControllerStrategy");

            // Assigned through the setter, but no handler can be attached yet, so the change event
            // raised here reaches nobody.
            NavigationInformation = UpdateNavigationInformation();
            ProductFilterController = productFilterControllerFactory.Create(axis);
            ControllerUpdateContextHandler = controllerUpdateContextHandlerFactory.Create();
        }

        public event EventHandler? MotorBaseTypeListChanged;

        private NavigationInformation _navigationInformation; // Backing field for NavigationInformation
        public SearchServiceState GetBaseTypeListServiceState => FindSuitableLinearMotorsControllerStrategyResult.ServiceState;

        private IAxis Axis { get; }
        private ILinearMotorBaseTypeListControllerStrategyFactory BaseTypeListControllerStrategyFactory { get; }
        public IControllerStrategyResult<FindSuitableLinearMotorsResult> FindSuitableLinearMotorsControllerStrategyResult { get; }
        private IControllerStateMachine FindSuitableLinearMotorsStateMachine { get; }
        public IStartConfigurationControllerStrategyFactory StartConfigurationControllerStrategyFactory { get; }
        public IConverterDataProviderFactory ConverterDataProviderFactory { get; }
        public IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult> GetDefaultFactorsForSimpleSelectionLinear { get; }
        private StartConfigurationMotorSelectorControllerStrategy StartConfigurationControllerStrategy { get; }
        private IControllerStateMachine StartConfigurationStateMachine { get; }
        private IConfigurationResultsProviderFactory ConfigurationResultsProviderFactory { get; }
        public IProductFilterController ProductFilterController { get; }
        public IControllerUpdateContextHandler ControllerUpdateContextHandler { get; }
        private IChangeObserver ChangeObserver { get; }

        /// <summary>
        /// Notification ids this controller registers for; 60000 is the same id that
        /// HandleAxisChanges checks.
        /// </summary>
        private readonly HashSet<int> _loadExistenceNotifications = [60000];

        /// <summary>
        /// Handlers are attached before each state machine is initialized, so a change reported
        /// during initialization still reaches this controller. The final event is raised
        /// unconditionally so listeners read the initial state.
        /// </summary>
        public void Initialize()
        {
            ChangeObserver.Register(this, Axis.Id, _loadExistenceNotifications);
            FindSuitableLinearMotorsControllerStrategyResult.ResultChanged += OnServiceResultChanged;
            FindSuitableLinearMotorsStateMachine.Initialize();
            StartConfigurationControllerStrategy.StateChanged += OnStartConfigurationServiceState;
            StartConfigurationStateMachine.Initialize();
            ProductFilterController.Initialize();
            MotorBaseTypeListChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reverses Initialize: handlers are detached before each state machine is deinitialized,
        /// and the observer registration is removed last.
        /// </summary>
        public void Deinitialize()
        {
            FindSuitableLinearMotorsControllerStrategyResult.ResultChanged -= OnServiceResultChanged;
            FindSuitableLinearMotorsStateMachine.Deinitialize();
            StartConfigurationControllerStrategy.StateChanged -= OnStartConfigurationServiceState;
            StartConfigurationStateMachine.Deinitialize();
            ProductFilterController.Deinitialize();
            ChangeObserver.UnRegister(this, Axis.Id);
        }

        /// <summary>
        /// The property setter raises MotorBaseTypeListChanged only if the rebuilt value differs
        /// from the stored one.
        /// </summary>
        private void OnLoadCreatedOrRemoved()
        {
            NavigationInformation = UpdateNavigationInformation();
        }

        private void OnServiceResultChanged(object? sender, EventArgs eventArgs)
        {
            Update();
        }

        private void Update()
        {
            // The count is updated first so listeners reacting to the event see the new value.
            UpdateFilterCount();
            NotifyChange();
        }

        private void NotifyChange()
        {
            MotorBaseTypeListChanged?.Invoke(this, EventArgs.Empty);
        }

        public NavigationInformation NavigationInformation
        {
            get => _navigationInformation;
            set
            {
                // Uses the type's default equality, so assigning an equal value raises no event.
                if (!EqualityComparer<NavigationInformation>.Default.Equals(NavigationInformation, value))
                {
                    _navigationInformation = value;
                    // Notify that the property has changed
                    MotorBaseTypeListChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Rebuilds the value from the axis load group, which it reads once each for the load
        /// cycle, the mechanical system and the motion profile. A missing part gives an empty id
        /// and a false flag; with no load group at all, every id is empty and every flag is false.
        /// The value is only returned, and the caller must assign it.
        /// </summary>
        public NavigationInformation UpdateNavigationInformation()
        {
            var axisId = Axis.Id;
            var loadCycle = Axis.GetLoadAdapter().GetLoadGroup()?.GetLoadCycle();
            var loadCycleId = loadCycle?.Id ?? string.Empty;
            var isLoadCycle = loadCycle != null;
            bool isCsvLoadCycle = loadCycle != null && loadCycle.IsLoadCycleImport();
            bool isConstant = loadCycle != null && loadCycle.IsConstantLoad();
            bool isCharacteristic = loadCycle != null && loadCycle.IsLoadCharacteristic();
            // Freeform is the remaining case: a load cycle exists that is neither imported,
            // constant nor a characteristic.
            bool isFreeform = loadCycle != null &&
                              !loadCycle.IsLoadCycleImport() &&
                              !loadCycle.IsConstantLoad() &&
                              !loadCycle.IsLoadCharacteristic();

            var mechanicalSystem = Axis.GetLoadAdapter().GetLoadGroup()?.GetMechanicalSystem();
            var mechanicalSystemId = mechanicalSystem?.Id ?? string.Empty;
            var mechanicalSystemExists = mechanicalSystem != null;

            var motionProfile = Axis.GetLoadAdapter().GetLoadGroup()?.GetMotionProfile();
            var motionProfileId = motionProfile?.Id ?? string.Empty;
            var motionProfileExists = motionProfile != null;

            return new NavigationInformation(axisId, loadCycleId, mechanicalSystemId, motionProfileId, isLoadCycle, mechanicalSystemExists, motionProfileExists, isCsvLoadCycle, isConstant, isFreeform, isCharacteristic);
        }

        public int ActiveFilterCount { get; private set; }

        private void UpdateFilterCount()
        {
            // A missing motor or missing filter settings gives 0.
            ActiveFilterCount = Axis.GetMotor()?.GetProductFilterSettings()?.GetActiveFilterCount() ?? 0;
        }


        public int Progress => FindSuitableLinearMotorsControllerStrategyResult.Progress;


        public SortingCriteria GetBaseTypeListSortingCriteria()
        {
            return Axis.GetMotor().GetBaseTypeListSortingCriteria();
        }
        public void SetBaseTypeListSortingCriteria(SortingCriteria value)
        {
            Axis.GetMotor().SetBaseTypeListSortingCriteria(value);
        }

        #region Motor selection
        /// <summary>
        /// Kept after the call so the success handler can apply it later; it is replaced only by
        /// the next SetBaseTypeSolution call.
        /// </summary>
        private LinearMotorBaseTypeData? BaseTypeToSelect { get; set; }
        /// <summary>
        /// Only starts the calculation. The result arrives later through the strategy's
        /// StateChanged event in OnStartConfigurationServiceState.
        /// </summary>
        public void SetBaseTypeSolution(LinearMotorBaseTypeData data)
        {
            BaseTypeToSelect = data;
            var orderNumber = BaseTypeToSelect?.DataId.OrderNumber ?? string.Empty;
            // No options are passed, so the order number is combined with an empty option string.
            var options = string.Empty;
            var orderNumberWithOptions = OrderNumberOperations.GetOrderNumberAndShortOptions(orderNumber, options);
            StartConfigurationControllerStrategy.StartCalcLinearMotor(
                orderNumberWithOptions,
                BaseTypeToSelect?.MotorProductDataId,
                BaseTypeToSelect?.DataId);
        }

        public SearchServiceState StartConfigurationServiceState
        {
            get => _startConfigurationServiceState;
            private set
            {
                // The event is raised only when the state actually changes.
                if (_startConfigurationServiceState != value)
                {
                    _startConfigurationServiceState = value;
                    StartConfigurationServiceStateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        private SearchServiceState _startConfigurationServiceState;
        public event EventHandler? StartConfigurationServiceStateChanged;
        /// <summary>
        /// Mirrors the strategy state first. If the run succeeded but the configuration reports an
        /// error, the state is set again. Example: Succeeded with an error status raises the event
        /// twice, ending at ServiceFailed, and nothing is written to the axis.
        /// </summary>
        private void OnStartConfigurationServiceState(object? sender, EventArgs eventArgs)
        {
            StartConfigurationServiceState = StartConfigurationControllerStrategy.State;
            if (StartConfigurationControllerStrategy.State == SearchServiceState.ServiceSucceeded)
            {
                // On success the code expects a result, hence the null-forgiving operator.
                var configuration = StartConfigurationControllerStrategy.Result!.Configuration;
                if (configuration.ResultStatus.State == ResultState.Error)
                {
                    StartConfigurationServiceState = SearchServiceState.ServiceFailed;
                    return;
                }

                // Applies the selection only if a base type was chosen through
                // SetBaseTypeSolution.
                if (BaseTypeToSelect != null)
                {
                    SetBaseTypeAndOptions(BaseTypeToSelect, configuration);
                }
            }
        }



        /// <summary>
        /// Builds the base-type information from the list entry and computes its load factors
        /// before checking the motor. If the axis has no motor, nothing is written.
        /// </summary>
        private void SetBaseTypeAndOptions(LinearMotorBaseTypeData baseTypeData, IConfiguration configuration)
        {
            var baseType = new Shared.Motor.DomainModel.MotorBasetypeInformation(baseTypeData.MotorProductDataId, baseTypeData.OrderNumber, baseTypeData.SeriesName, null, new Shared.Common.DomainModel.Commons.ManufacturerInfo(true, null), null);
            var loadFactors = GetLoadFactorsForSimpleSelection(baseTypeData.DataId, configuration.OrderNumbers);

            if (Axis.GetMotor() == null)
            {
                return;
            }

            Axis.SetMotorWithOptions(baseType, loadFactors, configuration, null, null, null);
        }

        protected Shared.Motor.DomainModel.LoadData.LoadFactorsForSimpleSelection GetLoadFactorsForSimpleSelection(LinearMotorProductDataId motorProductDataId, IOrderNumbers orderNumbersFromConfiguration)
        {
            // A new factory is built on each call from the services held by this controller.
            var factory = new DefaultFactorsForSimpleSelectionLinearFactory(GetDefaultFactorsForSimpleSelectionLinear, ConverterDataProviderFactory, ConfigurationResultsProviderFactory);
            return factory.GetLoadFactorsForSimpleSelection(motorProductDataId, orderNumbersFromConfiguration, Axis);
        }
        #endregion

        /// <summary>
        /// Uses the first notification container whose object id is this axis. The list change
        /// event is raised even when no container matches.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            HandleAxisChanges(notifications.FirstOrDefault(notificationContainer => notificationContainer?.ObjectId == Axis.Id));
            MotorBaseTypeListChanged?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// A null argument means no notification for this axis arrived. Only id 60000 leads to a
        /// navigation refresh.
        /// </summary>
        protected virtual void HandleAxisChanges(OccurredNotifications? occurredNotifications)
        {
            if (occurredNotifications == null)
            {
                return;
            }

            if (occurredNotifications.GetNotificationIds().Contains(60000))
            {

                OnLoadCreatedOrRemoved();
            }
        }
        /// <summary>
        /// Explicit interface implementation that returns the runtime type through object.GetType.
        /// </summary>
        System.Type IChangeNotifiable.GetType()
        {
            return GetType();
        }
    }
}
