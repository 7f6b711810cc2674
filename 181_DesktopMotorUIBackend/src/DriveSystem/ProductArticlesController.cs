/*
 * Product articles controller for drive-system axes. Initialize subscribes to
 * DriveSystemCreatedOrRemoved on the axis, hooks motor events when a motor exists, and then
 * refreshes all article information. Deinitialize removes the motor hooks and the axis
 * subscription. When the drive system is created or removed, HandleAxisChanges passes the change
 * to OnMotorCreatedOrRemoved.
 */
#nullable enable

using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.DriveSystem;

/// <inheritdoc />
/// <summary><seealso cref="Desktop.Motor.UI.Backend.DriveSystem"/></summary>
public class ProductArticlesController : Motor.UI.Backend.ProductArticlesController
{
    /// <summary>
    /// The only axis notification this controller listens for.
    /// </summary>
    private readonly HashSet<int> _axisNotifications = new()
    {
        (int)AxisNotifications.DriveSystemCreatedOrRemoved,
    };

    public ProductArticlesController(IReadOnlyAxis axis, IChangeObserver changeObserver)
        : base(axis, changeObserver)
    {
    }

    /// <summary>
    ///     Initializes the UI and takes care getting informed about changes.
    /// </summary>
    public override void Initialize()
    {
        ChangeObserver.Register(this, Axis!.Id, _axisNotifications);

        var motor = Axis.GetMotor();

        // An axis without a motor gets no motor hooks here; HandleAxisChanges picks up a motor
        // added later.
        if (motor != null)
        {
            RegisterForMotorEvents(motor);
        }

        // Runs after registration, so changes arriving from now on are caught by the observer.
        UpdateCompleteProductArticlesInformation();
    }

    /// <summary>
    ///     Inverse to Initialize().
    /// </summary>
    public override void Deinitialize()
    {
        UnRegisterFromMotorEvents();
        // Unlike Initialize, this tolerates a null Axis and then only removes the motor hooks.
        if (Axis != null)
        {
            ChangeObserver.UnRegister(this, Axis.Id);
        }
    }

    protected override void HandleAxisChanges(OccurredNotifications? occurredNotifications)
    {
        // A null argument is ignored; any other id in the batch is not handled here.
        if (occurredNotifications == null)
        {
            return;
        }

        if (occurredNotifications.GetNotificationIds().Contains((int)AxisNotifications.DriveSystemCreatedOrRemoved))
        {
            OnMotorCreatedOrRemoved();
        }
    }
}
