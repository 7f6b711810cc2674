/*
 * Supplies the radial force calculation for one axis. GetInputData builds a calculator through the
 * factory for the axis id, and results and validation states are written back to the axis load
 * group. Input changes are signalled through InvokeInputChanged. RegisterForEvents subscribes to
 * axis-level notifications and to the current mechanical system and motion profile. Notify then
 * routes each batch by object id. The mechanical system is watched both for parameter changes and
 * for radial force changes.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Broker.Common;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Load.ApplicationServices.MechanicalSystems.VS_CalculateRadialForce;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using ValidationResult = Shared.Common.DomainModel.Commons.Enums.ValidationResult;

namespace Desktop.Load.Infrastructure.Broker.MechanicalSystems.CalculateRadialForceBroker;

public class CalculateRadialForceBrokerStrategy(
    ILoadAdapter loadAdapter,
    IChangeObserver changeObserver,
    IRadialForceCalculatorFactory radialForceCalculatorFactory)
    : AbstractMechanicalSystemBrokerStrategy(loadAdapter),
        IBrokerStrategy<CalculateRadialForceInput, CalculateRadialForceResult>,
        IChangeNotifiable
{
    private readonly IChangeObserver _changeObserver = changeObserver;
    private readonly IRadialForceCalculatorFactory _radialForceCalculatorFactory = radialForceCalculatorFactory;

    /// <summary>
    /// The sub-objects currently registered. Each stays null until a register override receives a
    /// non-null object, and Notify skips a null one.
    /// </summary>
    private IMechanicalSystem? _mechanicalSystemAdapter;
    private IMotionProfile? _motionProfileAdapter;

    /// <summary>
    /// Registered on the mechanical system's id, not on the axis id, so radial force changes are
    /// matched in HandleMechanicalSystemNotifications.
    /// </summary>
    private readonly HashSet<int> _radialForceNotifications = [NotificationIds.LOAD_RADIAL_FORCE_CHANGED];

    /// <summary>
    /// Does nothing when the axis has no load group; the same holds for the other load group calls
    /// below.
    /// </summary>
    public void DeleteValidationResult()
    {
        LoadAdapter.GetLoadGroup()?.DeleteRadialForceValidationResult();
    }

    public void DeleteValidationState()
    {
        /* Nothing to do on delete */
    }

    public CalculateRadialForceInput? GetInputData()
    {
        // Creates a new calculator on every call, using the axis id as it is at that moment.
        return new CalculateRadialForceInput(_radialForceCalculatorFactory.Create(LoadAdapter.GetAxisId()));
    }

    /// <summary>
    /// Always true: no check of the inputs is used to skip a calculation.
    /// </summary>
    public bool IsCalculationNecessary()
    {
        return true;
    }

    public ValidationState GetStateOfInputs()
    {
        // input domain object are always valid because they have no precondition check
        return ValidationState.Done;
    }

    /// <summary>
    /// Subscribes the axis with the inherited LoadNotifications, then whichever sub-objects the
    /// load group currently holds. A missing load group passes null, and nothing is registered for
    /// that object.
    /// </summary>
    public void RegisterForEvents()
    {
        _changeObserver.Register(this, LoadAdapter.GetAxisId(), LoadNotifications);
        RegisterMechanicalSystemAdapter(LoadAdapter.GetLoadGroup()?.GetMechanicalSystem());
        RegisterMotionProfileAdapter(LoadAdapter.GetLoadGroup()?.GetMotionProfile());
    }

    /// <summary>
    /// Registers the same id twice, once per set. HandleMechanicalSystemNotifications checks both
    /// sets against the single container for that id.
    /// </summary>
    protected override void RegisterMechanicalSystemAdapter(IMechanicalSystem? mechanicalSystem)
    {
        if (mechanicalSystem != null)
        {
            _mechanicalSystemAdapter = mechanicalSystem;
            _changeObserver.Register(this, _mechanicalSystemAdapter.Id, MechanicalSystemNotifications);
            _changeObserver.Register(this, _mechanicalSystemAdapter.Id, _radialForceNotifications);
        }
    }

    /// <summary>
    /// Clears the field after unregistering so Notify stops looking up the old id.
    /// </summary>
    protected override void UnRegisterMechanicalSystemAdapter()
    {
        if (_mechanicalSystemAdapter != null)
        {
            _changeObserver.UnRegister(this, _mechanicalSystemAdapter.Id);
            _mechanicalSystemAdapter = null;
        }
    }

    protected override void RegisterMotionProfileAdapter(IMotionProfile? motionProfile)
    {
        if (motionProfile != null)
        {
            _motionProfileAdapter = motionProfile;
            _changeObserver.Register(this, _motionProfileAdapter.Id, MotionProfileNotifications);
        }
    }

    protected override void UnRegisterMotionProfileAdapter()
    {
        if (_motionProfileAdapter != null)
        {
            _changeObserver.UnRegister(this, _motionProfileAdapter.Id);
            _motionProfileAdapter = null;
        }
    }

    /// <summary>
    /// Removes all registrations of this instance, while the adapter fields keep their last values.
    /// </summary>
    public void UnregisterFromEvents()
    {
        _changeObserver.UnRegisterAll(this);
    }

    /// <summary>
    /// The result is always stored as Ok together with the calculated force; the value is not
    /// checked here.
    /// </summary>
    public void SetValidationResult(CalculateRadialForceResult result)
    {
        LoadAdapter.GetLoadGroup()
            ?.SetValidationResultForRadialForceData(ValidationResult.Ok,
                result.CalculatedRadialForce);
    }

    public void SetValidationState(ValidationState validationState)
    {
        LoadAdapter.GetLoadGroup()?.SetValidationStateForRadialForceData(validationState);
    }

    /// <summary>
    /// The axis container goes to the inherited HandleLoadNotifications. The sub-object containers
    /// are then looked up using the adapter fields as they stand after that call. Load distribution
    /// notifications are not handled here.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        HandleLoadNotifications(notifications.FirstOrDefault(notificationsContainer =>
            notificationsContainer.ObjectId == LoadAdapter.GetAxisId()));

        if (_mechanicalSystemAdapter != null)
        {
            HandleMechanicalSystemNotifications(notifications.FirstOrDefault(notificationsContainer =>
                notificationsContainer.ObjectId == _mechanicalSystemAdapter.Id));
        }

        if (_motionProfileAdapter != null)
        {
            HandleMotionProfileNotifications(notifications.FirstOrDefault(notificationsContainer =>
                notificationsContainer.ObjectId == _motionProfileAdapter.Id));
        }
    }

    private void HandleMechanicalSystemNotifications(OccurredNotifications? notificationsContainer)
    {
        if (notificationsContainer == null)
        {
            return;
        }

        // Either kind of change gives one InputChanged. The || stops after the first set matches,
        // so a container holding both ids still triggers only once.
        if (notificationsContainer.GetNotificationIds().Intersect<int>(MechanicalSystemNotifications).Any() ||
            notificationsContainer.GetNotificationIds().Intersect<int>(_radialForceNotifications).Any())
        {
            InvokeInputChanged();
        }
    }

    private void HandleMotionProfileNotifications(OccurredNotifications? notificationsContainer)
    {
        if (notificationsContainer == null)
        {
            return;
        }

        if (notificationsContainer.GetNotificationIds().Intersect<int>(MotionProfileNotifications).Any())
        {
            InvokeInputChanged();
        }
    }

    /// <summary>
    /// this.GetType() binds to object.GetType, so this returns the runtime type without recursing.
    /// </summary>
    Type IChangeNotifiable.GetType()
    {
        return this.GetType();
    }
}
