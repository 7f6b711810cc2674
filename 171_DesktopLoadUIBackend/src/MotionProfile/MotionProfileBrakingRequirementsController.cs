/*
 * Keeps a UI-facing view of a motion profile's electrical braking ramp data, braking requirement
 * units, validation result and calculation result in step with the load group and motion profile
 * fetched from the load adapter at construction. Ramp data and units are restored lazily from the
 * motion profile on first read, and the Store methods write them back, skipping non-null values
 * equal to the cached ones. Initialize must run before notifications arrive: it subscribes to the
 * calculation strategy's ResultChanged and registers the two notification id sets with the change
 * observer, and Deinitialize undoes both. Matching notifications refresh the validation result or
 * the units, and the property setters raise events for listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Load.ApplicationServices.MotionProfile.SS_CalculateMotionProfile;
using Shared.Load.ApplicationServices.MotionProfile.VS_ValidateElectricalBrakingRampData;
using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;
using Shared.Load.DomainServices.Helpers;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using CalculateMotionProfileControllerStrategy = Desktop.Load.UI.Backend.Controller.CalculateMotionProfileControllerStrategy;

namespace Desktop.Load.UI.Backend.MotionProfile;

public class MotionProfileBrakingRequirementsController : IController, IChangeNotifiable
{
    /// <summary>
    /// Cached ramp data; while null, each read of BrakingRampData retries the restore from the
    /// motion profile until one succeeds.
    /// </summary>
    private ElectricalBrakingRampData? _brakingRampData;
    private MotionProfileBrakingRequirementsUnits _units;
    private ValidateElectricalBrakingRampDataResult? _validationResult;
    private CalculateMotionProfileResult? _calculateMotionProfileResult;

    private readonly CalculateMotionProfileControllerStrategy _calculateMotionProfileControllerStrategy;
    private readonly ControllerStateMachine<IServiceBase<CalculateMotionProfileInput, CalculateMotionProfileResult>, CalculateMotionProfileInput, CalculateMotionProfileResult> _calculateMotionProfileStateMachine;
    private readonly IChangeObserver _changeObserver;

    public ILoadAdapter LoadAdapter { get; }
    public IMotionProfile? MotionProfile { get; }
    public ModelType? CurrentModelType { get; }
    /// <summary>
    /// These compare against the model type captured once in the constructor, so later reassignment
    /// on the motion profile is not reflected.
    /// </summary>
    public bool IsLinearMotionProfile => CurrentModelType!.Equals(ModelType.LinearModel);
    public bool IsLinearDrivenMotionProfile => CurrentModelType!.Equals(ModelType.LinearDrivenModel);
    public bool IsRotaryMotionProfile => CurrentModelType!.Equals(ModelType.RotaryModel);

    public MotionProfileBrakingRequirementsUnits BrakingRequirementsUnits
    {
        get
        {
            // Lazy restore on first read, so the units come from the motion profile unless a value
            // was already set or stored.
            if (_units is null)
                MotionProfile?.TryRestoreBrakingRequirementsUnitsForMotionProfile(out _units);

            return _units;
        }
        set
        {
            _units = value;
            // Raised on every assignment, even for an equal value;
            // OnBrakingRequirementsUnitsChanged guards equality before assigning.
            UnitsChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public ValidateElectricalBrakingRampDataResult? ValidationResult
    {
        get => _validationResult;
        set
        {
            _validationResult = value;
            ValidationResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Set to true in the constructor; nothing in this class changes it afterwards.
    /// </summary>
    public bool BrakeCanBeEnabled { get; set; }

    public ElectricalBrakingRampData? BrakingRampData
    {
        get
        {
            if (_brakingRampData is null)
                MotionProfile?.TryRestoreElectricalBrakingRampData(out _brakingRampData);

            return _brakingRampData;
        }
        // Only replaces the cache; StoreElectricalBrakingRampData is the path that also writes to
        // the motion profile.
        set => _brakingRampData = value;
    }

    public CalculateMotionProfileResult? CalculateMotionProfileResult
    {
        get => _calculateMotionProfileResult;
        set
        {
            _calculateMotionProfileResult = value;
            // Raised on every assignment, including null.
            MotionProfileChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Notification ids that trigger OnElectricalBrakeValidationChanged; the same set is passed to
    /// Register as the filter for the load group id.
    /// </summary>
    private readonly HashSet<int> _loadGroupNotifications =
    [
        60101
    ];

    /// <summary>
    /// Notification ids that trigger OnBrakingRequirementsUnitsChanged, registered for the motion
    /// profile id.
    /// </summary>
    private readonly HashSet<int> _motionProfileNotifications =
    [
        60406
    ];

    public MotionProfileBrakingRequirementsController(ILoadAdapter loadAdapter,
        IChangeObserver changeObserver,
        IServiceBase<CalculateMotionProfileInput, CalculateMotionProfileResult> calculateMotionProfileService,
        IMotionProfileCalculatorFactory motionProfileCalculatorFactory,
        ISizerLogger logger)
    {
        LoadAdapter = loadAdapter;
        // Both MotionProfile and CurrentModelType stay null when the adapter has no load group.
        MotionProfile = LoadAdapter.GetLoadGroup()?.GetMotionProfile();
        CurrentModelType = MotionProfile?.GetAssignedModelType();

        // The strategy is kept in a field so Initialize can subscribe to its ResultChanged; the
        // state machine drives the calculate service through it.
        _calculateMotionProfileControllerStrategy = new CalculateMotionProfileControllerStrategy(loadAdapter, motionProfileCalculatorFactory, changeObserver);
        _calculateMotionProfileStateMachine = new ControllerStateMachine<IServiceBase<CalculateMotionProfileInput, CalculateMotionProfileResult>, CalculateMotionProfileInput, CalculateMotionProfileResult>(
                calculateMotionProfileService, _calculateMotionProfileControllerStrategy, logger);
        BrakeCanBeEnabled = true;

        _changeObserver = changeObserver;
    }

    public void Initialize()
    {
        // Assigned to the field, not the property, so no ValidationResultChanged is raised during
        // initialization.
        _validationResult = LoadAdapter.GetLoadGroup()?.GetValidateElectricalBrakeResult();

        _calculateMotionProfileControllerStrategy.ResultChanged += OnResultChanged;
        _calculateMotionProfileStateMachine.Initialize();

        // Both registrations use the null-forgiving operator, so Initialize requires a load group
        // and a motion profile to exist.
        _changeObserver.Register(this, LoadAdapter.GetLoadGroup()!.Id, _loadGroupNotifications);
        _changeObserver.Register(this, MotionProfile!.Id, _motionProfileNotifications);
    }

    public void Deinitialize()
    {
        _calculateMotionProfileStateMachine.Deinitialize();
        _calculateMotionProfileControllerStrategy.ResultChanged -= OnResultChanged;

        // One call removes both registrations made in Initialize.
        _changeObserver.UnRegisterAll(this);
    }

    public void StoreElectricalBrakingRampData(ElectricalBrakingRampData? data)
    {
        // Null removes any stored ramp data and clears the local cached copy.
        if (data is null)
        {
            MotionProfile?.DeleteElectricalBrakingRampData();
            _brakingRampData = null;
            return;
        }

        // Unchanged data skips both caching and persistence.
        if (!MotionProfileBrakingRequirementsHelpers.IsElectricalBrakingRampDataChanged(data, _brakingRampData))
            return;

        _brakingRampData = data;

        // With braking disabled the stored data is deleted from the profile, but the cache still
        // holds the disabled data, so later comparisons run against it.
        if (data.ElectricalBrakingEnabled)
            MotionProfile?.SetElectricalBrakingRampData(data);
        else
            MotionProfile?.DeleteElectricalBrakingRampData();
    }

    public static bool IsElectricalBrakingRampDataChanged(ElectricalBrakingRampData data, ElectricalBrakingRampData? brakingRampData) => MotionProfileBrakingRequirementsHelpers.IsElectricalBrakingRampDataChanged(data, brakingRampData);

    public void StoreUnits(MotionProfileBrakingRequirementsUnits? units)
    {
        // _units may still be null when the BrakingRequirementsUnits getter has never restored it.
        if (Equals(_units, units))
            return;

        _units = units!;
        // Persists without raising UnitsChanged, unlike the BrakingRequirementsUnits setter.
        MotionProfile?.SetBrakingRequirementsUnitsForMotionProfile(_units);
    }

    private void OnElectricalBrakeValidationChanged()
    {
        // Runs only once the validation state is Done; a missing load group counts as not done
        // through the ?? false.
        if (LoadAdapter.GetLoadGroup()?.GetElectricalBrakeValidationState().Equals(ValidationState.Done) ?? false)
        {
            // Reloads the cache straight from the profile before publishing the result, so
            // listeners reading BrakingRampData in their handler see the refreshed data.
            MotionProfile?.TryRestoreElectricalBrakingRampData(out _brakingRampData);
            ValidationResult = LoadAdapter.GetLoadGroup()!.GetValidateElectricalBrakeResult();
        }
    }

    private void OnBrakingRequirementsUnitsChanged()
    {
        if (MotionProfile is null)
            return;

        if (!MotionProfile.TryRestoreBrakingRequirementsUnitsForMotionProfile(out MotionProfileBrakingRequirementsUnits? units))
            return;

        // Reading through the getter may restore _units first; assigning only on a real difference
        // keeps UnitsChanged from firing for values already held.
        if (!units.Equals(BrakingRequirementsUnits))
            BrakingRequirementsUnits = units;
    }

    private void OnResultChanged(object? sender, EventArgs e)
    {
        // Copies the strategy's latest result; the setter then raises MotionProfileChanged.
        CalculateMotionProfileResult = _calculateMotionProfileControllerStrategy.Result;
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // For each object id only the first matching container is used; load group notifications
        // are handled before motion profile ones.
        if (LoadAdapter.GetLoadGroup() is not null)
            HandleLoadGroupNotifications(notifications.FirstOrDefault(notificationsContainer => notificationsContainer.ObjectId == LoadAdapter.GetLoadGroup()!.Id));

        HandleMotionProfileNotifications(notifications.FirstOrDefault(notificationsContainer => notificationsContainer.ObjectId == MotionProfile!.Id));
    }

    private void HandleLoadGroupNotifications(OccurredNotifications? occurredNotifications)
    {
        if (occurredNotifications is null)
            return;

        // FirstOrDefault followed by the null check acts as an existence test: one matching id is
        // enough, and the handler runs once however many match.
        if (occurredNotifications.GetNotifications()
                .FirstOrDefault(notification => _loadGroupNotifications.Contains(notification.NotificationId)) is not null)
        {
            OnElectricalBrakeValidationChanged();
        }
    }

    private void HandleMotionProfileNotifications(OccurredNotifications? occurredNotifications)
    {
        if (occurredNotifications is null)
            return;

        if (occurredNotifications.GetNotifications()
                .FirstOrDefault(notification => _motionProfileNotifications.Contains(notification.NotificationId)) is not null)
        {
            OnBrakingRequirementsUnitsChanged();
        }
    }

    public event EventHandler? ValidationResultChanged;
    public event EventHandler? UnitsChanged;
    public event EventHandler? MotionProfileChanged;
}
