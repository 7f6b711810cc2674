/*
 * Base controller for a motor base-type list view. It keeps navigation information, the
 * start-configuration state and result, and the suitable-motor search state and result, and
 * reports each change through a parameterless event. Derived classes wire the strategies' events
 * to the public On... handlers. Those handlers pull Result or State from the strategy and store
 * them in properties whose setters raise this controller's own events. Initialize registers with
 * the change observer for load creation or removal on the axis, each Notify callback rebuilds
 * NavigationInformation from the axis's load group, and Deinitialize drops every registration of
 * this instance. GetRelevantFlags separately decides, from the axis's portfolio settings, which
 * motor-list fields apply.
 */
using System;
using System.Collections.Generic;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using NavigationInformation = Desktop.Motor.UI.Backend.Interfaces.Common.NavigationInformation;
using Siemens.Sizer.UnitHandling;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.Motor.UI.Backend.Common
{
    /// <summary>
    /// TInput and TResult must match the suitable-motor strategy passed to the constructor;
    /// TBaseTypeData is the argument type accepted by the single-argument SetBaseTypeSolution.
    /// </summary>
    public abstract class AbstractBaseTypeListController<TInput, TResult, TBaseTypeData> : IBaseTypeListController<TBaseTypeData>, IChangeNotifiable
    {
        public event EventHandler NavigationInformationChanged;
        public event EventHandler StartConfigurationStateChanged;
        public event EventHandler StartConfigurationResultChanged;
        public event EventHandler FindSuitableMotorsInputChanged;
        public event EventHandler FindSuitableMotorsServiceStateChanged;
        public event EventHandler FindSuitableMotorsResultChanged;
        public event EventHandler ActiveFilterCount;
        public event EventHandler ProgressChanged;

        /// <summary>
        /// Protected backing field, so derived classes can read or assign it directly; that
        /// bypasses FindSuitableMotorsResultChanged, which only the property setter raises.
        /// </summary>
        protected TResult _findSuitableMotorsResult;

        public TResult FindSuitableMotorsResult
        {
            get => _findSuitableMotorsResult;
            // Raises FindSuitableMotorsResultChanged on every assignment, even when the same value
            // is set again, unlike the guarded state properties below.
            private set
            {
                _findSuitableMotorsResult = value;
                RaiseOnFindSuitableMotorsResultChanged(EventArgs.Empty);
            }
        }

        public MotorSolution MotorSolution { get; set; }

        public NavigationInformation NavigationInformation
        {
            get { return _navigationInformation; }
            set
            {
                // Equals-based guard: when UpdateNavigationInformation rebuilds an equal value
                // because nothing in the load group changed, no NavigationInformationChanged is
                // raised.
                if (!value.Equals(_navigationInformation))
                {
                    _navigationInformation = value;
                    NavigationInformationChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        NavigationInformation _navigationInformation;

        public SearchServiceState StartConfigurationState
        {
            get { return _startConfigurationState; }
            protected set
            {
                if (value != _startConfigurationState)
                {
                    _startConfigurationState = value;
                    StartConfigurationStateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Starts at ServiceSucceeded, so setting ServiceSucceeded before any configuration has run
        /// raises no StartConfigurationStateChanged.
        /// </summary>
        SearchServiceState _startConfigurationState = SearchServiceState.ServiceSucceeded;

        protected IConfiguration StartConfigurationResult
        {
            get { return _configuration;}
            set
            {
               
                // Compares references, not contents: a new IConfiguration instance raises the
                // event even if it describes the same configuration, while reassigning the same
                // instance does not.
                if (!ReferenceEquals(_configuration, value))
                {
                    _configuration = value;
                    StartConfigurationResultChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        IConfiguration _configuration;


        public SearchServiceState FindSuitableMotorsState 
        {
            get { return _findSuitableMotorsState; }
            // Only OnSuitableMotorsStateChanged writes this, by copying the strategy's State; the
            // event fires only on an actual change.
            private set
            {
                if (value != _findSuitableMotorsState)
                {
                    _findSuitableMotorsState = value;
                    FindSuitableMotorsServiceStateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        SearchServiceState _findSuitableMotorsState = SearchServiceState.ServiceSucceeded;


        protected GenericControllerModel ModelData { get; } = new GenericControllerModel();
        /// <summary>
        /// Notification kinds passed to ChangeObserver.Register in Initialize; only
        /// LoadCreatedOrRemoved is subscribed, so Notify treats every callback as a load change.
        /// </summary>
        protected readonly HashSet<int> _axisNotifications = new HashSet<int>() { (int)AxisNotifications.LoadCreatedOrRemoved };

        protected IAxis Axis { get; }
        protected IMotor Motor { get; }
        protected IConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult> StartConfigurationControllerStrategy { get; }
        protected IChangeObserver ChangeObserver { get; }
        protected AbstractSuitableMotorControllerStrategy<TInput, TResult> SuitableMotorsControllerStrategy { get; }
        /// <summary>
        /// Supplied by derived classes; this base class never reads these three values and only
        /// relays their change events through OnActiveFilterCountChanged and OnProgressChanged.
        /// </summary>
        public abstract IEnumerable<IMotorListSortable> SuitableMotorData { get; }
        public abstract int SuitableMotorActiveFilterCount { get; }
        public abstract int SuitableMotorProgress { get; }

        /// <summary>
        /// Axis may be null, and Motor then becomes null, but Initialize and
        /// UpdateNavigationInformation dereference Axis directly. Either strategy may be null; the
        /// On... handlers that read from a strategy return early in that case.
        /// </summary>
        protected AbstractBaseTypeListController(IAxis axis,
            IConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult> startConfigurationControllerStrategy,
            AbstractSuitableMotorControllerStrategy<TInput, TResult> suitableMotorsControllerStrategy,
            IChangeObserver changeObserver)
        {
            Axis = axis;
            Motor = axis?.GetMotor();
            StartConfigurationControllerStrategy = startConfigurationControllerStrategy;
            SuitableMotorsControllerStrategy = suitableMotorsControllerStrategy;
            ChangeObserver = changeObserver;
        }

        public virtual void Initialize()
        {
            // Subscribes to the kinds in _axisNotifications for this axis id only; pair it with
            // Deinitialize, which removes every registration of this instance.
            ChangeObserver.Register(this, Axis.Id, _axisNotifications);
        }

        public virtual void Deinitialize()
        {
            ChangeObserver.UnRegisterAll(this);
        }

        /// <summary>
        /// The contents of the notification set are ignored: any callback triggers a full rebuild
        /// of NavigationInformation.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            OnLoadCreatedOrRemoved();
        }

        /// <summary>
        /// Baseline for GetRelevantFlags: the common list columns are all enabled, HasGear is true
        /// for adapter or direct gearbox motor types, and the converter and drive-system flags come
        /// from the axis.
        /// </summary>
        static UIModelAccessFlags GetDefaultValues(IAxis axis, bool isAdapterGearBoxMotor, bool isDirectGearBoxMotor) => new UIModelAccessFlags
        {
            IsFrequencyConverterSelected = axis.IsConverterSelected(),
            HasGear = isAdapterGearBoxMotor || isDirectGearBoxMotor,
            IsDriveSystem = axis.IsAxis4DriveSystem(),
            OrderNumberAvailable = true,
            SeriesAvailable = true,
            DisplayRatedPowerAvailable = true,
            RatedPowerCatalogAvailable = true,
            ShaftHeightAvailable = true,
            RatedTorqueAvailable = true,
            MaxTorqueAvailable = true,
            RatedSpeedAvailable = true,
            MaxSpeedAvailable = true,
            NumberOfPolesAvailable = true,
            DeviceVersionAvailable = true,
            CoolingMethodAvailable = true,
            RatedCurrentAvailable = true,
            MaxCurrentAvailable = true,
            InertiaAvailable = true,
            InertiaRatioAvailable = true,
            DimensioningStateIconAvailable = true
        };
        /// <summary>
        /// Branches are tested top-down and the first match returns, so order matters. Example: a
        /// non-geared motor that is treated as servo and is not a torque motor returns the defaults
        /// plus MaxRequiredSpeed, MotorConnection, StallCurrent and StallTorque. A geared motor
        /// type can match none of the inner branches: it is not treated as servo, is neither AC nor
        /// Servo, and is not a drive system. It then skips the Servo fallback and returns an empty
        /// UIModelAccessFlags, and the gearbox flags set for it are lost.
        /// </summary>
        public static UIModelAccessFlags GetRelevantFlags(IAxis axis)
        {
            ArgumentNullException.ThrowIfNull(axis, nameof(axis));
            var motorSolution = axis.GetPortfolioSettings().GetMotorSolution();
            var motorTypeIsNonGearedMotor = axis.GetPortfolioSettings().GetGearBoxForPortfolio().MotorTypeIsNonGearedMotor;
            var motorTypeIsDirectGearBoxMotor = axis.GetPortfolioSettings().GetGearBoxForPortfolio().MotorTypeIsDirectGearBoxMotor;
            var motorTypeIsStandardDirectGearBoxMotor = axis.GetPortfolioSettings().GetGearBoxForPortfolio().MotorTypeIsStandardDirectGearBoxMotor;
            var motorTypeIsAdapterGearBoxMotor = axis.GetPortfolioSettings().GetGearBoxForPortfolio().MotorTypeIsAdapterGearBoxMotor;
            var motorSolutionIsTreatedAsServo = motorSolution.IsTreatedAsServo();
            var motorSolutionIsAcMotor = motorSolution == MotorSolution.MainsMotorAtConverter;
            var motorSolutionIsServoMotor = motorSolution == MotorSolution.Servo;
            var isDriveSystem = axis.IsAxis4DriveSystem();
            bool isTorqueMotor = motorSolution.IsTorqueMotor();
            var controls = AbstractBaseTypeListController<TInput, TResult, TBaseTypeData>.GetDefaultValues(axis, motorTypeIsAdapterGearBoxMotor, motorTypeIsDirectGearBoxMotor);
            // Set before any branch returns, so the branches that build on the defaults keep it
            // for non-torque motors; the Servo fallback and the empty result do not.
            if (!isTorqueMotor)
            {
                controls.MaxRequiredSpeedAvailable = true;
            }
            if (motorTypeIsNonGearedMotor && motorSolutionIsTreatedAsServo)
            {
                controls.MotorConnectionAvailable = true;
                controls.StallCurrentAvailable = true;
                controls.StallTorqueAvailable = true;
                return controls;
            }
            if (motorTypeIsNonGearedMotor && motorSolutionIsAcMotor)
            {
                controls.EfficiencyClassAvailable = true;
                return controls;
            }
            if (motorTypeIsDirectGearBoxMotor || motorTypeIsAdapterGearBoxMotor)
            {

                controls.GearBoxRatioAvailable = true;
                controls.GearBoxShortTypeAvailable = true;
                controls.RatedGearBoxOutputTorqueAvailable = true;
                controls.GearBoxEmergencyStopOutputTorqueAvailable = true;
                controls.MaxGearBoxOutputSpeedAvailable = true;

                // Shown only for standard direct gearbox motors outside a drive system; the flag
                // is kept by whichever inner branch then returns.
                if (motorTypeIsStandardDirectGearBoxMotor && !isDriveSystem)
                {
                    controls.InternalMotorTypeAvailable = true;
                }

                // Checked first, so a servo-treated solution takes this branch even on a drive
                // system, and the AC, Servo and drive-system branches below are not reached.
                if (motorSolutionIsTreatedAsServo)
                {
                    //Max. dynamic GCU output torque
                    //Min. stall GCU output torque
                    //Max. GCU output torque
                    //Gearbox stages
                    //standstill current
                    //standstill torque
                    controls.GearBoxDynamicMaxOutputTorqueAvailable = true;
                    controls.GearBoxStallOutputTorqueAvailable = true;
                    controls.MaxGearBoxOutputTorqueAvailable = true;
                    controls.GearboxStagesAvailable = true;
                    controls.StallCurrentAvailable = true;
                    controls.StallTorqueAvailable = true;
                    return controls;
                }
                else if (motorSolutionIsAcMotor && !isDriveSystem) // AC
                {
                    controls.EfficiencyClassAvailable = true;
                    controls.GearBoxOutputTorqueAvailable = true;
                    controls.GearBoxOutputSpeedAvailable = true;
                    controls.ServiceFactorAvailable = true;
                    return controls;
                }
                else if (motorSolutionIsServoMotor && !isDriveSystem) // Servo
                {
                    controls.GearBoxOutputTorqueAvailable = true;
                    controls.RatedGearBoxOutputTorqueAvailable = true;
                    controls.GearBoxOutputSpeedAvailable = true;
                    controls.ServiceFactorAvailable = true;
                    controls.MotorConnectionAvailable = true;
                    return controls;
                }
                else if (isDriveSystem)
                {
                    controls.ShaftHeightAvailable = true;
                    controls.SpeedRangeAvailable = true;
                    controls.GearBoxOutputTorqueAvailable = true;
                    controls.InverterMountingAvailable = true;
                    controls.GearBoxOutputSpeedAvailable = true;
                    controls.ServiceFactorAvailable = true;
                    return controls;
                }
            }

            // Rebuilds the defaults with HasGear forced false, so flags set earlier, including
            // MaxRequiredSpeedAvailable, are not carried over; only MotorConnection is added.
            if (motorSolutionIsServoMotor)
            {
                controls = AbstractBaseTypeListController<TInput, TResult, TBaseTypeData>.GetDefaultValues(axis, false, false);
                controls.MotorConnectionAvailable = true;
                return controls;
            }
            // No matching portfolio: a fresh UIModelAccessFlags with none of the flags from this
            // method set.
            return new UIModelAccessFlags();
        }

        /// <summary>
        /// Each of load cycle, mechanical system and motion profile may be missing, either because
        /// the load group is null or because the part itself is null; its id is then null and its
        /// exists flag false.
        /// </summary>
        public void UpdateNavigationInformation()
        {
            var axisId = Axis.Id;

            var loadCycle = Axis.GetLoadAdapter().GetLoadGroup()?.GetLoadCycle();
            var loadCycleId = loadCycle?.Id;
            var loadCycleExists = loadCycle != null;
            var isLoadCycleImport = loadCycle?.IsLoadCycleImport() ?? false;
            var isConstantLoad = loadCycle?.IsConstantLoad() ?? false;
            var isLoadCharacteristic = loadCycle?.IsLoadCharacteristic() ?? false;
            // Calculated means a load cycle exists and is none of import, constant or
            // characteristic; with no load cycle all four kind flags are false.
            var isCalculatedLoadCycle = loadCycle != null ? !loadCycle.IsLoadCycleImport() && !loadCycle.IsConstantLoad() && !loadCycle.IsLoadCharacteristic() : false;

            var mechanicalSystem = Axis.GetLoadAdapter().GetLoadGroup()?.GetMechanicalSystem();
            var mechanicsId = mechanicalSystem?.Id;
            var mechanicsExist = mechanicalSystem != null;

            var motionProfile = Axis.GetLoadAdapter().GetLoadGroup()?.GetMotionProfile();
            var motionProfileId = motionProfile?.Id;
            var motionProfileExists = motionProfile != null;

            // Plain auto-property with no event, so the refreshed solution reaches listeners only
            // indirectly, through NavigationInformationChanged when the navigation data itself
            // differs.
            MotorSolution = Axis.GetPortfolioSettings().GetMotorSolution();

            NavigationInformation = new NavigationInformation(
                axisId,
                loadCycleId,
                mechanicsId,
                motionProfileId,
                loadCycleExists,
                mechanicsExist,
                motionProfileExists,
                isLoadCycleImport,
                isConstantLoad,
                isCalculatedLoadCycle,
                isLoadCharacteristic);
        }

        #region OnXYZ

        /// <summary>
        /// This is the only action Notify takes; it can also be called directly to force the same
        /// refresh.
        /// </summary>
        public void OnLoadCreatedOrRemoved()
        {
            UpdateNavigationInformation();
        }

        /// <summary>
        /// Relays strategy events under this controller as sender; the original sender and args are
        /// dropped.
        /// </summary>
        public void OnProgressChanged(object sender, EventArgs e)
        {
            ProgressChanged?.Invoke(this, EventArgs.Empty);
        }

        public void OnActiveFilterCountChanged(object sender, EventArgs e)
        {
            ActiveFilterCount?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reads Result from the strategy rather than from the event args and stores it through
        /// FindSuitableMotorsResult, which raises FindSuitableMotorsResultChanged again on its own.
        /// </summary>
        public void OnSuitableMotorsResultChanged(object sender, EventArgs e)
        {
            if (SuitableMotorsControllerStrategy == null)
                return;

            FindSuitableMotorsResult = SuitableMotorsControllerStrategy.Result;
        }

        public void OnSuitableMotorsInputChanged(object sender, EventArgs e)
        {
            FindSuitableMotorsInputChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Copies the strategy's State; the setter suppresses the event when the state is
        /// unchanged.
        /// </summary>
        public void OnSuitableMotorsStateChanged(object sender, EventArgs e)
        {
            if (SuitableMotorsControllerStrategy == null)
                return;

            FindSuitableMotorsState = SuitableMotorsControllerStrategy.State;
        }

        /// <summary>
        /// Stores only the Configuration part of the strategy's result. A null result yields a null
        /// configuration, which raises StartConfigurationResultChanged only if a configuration was
        /// held before.
        /// </summary>
        public virtual void OnStartConfigurationResultChanged(object sender, EventArgs e)
        {
            if (StartConfigurationControllerStrategy == null)
                return;

            StartConfigurationResult = StartConfigurationControllerStrategy?.Result?.Configuration;
        }

        /// <summary>
        /// Derived classes decide how the strategy's state maps to StartConfigurationState, whose
        /// protected setter raises only on change.
        /// </summary>
        public abstract void OnStartConfigurationStateChanged(object sender, EventArgs e);
        #endregion
        #region RaiseOnXYZ
        private void RaiseOnFindSuitableMotorsResultChanged(EventArgs args)
        {
            FindSuitableMotorsResultChanged?.Invoke(this, args);
        }
       
        #endregion

        public SortingCriteria GetBaseTypeListSortingCriteria() => Motor.GetBaseTypeListSortingCriteria();
        /// <summary>
        /// No-op when the axis has no motor.
        /// </summary>
        public void SetBaseTypeListSortingCriteria(SortingCriteria sortingCriteria) => Motor?.SetBaseTypeListSortingCriteria(sortingCriteria);

        /// <summary>
        /// Used by SetBaseTypeAndOptions only when the caller passes no load factors.
        /// </summary>
        protected abstract LoadFactorsForSimpleSelection GetLoadFactorsForSimpleSelection(MotorProductDataId motorProductDataId);

        /// <summary>
        /// Builds base-type information from the id, order number, series and manufacturers,
        /// resolves load factors if none were given, and then hands everything to the axis. Returns
        /// without touching the axis when there is no motor.
        /// </summary>
        public virtual void SetBaseTypeAndOptions(MotorProductDataId dataId,
            string motorOrderNumber,
            string motorSeries,
            IConfiguration configuration,
            IConfiguration gearBoxAdapterConfiguration,
            ManufacturerInfo motorManufacturerInfo,
            ManufacturerInfo gearboxManufacturerInfo,
            LoadFactorsForSimpleSelection loadFactors = null)
        {
            var info = new MotorBasetypeInformation(dataId, motorOrderNumber, motorSeries, null, motorManufacturerInfo, gearboxManufacturerInfo);

            if (loadFactors == null)
                loadFactors = GetLoadFactorsForSimpleSelection(dataId);

            if (Motor == null)
                return;

            Axis.SetMotorWithOptions(info, loadFactors, configuration, null, null, null);
        }

        /// <summary>
        /// Argument checks only. A null product data id, or a null or empty base-type order number,
        /// gearbox order number or series, throws ArgumentNullException, for empty strings as well.
        /// gearedMotorOrderNumber and the manufacturer infos are not checked.
        /// </summary>
        public virtual void SetBaseTypeSolution(string gearedMotorOrderNumber,
            string motorBaseTypeOrderNumber,
            string gearboxOrderNumber,
            string motorSeries,
            MotorProductDataId motorProductDataId,
            ManufacturerInfo motorManufacturerInfo,
            ManufacturerInfo gearboxManufacturerInfo)
        {
            if(motorProductDataId == null)
                throw new ArgumentNullException(nameof(motorProductDataId));
            if (string.IsNullOrEmpty(motorBaseTypeOrderNumber))
                throw new ArgumentNullException(nameof(motorBaseTypeOrderNumber));
            if (string.IsNullOrEmpty(gearboxOrderNumber))
                throw new ArgumentNullException(nameof(gearboxOrderNumber));
            if (string.IsNullOrEmpty(motorSeries))
                throw new ArgumentNullException(nameof(motorSeries));
        }

        /// <summary>
        /// Same checks as the overload with gearbox manufacturer info, plus a required non-empty
        /// gearedMotorOrderNumber.
        /// </summary>
        public virtual void SetBaseTypeSolution(string gearedMotorOrderNumber,
            string motorBaseTypeOrderNumber,
            string gearboxOrderNumber,
            string motorSeries,
            MotorProductDataId motorProductDataId,
            ManufacturerInfo motorManufacturerInfo)
        {
            if (motorProductDataId == null)
                throw new ArgumentNullException(nameof(motorProductDataId));
            if (String.IsNullOrEmpty(gearedMotorOrderNumber))
                throw new ArgumentNullException(nameof(gearedMotorOrderNumber));
            if (string.IsNullOrEmpty(motorBaseTypeOrderNumber))
                throw new ArgumentNullException(nameof(motorBaseTypeOrderNumber));
            if (string.IsNullOrEmpty(gearboxOrderNumber))
                throw new ArgumentNullException(nameof(gearboxOrderNumber));
            if (string.IsNullOrEmpty(motorSeries))
                throw new ArgumentNullException(nameof(motorSeries));
        }

        /// <summary>
        /// Throws ArgumentNullException without a parameter name; for a non-nullable value-type
        /// TBaseTypeData the null check can never be true.
        /// </summary>
        public virtual void SetBaseTypeSolution(TBaseTypeData baseTypeData)
        {
            if (baseTypeData == null)
                throw new ArgumentNullException();
        }

        /// <summary>
        /// Explicit interface implementation that returns the runtime type of the concrete
        /// controller, as object.GetType does.
        /// </summary>
        System.Type IChangeNotifiable.GetType()
        {
            return GetType();
        }

    }
}
