/*
 * Base for controllers that publish the motor requirements of one axis. Derived classes supply
 * Initialize, Deinitialize and UpdateRequirementsInformation. Axis events, result changes and
 * change-observer notifications all lead into UpdateRequirementsInformation. Assigning
 * RequirementsForMotorInformation raises RequirementsForMotorInformationChanged, so listeners hear
 * of every new value.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;

namespace Desktop.Motor.UI.Backend.Common;

public abstract class RequirementsControllerBase<TResult, TRequirements> : IRequirementsForMotorController<TRequirements>, IChangeNotifiable
{
    protected RequirementsControllerBase(IReadOnlyAxis axis, IChangeObserver changeObserver)
    {
        Axis = axis;
        ChangeObserver = changeObserver;
    }

    protected IControllerStrategyResult<TResult>? RequirementsControllerStrategy { get; set; }
    protected IControllerStateMachine RequirementsControllerStateMachine { get; set; }
    protected IReadOnlyAxis Axis { get; }

    public EventHandler? RequirementsForMotorInformationChanged { get; set; }

    /// <summary>
    /// The set of notification codes passed to the change observer when registering for this axis.
    /// </summary>
    private readonly HashSet<int> _axisNotifications = new() { 60000 };

    public abstract void Initialize();

    public abstract void Deinitialize();

    protected abstract void UpdateRequirementsInformation();

    private RequirementsForMotorInformation<TRequirements>? _requirementsForMotorInformation;

    public RequirementsForMotorInformation<TRequirements> RequirementsForMotorInformation
    {
        // Returns null until a derived class first assigns a value, even though the type is not
        // nullable.
        get => _requirementsForMotorInformation!;
        protected set
        {
            _requirementsForMotorInformation = value!;
            // Raised on every assignment, even when the new value equals the old one.
            RequirementsForMotorInformationChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    protected IChangeObserver ChangeObserver { get; }

    protected void OnAxisChanged(object? sender, EventArgs e)
    {
        UpdateRequirementsInformation();
    }

    protected void OnResultChanged(object? sender, EventArgs eventArgs)
    {
        UpdateRequirementsInformation();
    }

    /// <summary>
    /// Pair this with UnRegisterFromAllEvents, which removes every registration this instance
    /// holds.
    /// </summary>
    protected void RegisterForAxisEvents()
    {
        ChangeObserver.Register(this, Axis.Id, _axisNotifications);
    }

    protected void UnRegisterFromAllEvents()
    {
        ChangeObserver.UnRegisterAll(this);
    }

    /// <summary>
    /// The notification set is ignored: any notification triggers a full update.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        UpdateRequirementsInformation();
    }

    /// <summary>
    /// This explicit implementation returns the runtime type of the derived controller.
    /// </summary>
    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
