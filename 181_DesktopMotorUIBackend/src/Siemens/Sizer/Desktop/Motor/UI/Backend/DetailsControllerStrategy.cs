/*
 * Supplies input for the motor details search service and holds that service's state and result.
 * It builds on DetailsControllerStrategyBase, which provides the axis, the motor, the change
 * observer, and the flags for considering options and for using the persisted base type. The
 * caller chooses which motor product data to show with
 * SetMotorDataIdAndBasetypeOrdernumberToShowDetails, which stores the inputs and raises
 * InputChanged. GetInputData then builds the request through a fresh ServiceInputFactory, and
 * SetSearchServiceState and SetSearchServiceResult feed the outcome back, each raising its own
 * event. The load distribution registration override subscribes to axis load notifications, and to
 * load cycle segment changes when a load cycle exists. Read-only properties expose ambient
 * conditions, dimensioning specifications, motor solution, converter integration and mechanical
 * brake facts, all read from the current axis and motor.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using System;
using System.Collections.Generic;
using System.Globalization;
using Shared.Motor.DomainModel.ProductData;


namespace Desktop.Motor.UI.Backend
{
    /// <summary>
    ///     Controller strategy for the details of a motor
    /// </summary>
    public class DetailsControllerStrategy : DetailsControllerStrategyBase, IControllerStrategy<GetMotorDetailsInput, GetMotorDetailsResult>
    {
        /// <summary>
        /// Set only by SetMotorDataIdAndBasetypeOrdernumberToShowDetails. Until that call,
        /// GetInputData passes the field's default value to CreateGetMotorDetailsInput.
        /// </summary>
        private MotorProductDataId _motorProductDataId;
        /// <summary>
        /// Starts as the axis's selected series id from the constructor.
        /// SetMotorDataIdAndBasetypeOrdernumberToShowDetails overwrites it, storing -1 when it is
        /// given null.
        /// </summary>
        private int FreqConvSeriesId { get; set; }
        private readonly CultureInfo _cultureInfo;
        private GetMotorDetailsResult _result;
        private SearchServiceState _state;

        /// <summary>
        ///     Reads dynamic load data for sizing a motor.
        /// </summary>
        private IReadOnlyLoadCycle ReadOnlyLoadCycle { get; }

        /// <summary>
        ///     Provides configuration result for design
        /// </summary>
        private IConfigurationResultsProviderFactory ConfigResultsProviderFactory { get; }

        /// <summary>
        ///     Provides load data for output ServiceInput
        /// </summary>
        private ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get; }

        /// <summary>
        ///     Reads hoisting gear specifications and mechanical brake information
        /// </summary>
        private IMechanicalSystemDataFactory MechanicalSystemDataFactory { get; }

        /// <summary>
        ///    Provides access to auxiliary interfaces of an axis and motor.
        /// </summary>
        public IAuxiliaryInterfacesFactory AuxiliaryInterfacesFactory { get; }

        /// <summary>
        ///    Provides the default factors for the simple selection.
        /// </summary>
        private IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> GetDefaultFactorsForSimpleSelection { get; }

        public event EventHandler InputChanged;
        public event EventHandler StateChanged;
        public event EventHandler ResultChanged;

        /// <summary>
        /// Axis-level load notifications that the registration override subscribes to against the
        /// axis id.
        /// </summary>
        private readonly HashSet<int> _loadDistributionNotifications = new HashSet<int>
        {
            (int)LoadNotifications.PowerLoadDistributionSharesChanged,
            (int)LoadNotifications.OperationModeChanged,
            (int)LoadNotifications.NumberOfMotorsChanged,
            (int)LoadNotifications.DutyCycleChanged,
            (int)LoadNotifications.RequiredNumberOfMotorsChanged,
            (int)LoadNotifications.LoadForceDistributionSharesChanged,
            (int)LoadNotifications.BrakingRelaxationRatioPerAxleChanged,
            (int)LoadNotifications.LoadSegmentUsedForBrakingPerAxleChanged
        };

        /// <summary>
        /// Registered separately, against the load cycle's own id rather than the axis id.
        /// </summary>
        private readonly HashSet<int> _loadCycleNotifications = new HashSet<int>
        {
            (int)LoadNotifications.EquidistantSegmentsChanged
        };

        public DetailsControllerStrategy(
            IReadOnlyAxis readOnlyAxis,
            IChangeObserver changeObserver,
            bool useSelectedBaseTypeFromPersistence,
            bool considerOptions,
            IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection,
            CultureInfo cultureInfo,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IMechanicalSystemDataFactory mechanicalSystemDataFactory,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
            : base(readOnlyAxis, changeObserver, considerOptions, useSelectedBaseTypeFromPersistence)
        {
            // Null when the axis has no load adapter, load group or load cycle; registration then
            // skips the load cycle subscription. The value is captured once here and never
            // reassigned in this class.
            ReadOnlyLoadCycle = ReadOnlyAxis.GetLoadAdapter()?.GetLoadGroup()?.GetLoadCycle();
            FreqConvSeriesId = ReadOnlyAxis.GetSelectedFreqConvSeriesId();
            GetDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            _cultureInfo = cultureInfo;
            ConfigResultsProviderFactory = configResultsProviderFactory;
            LoadDataProviderFactory = loadDataProviderFactory;
            MechanicalSystemDataFactory = mechanicalSystemDataFactory;
            AuxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
        }

        /// <summary>
        /// Get or set the search service result
        /// </summary>
        public GetMotorDetailsResult Result
        {
            get => _result;
            private set
            {
                _result = value;
                // The event is raised on every assignment, including null, so listeners must
                // handle a missing result.
                ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Get or set the search service state
        /// </summary>
        public SearchServiceState State
        {
            get => _state;
            private set
            {
                _state = value;
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The null-conditional chain makes this null when there is no axis.
        /// </summary>
        public AmbientConditionsMotor AmbientConditions => ReadOnlyAxis?.GetPortfolioSettings().GetAmbientConditions4Motor();

        /// <summary>
        /// Each access builds a new reader from the current axis and motor, so the value reflects
        /// the adapter state at the moment it is read. The next two properties work the same way.
        /// </summary>
        public MotorDimensioningSpecifications MotorDimensioningSpecifications => new ServiceInputReaderFromAdapter(ReadOnlyAxis, ReadOnlyMotor).ReadDimensioningSpecifications();

        public MotorSolution MotorSolution => new ServiceInputReaderFromAdapter(ReadOnlyAxis, ReadOnlyMotor).ReadMotorPortfolioSettings().MotorSolution;

        public bool IsConverterIntegrated => new ServiceInputReaderFromAdapter(ReadOnlyAxis, ReadOnlyMotor).ReadMotorPortfolioSettings().IsConverterIntegrated;

        /// <summary>
        /// True only when the motion profile and mechanics are both specified and the mechanics
        /// torque is not sinusoidal. For example, a fully specified load with sinusoidal torque
        /// gives false.
        /// </summary>
        public bool IsMechanicsSpecifiedForMechanicalBrake => ReadOnlyAxis.GetLoadAdapter().AreMotionProfileAndMechanicsSpecified() && !IsTorqueSinusoidalForMechanics();

        /// <summary>
        ///     Allows a concrete <see cref="DetailsControllerStrategyBase"/> to react on changes of displayed widgets.
        /// </summary>
        protected override void RegisterForLoadDistributionEvents()
        {
            // Subscribes to every notification in _loadDistributionNotifications on the axis.
            ChangeObserver.Register(this, ReadOnlyAxis.Id, _loadDistributionNotifications);

            if (ReadOnlyLoadCycle != null)
            {
                ChangeObserver.Register(this, ReadOnlyLoadCycle.Id, _loadCycleNotifications);
            }
        }

        /// <summary>
        ///     Allows a concrete <see cref="DetailsControllerStrategyBase"/> to react on changes of displayed widgets.
        /// </summary>
        protected override void UnRegisterFromLoadDistributionEvents()
        {
        }

        /// <summary>
        ///     Allows a concrete <see cref="DetailsControllerStrategyBase"/> to react on changes of any input which is
        ///     required to calculate new <see cref="DetailsControllerStrategyBase"/> data.
        /// </summary>
        protected override void NotifyInputChanged()
        {
            // Subclass hook that raises InputChanged, so listeners rebuild their input through
            // GetInputData.
            InputChanged?.Invoke(this, EventArgs.Empty);
        }

        public GetMotorDetailsInput GetInputData()
        {
            // A new factory is created on each call, so the current ConsiderOptions and
            // UseSelectedBaseTypeFromPersistence flags and the current motor are always applied.
            var sii = new ServiceInputFactory(ReadOnlyAxis, ReadOnlyMotor, ConsiderOptions, UseSelectedBaseTypeFromPersistence, ConfigResultsProviderFactory, LoadDataProviderFactory, AuxiliaryInterfacesFactory, GetDefaultFactorsForSimpleSelection);
            // The stored data id selects which product data the details are requested for.
            var input = sii.CreateGetMotorDetailsInput(_motorProductDataId);
            return input;
        }

        public void SetSearchServiceProgress(int progress)
        {
        }

        public void SetSearchServiceResult(GetMotorDetailsResult result)
        {
            Result = result;
        }

        public void SetSearchServiceState(SearchServiceState state)
        {
            State = state;
        }

        public Tuple<int, string> GetMotionProfileMovementIdentifiers()
        {
            // The braking details come from the latest Result. If any link in that chain is null,
            // null braking details are handed to the provider.
            return MotionProfileMovementIdentifiersProvider.GetMotionProfileMovementIdentifiersForBrakingDetails(ExtractBrakingDetailsFromResult(Result), ReadOnlyAxis);
        }

        /// <summary>
        /// This will trigger a refresh of MotorDetails. Usually, it is triggered by the notification engine. However, in case it does not 
        /// seem to work, please manually call this method on Controller refresh button. Make sure to call <see cref="RegisterForEvents"/> before.
        /// </summary>
        public void SetMotorDataIdAndBasetypeOrdernumberToShowDetails(MotorProductDataId dataId, int? freqConvSeriesId, bool useSelectedBaseTypeFromPersistance, bool considerOptions)
        {
            // All inputs are stored before NotifyInputChanged runs, so listeners that call
            // GetInputData see the new values.
            UseSelectedBaseTypeFromPersistence = useSelectedBaseTypeFromPersistance;
            _motorProductDataId = dataId;
            // A null series id is stored as -1.
            FreqConvSeriesId = freqConvSeriesId ?? -1;
            ConsiderOptions = considerOptions;
            NotifyInputChanged();
        }

        internal static Shared.Motor.DomainModel.MechanicalBrake.BrakingDetails ExtractBrakingDetailsFromResult(GetMotorDetailsResult result)
        {
            // Walks the result chain with null propagation. It returns null when the result or any
            // intermediate object is missing.
            return result?.CompleteDimensioningData?.MechanicalBrakeDimensioningData?.MechanicalBrakeCheckResult?.BrakingDetails;
        }

        private bool IsTorqueSinusoidalForMechanics()
        {
            // Passes a null id when there is no axis.
            return MechanicalSystemDataFactory.IsTorqueSinusoidal(ReadOnlyAxis?.Id);
        }
    }
}
