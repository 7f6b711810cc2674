/*
 * Drive system variant of the sum state controller. It additionally listens to axis notification
 * 20002 and handles it as a motor being created or removed.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.DriveSystem;

public class SumStateController : Desktop.Motor.UI.Backend.SumStateController
{
    private readonly HashSet<int> _axisNotifications =
    [
        20002
    ];

    public SumStateController(IReadOnlyAxis axis, IChangeObserver changeObserver)
        : base(axis, changeObserver)
    {
    }

    public override void Initialize()
    {
        ChangeObserver.Register(this, Axis.Id, _axisNotifications);
        // The as cast yields null when the axis motor is not an IMotor. The initial sum state is
        // computed only after both registrations.
        RegisterForMotorEvents(Axis.GetMotor() as IMotor);
        UpdateCompleteSumStateInformation();
    }

    public override void Deinitialize()
    {
        // Motor events are released before the Axis null check, so they are dropped even when
        // there is no axis.
        UnRegisterFromMotorEvents();

        if (Axis == null)
        {
            return;
        }

        ChangeObserver.UnRegister(this, Axis.Id);
    }

    protected override void HandleAxisChanges(OccurredNotifications occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        if (occurredNotifications.GetNotificationIds().Contains(20002))
        {
            OnMotorCreatedOrRemoved();
        }
    }
}
