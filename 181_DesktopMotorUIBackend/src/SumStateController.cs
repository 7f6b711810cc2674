/*
 * Computes one combined validation summary for an axis and its motor and publishes it through the
 * SumStateInformationChanged event. Initialize registers with the change observer for the axis id
 * and, when the axis holds an IMotor, for that motor's id, while Deinitialize drops every
 * registration. Each Notify call first checks the axis's own notification ids, re-binding the
 * motor on ids 20001 or 20002, and then recomputes the summary exactly once.
 * UpdateCompleteSumStateInformation reads the partial statuses from the bound motor, folds them
 * into one ValidationResult and assigns the result through the property setter, which raises the
 * event.
 */
namespace Desktop.Motor.UI.Backend
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Desktop.Common.Infrastructure.Commons.Observer;
    using Desktop.Common.UI.Backend.Controller;
    using Desktop.Motor.UI.Backend.Interfaces.Common;
    using Shared.Axis.Infrastructure.Adapter.Interfaces;
    using Shared.Common.Infrastructure.Commons;
    using Shared.Common.Infrastructure.Commons.ChangeListener;
    using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
    using Shared.Motor.Infrastructure.Adapter.Interfaces;

    /// <summary>
    /// Holds at most one bound motor at a time in _motor. That field changes only in
    /// RegisterForMotorEvents, UnRegisterFromMotorEvents and Initialize, and every read of motor
    /// data goes through it.
    /// </summary>
    public class SumStateController : ISumStateController, IController, IChangeNotifiable
    {
        /// <summary>
        /// The motor whose notifications are currently registered, or null when none is bound;
        /// DeviceId and all motor status reads depend on it.
        /// </summary>
        private IMotor _motor;

        /// <summary>
        /// Backing field for SumStateInformation. The constructor writes it directly, so no event
        /// is raised before Initialize.
        /// </summary>
        private SumStateInformations _sumStateInformation;

        /// <summary>
        /// Registered for the bound motor's id. Notify never inspects these ids, so any of them
        /// simply causes a full recompute.
        /// </summary>
        private readonly HashSet<int> _motorNotifications = new HashSet<int>
                                                        {
                                                            30008, 
                                                            10009
                                                        };

        /// <summary>
        /// Registered for the axis id. Only 20001 and 20002 get extra handling in
        /// HandleAxisChanges; 20006 only leads to the recompute that Notify always runs.
        /// </summary>
        private readonly HashSet<int> _axisNotifications = new HashSet<int>
                                                        {
                                                            20001, 
                                                            20002, 
                                                            20006
                                                        };

        /// <summary>
        /// Only stores the collaborators. Nothing is registered and no motor is bound until
        /// Initialize runs, so the initial summary has all three flags false and both results
        /// Unknown.
        /// </summary>
        public SumStateController(IReadOnlyAxis axis, IChangeObserver changeObserver)
        {
            this.Axis = axis;
            this.ChangeObserver = changeObserver;

            // Set the state to "NodataYet" initially
            this._sumStateInformation = new SumStateInformations(
                false,
                false,
                false,
                Shared.Common.DomainModel.Commons.Enums.ValidationResult.Unknown,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                Shared.Common.DomainModel.Commons.Enums.ValidationResult.Unknown);
        }

        /// <summary>
        /// Event for the new calculation with complete sum state info for UI
        /// </summary>
        public event EventHandler SumStateInformationChanged;

        /// <summary>
        /// Returns the new combined sum state information getter
        /// </summary>
        public SumStateInformations SumStateInformation
        {
            get
            {
                return this._sumStateInformation;
            }

            // Every assignment raises SumStateInformationChanged, even when the new object holds
            // the same values, so each recompute notifies listeners once.
            private set
            {
                this._sumStateInformation = value;
                this.SumStateInformationChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Null while no motor is bound.
        /// </summary>
        public string DeviceId => this._motor?.Id;

        /// <summary>
        /// Asks the axis on every read; nothing is cached.
        /// </summary>
        public bool IsLinearMotor => this.Axis.IsAxis4LinearMotor();

        protected readonly IReadOnlyAxis Axis;

        protected readonly IChangeObserver ChangeObserver;

        /// <summary>
        /// The set can hold containers for several objects, such as the axis and the motor. Only
        /// the one whose ObjectId matches the axis id is passed on, and a missing one arrives as
        /// null, which HandleAxisChanges ignores.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            OccurredNotifications occurredNotifications = notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == this.Axis.Id);
            this.HandleAxisChanges(occurredNotifications);

            // update will only be called once even if multiple notifications are occurred
            this.UpdateCompleteSumStateInformation();
        }

        /// <summary>
        /// Virtual so subclasses can react to further axis ids. An override that skips the base
        /// call also skips motor re-binding.
        /// </summary>
        protected virtual void HandleAxisChanges(OccurredNotifications occurredNotifications)
        {
            if (occurredNotifications == null)
            {
                return;
            }

            // Either id drops the current motor registration and binds whatever motor the axis now
            // returns, which may be none.
            if (occurredNotifications.GetNotificationIds().Contains(20001)
                || occurredNotifications.GetNotificationIds().Contains(20002))
            {
                this.OnMotorCreatedOrRemoved();
            }
        }

        /// <summary>
        /// Update error message and the new combined sum state information
        /// </summary>
        protected void UpdateCompleteSumStateInformation()
        {
            // At most one of these three flags is set by the branches below, and all stay false
            // when Axis is null.
            bool showNoDataLoaded = false;
            bool showConnectionLost = false;
            bool showDetailsLink = false;
            // Stays Unknown when Axis is null or when either validation state is not Valid.
            Shared.Common.DomainModel.Commons.Enums.ValidationResult sumState = Shared.Common.DomainModel.Commons.Enums.ValidationResult.Unknown;

            // initialize to use it later in return type
            Shared.Motor.DomainModel.MotorDimensioningStatusConstraints dimensioningStatusConstraints = null;
            Shared.Motor.DomainModel.MotorOrGearboxDimensioningStatusEnvironment dimensioningStatusEnvironment = null;
            Shared.Motor.DomainModel.MotorDimensioningStatusLoadMotor dimensioningStatusLoadMotor = null;
            Shared.Motor.DomainModel.MotorDimensioningStatusMains dimensioningStatusMains = null;
            Shared.Motor.DomainModel.MotorDimensioningStatusPortfolioSettings dimensioningStatusPortfolioSettings = null;
            Shared.Common.DomainModel.Commons.Enums.ValidationResult? dimensioningStatusProductAvailableInDataBase = null;
            Shared.Common.DomainModel.Commons.Enums.ValidationResult? dimensioningStatusOperatingConditions = null;
            Shared.Motor.DomainServices.Interfaces.DomainClasses.DriveSystemBrakingResistorDimensioningStatus brakingResistorCheckStatus = null;
            Shared.Motor.DomainModel.GearedMotor.GearBoxDimensioningStatus dimensioningStatusGearBox = null;
            Shared.Common.DomainModel.Commons.Enums.ValidationResult? dimensioningStatusServiceFactor = null;
            Shared.Motor.DomainModel.MotorDimensioningStatusDimensioningSpecs dimensioningStatusDimensioningSpecs = null;
            Shared.Motor.DomainModel.LinearMotor.LinearMotorStatusDimSpecs linearMotorStatusDimSpecs = null;
            Shared.Motor.DomainModel.ElectricalBrakingChecksResult electricalBrakingChecksResult = null;
            Shared.Motor.DomainModel.LinearMotor.LinearMotorElectricalBrakingChecksResult linearMotorElectricalBrakingChecksResult = null;
            Shared.Common.DomainModel.Commons.Enums.ValidationResult? inputcurrent_Ok_CurrentCalculable = null;
            Shared.Common.DomainModel.Commons.Enums.ValidationResult? dimensioningStatusSelectedFreqConv = null;
            // Stays Unknown unless a motor is bound and both validation states are Valid. It is
            // also published on its own as the last constructor argument.
            Shared.Common.DomainModel.Commons.Enums.ValidationResult configInputvalidationResult = Shared.Common.DomainModel.Commons.Enums.ValidationResult.Unknown;
            // With no axis the whole block is skipped, and the published summary carries only
            // defaults: flags false, results Unknown and all partial statuses null.
            if (this.Axis != null)
            {
                // Read even without a motor, so a bare axis still ends in one of the three
                // outcomes below.
                Shared.Common.Infrastructure.Commons.ValidationState freqConvMotorCombinationValidationState = this.Axis.GetMotorFreqConvCombinationValidationState();
                // When no motor is bound, these defaults stand in for the motor's values, so that
                // case is decided by the combination state alone.
                Shared.Common.Infrastructure.Commons.ValidationState connectionStateValue = Shared.Common.Infrastructure.Commons.ValidationState.Valid;
                Siemens.Sizer.ConfigurationEngineInterface.ResultState configStatus = Siemens.Sizer.ConfigurationEngineInterface.ResultState.Ok;

                if (this._motor != null)
                {
                    // Drive system axes use the drive system validation; other axes use the motor
                    // validation.
                    connectionStateValue = this.Axis.IsAxis4DriveSystem()
                                               ? this._motor.GetValidateDriveSystemValidationState()
                                               : this._motor.GetValidateMotorValidationState();
                    configStatus = this._motor.GetConfigurationEngineStatus();
                    // The partial statuses are collected before the validity check, so they are
                    // published even when the summary ends as connection lost or no data loaded.
                    // The constraints are replaced only in the Valid case.
                    dimensioningStatusEnvironment = this._motor.GetDimensioningStatusEnvironment();
                    dimensioningStatusMains = this._motor.GetDimensioningStatusMains();
                    dimensioningStatusConstraints = this._motor.GetDimensioningStatusConstraints();
                    dimensioningStatusLoadMotor = this._motor.GetDimensioningStatusLoadMotor();
                    dimensioningStatusPortfolioSettings = this._motor.GetDimensioningStatusPortfolioSettings();
                    dimensioningStatusProductAvailableInDataBase = this._motor.GetDimensioningStatusProductAvailableInDataBase();
                    dimensioningStatusOperatingConditions = this._motor.GetDimensioningStatusOperatingConditions();
                    // Null when the motor has no currents or no load entry; it then counts as
                    // Irrelevant below.
                    inputcurrent_Ok_CurrentCalculable = this._motor.GetMotorCurrentsForLoads()?.CurrentsForLoad?.Ok_CurrentCalculable;
                    dimensioningStatusSelectedFreqConv = this._motor.GetDimensioningStatusSelectedFreqConv();
                    brakingResistorCheckStatus = this._motor.GetBrakingResistorCheckStatus();
                    dimensioningStatusGearBox = this._motor.GetDimensioningStatusGearBox();
                    dimensioningStatusServiceFactor = this._motor.GetDimensioningStatusServiceFactor();
                    dimensioningStatusDimensioningSpecs = this._motor.GetDimensioningStatusDimensioningSpecs();
                    linearMotorStatusDimSpecs = this._motor.GetLinearMotorStatusDimSpecs();
                    electricalBrakingChecksResult = this._motor.GetElectricalBrakingChecksResult();
                    linearMotorElectricalBrakingChecksResult = this._motor.GetLinearMotorElectricalBrakingChecksResult();
                }

                // Example: motor validation Valid and combination ValidationIsNotPossible falls to
                // the connection-lost branch. A state that is neither Valid nor
                // ValidationIsNotPossible, with no ValidationIsNotPossible on the other side, ends
                // in no data loaded.
                if (connectionStateValue == Shared.Common.Infrastructure.Commons.ValidationState.Valid && freqConvMotorCombinationValidationState == Shared.Common.Infrastructure.Commons.ValidationState.Valid)
                {
                    // This result enters the list directly. It enters a second time through the
                    // replacement constraints when the motor reported constraints.
                    Shared.Common.DomainModel.Commons.Enums.ValidationResult freqConvMotorCombisValidationResult =
                        this.Axis.GetMotorFreqConvCombinationValidationResult();
                    if (this._motor != null)
                    {
                        // Mapped from the configuration engine status; it is both a list entry and
                        // a separately published value.
                        configInputvalidationResult =
                            Shared.Common.DomainServices.Commons.ConfigurationEngine.CommonFunctionsForConfigurationEngine
                                .MapConfigurationResultState(configStatus);

                        // When the motor reports constraints, they are replaced by constraints
                        // built from the axis combination result. A null value stays null, and its
                        // entry counts as Irrelevant.
                        if (dimensioningStatusConstraints != null)
                        {
                            dimensioningStatusConstraints = new Shared.Motor.DomainModel.MotorDimensioningStatusConstraints(freqConvMotorCombisValidationResult);
                        }

                        // Any missing partial result enters the list as Irrelevant. Adding a new
                        // partial status needs an entry here and a matching argument in the
                        // constructor call below.
                        List<Shared.Common.DomainModel.Commons.Enums.ValidationResult> stateList =
                            new List<Shared.Common.DomainModel.Commons.Enums.ValidationResult>
                                {
                                            configInputvalidationResult, 
                                            freqConvMotorCombisValidationResult,
                                            dimensioningStatusConstraints?.SumState ?? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant, 
                                            dimensioningStatusEnvironment?.SumState ?? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant,
                                            dimensioningStatusLoadMotor?.SumState ?? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant, 
                                            dimensioningStatusMains?.SumState ?? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant,
                                            dimensioningStatusProductAvailableInDataBase ?? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant, 
                                            dimensioningStatusOperatingConditions ?? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant,
                                            dimensioningStatusPortfolioSettings?.SumState ?? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant, 
                                            inputcurrent_Ok_CurrentCalculable ?? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant,
                                            dimensioningStatusSelectedFreqConv ?? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant,
                                            brakingResistorCheckStatus?.SumState ?? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant,
                                            dimensioningStatusGearBox?.DimSpecsAndPortfolio?.SumState ?? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant,
                                            dimensioningStatusGearBox?.Mechanical?.SumState ?? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant,
                                            dimensioningStatusServiceFactor ?? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant,
                                            dimensioningStatusDimensioningSpecs?.SumState ?? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant,
                                            linearMotorStatusDimSpecs?.SumState ?? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant,
                                            electricalBrakingChecksResult?.Ok_Applicability ?? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant,
                                            linearMotorElectricalBrakingChecksResult?.SumState ?? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant,
                                        };
                        // Queries the motor again instead of reusing the locals, so it checks the
                        // motor's own constraints rather than the replacement built above.
                        showDetailsLink = this.IsSummaryInfoDetailsStateRelevant();
                        // The combining rule lives in SumStateCalculator; this method only
                        // supplies all 19 partial results.
                        sumState = Shared.Common.DomainModel.Commons.Enums.SumStateCalculator.GetSumState(stateList);
                    }
                    else
                    {
                        // Without a motor, the summary is just the axis combination result and no
                        // details link is shown.
                        sumState = freqConvMotorCombisValidationResult;
                    }
                }
                else if (connectionStateValue == Shared.Common.Infrastructure.Commons.ValidationState.ValidationIsNotPossible
                         || freqConvMotorCombinationValidationState == Shared.Common.Infrastructure.Commons.ValidationState.ValidationIsNotPossible)
                {
                    // A ValidationIsNotPossible on either side takes precedence over any other
                    // non-Valid state.
                    showConnectionLost = true;
                }
                else
                {
                    // Reached when neither state is ValidationIsNotPossible and at least one is
                    // not Valid.
                    showNoDataLoaded = true;
                }
            }

            // Assigning through the property raises SumStateInformationChanged once per call. The
            // arguments follow the constructor's parameter order, not the list order above, and
            // neighbouring ones such as the product and operating-condition results share a type,
            // so a swap would still compile.
            this.SumStateInformation = new SumStateInformations(
                showConnectionLost,
                showNoDataLoaded,
                showDetailsLink,
                sumState,
                dimensioningStatusConstraints,
                dimensioningStatusEnvironment,
                dimensioningStatusLoadMotor,
                dimensioningStatusMains,
                dimensioningStatusPortfolioSettings,
                dimensioningStatusDimensioningSpecs,
                linearMotorStatusDimSpecs,
                dimensioningStatusProductAvailableInDataBase,
                dimensioningStatusOperatingConditions,
                electricalBrakingChecksResult,
                linearMotorElectricalBrakingChecksResult,
                inputcurrent_Ok_CurrentCalculable,
                dimensioningStatusSelectedFreqConv,
                brakingResistorCheckStatus,
                dimensioningStatusGearBox,
                dimensioningStatusServiceFactor,
                configInputvalidationResult);
        }

        /// <summary>
        /// Returns true when any listed status is Warning, or when the load-motor status is Warning
        /// or Error; a null status never compares equal and so never counts. Portfolio settings,
        /// selected converter, braking checks, input current and configuration status are not
        /// consulted, so a Warning there alone leaves the link hidden.
        /// </summary>
        private bool IsSummaryInfoDetailsStateRelevant()
        {
            if (this._motor == null)
            {
                return false;
            }

            // initialize to use it later in the return
            Shared.Motor.DomainModel.MotorOrGearboxDimensioningStatusEnvironment dimensioningStatusEnvironment = this._motor.GetDimensioningStatusEnvironment();
            Shared.Motor.DomainModel.MotorDimensioningStatusMains dimensioningStatusMains = this._motor.GetDimensioningStatusMains();
            Shared.Motor.DomainModel.MotorDimensioningStatusConstraints dimensioningStatusConstraints = this._motor.GetDimensioningStatusConstraints();
            Shared.Motor.DomainModel.MotorDimensioningStatusLoadMotor dimensioningStatusLoadMotor = this._motor.GetDimensioningStatusLoadMotor();
            Shared.Common.DomainModel.Commons.Enums.ValidationResult? dimensioningStatusProductAvailableInDataBase = this._motor.GetDimensioningStatusProductAvailableInDataBase();
            Shared.Common.DomainModel.Commons.Enums.ValidationResult? dimensioningStatusOperatingConditions = this._motor.GetDimensioningStatusOperatingConditions();
            Shared.Motor.DomainModel.GearedMotor.GearBoxDimensioningStatus dimensioningStatusGearBox = this._motor.GetDimensioningStatusGearBox();
            Shared.Common.DomainModel.Commons.Enums.ValidationResult? dimensioningStatusServiceFactor = this._motor.GetDimensioningStatusServiceFactor();
            Shared.Motor.DomainModel.MotorDimensioningStatusDimensioningSpecs dimensioningStatusDimensioningSpecs = this._motor.GetDimensioningStatusDimensioningSpecs();
            Shared.Motor.DomainModel.LinearMotor.LinearMotorStatusDimSpecs linearMotorStatusDimSpecs = this._motor.GetLinearMotorStatusDimSpecs();

            // Example: environment Warning with everything else Valid or null gives true. Load
            // motor Error alone also gives true, but constraints Error alone gives false.
            if (dimensioningStatusConstraints?.SumState == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Warning
                || dimensioningStatusEnvironment?.SumState == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Warning
                || dimensioningStatusMains?.SumState == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Warning
                || dimensioningStatusLoadMotor?.SumState == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Warning
                || dimensioningStatusLoadMotor?.SumState == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Error
                || dimensioningStatusDimensioningSpecs?.SumState == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Warning
                || linearMotorStatusDimSpecs?.SumState == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Warning
                || dimensioningStatusProductAvailableInDataBase == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Warning
                || dimensioningStatusOperatingConditions == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Warning
                || dimensioningStatusGearBox?.SumState == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Warning
                || dimensioningStatusServiceFactor == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Warning)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes every registration of this controller, for the axis and the motor alike, in a
        /// single observer call.
        /// </summary>
        public virtual void Deinitialize()
        {
            this.ChangeObserver.UnRegisterAll(this);
        }

        /// <summary>
        /// Registers for the axis ids, binds the motor if the axis has one, and then computes and
        /// publishes the first summary.
        /// </summary>
        public virtual void Initialize()
        {
            this.ChangeObserver.Register(this, this.Axis.Id, this._axisNotifications);

            // A motor object that is not an IMotor is treated like no motor.
            if (this.Axis.GetMotor() is IMotor motor)
            {
                this.RegisterForMotorEvents(motor);
            }
            else
            {
                this._motor = null;
            }

            this.UpdateCompleteSumStateInformation();
        }

        /// <summary>
        /// The cast yields null when the axis has no IMotor, which leaves the controller with no
        /// motor bound after the old one is unregistered.
        /// </summary>
        protected void OnMotorCreatedOrRemoved()
        {
            this.RegisterForMotorEvents(this.Axis.GetMotor() as IMotor);
        }

        /// <summary>
        /// Always unregisters the previous motor first, so at most one motor id is registered at a
        /// time, even when the same motor is passed again.
        /// </summary>
        protected void RegisterForMotorEvents(IMotor motor)
        {
            this.UnRegisterFromMotorEvents();

            if (motor == null)
            {
                return;
            }

            this._motor = motor;
            this.ChangeObserver.Register(this, this._motor.Id, this._motorNotifications);
        }

        /// <summary>
        /// Clears _motor after unregistering, so later recomputes treat the axis as having no motor
        /// until a new one is bound.
        /// </summary>
        protected void UnRegisterFromMotorEvents()
        {
            if (this._motor == null)
            {
                return;
            }

            this.ChangeObserver.UnRegister(this, this._motor.Id);
            this._motor = null;
        }

        /// <summary>
        /// Explicit implementation for the observer interface. It returns the runtime type, so a
        /// derived controller reports its own type.
        /// </summary>
        Type IChangeNotifiable.GetType() => this.GetType();
    }
}
