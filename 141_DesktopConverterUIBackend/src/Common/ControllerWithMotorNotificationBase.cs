/*
 * Base for controllers that follow the motor attached to an axis. It keeps one change-observer
 * registration for the axis's current motor and moves that registration when the axis reports a
 * motor being created or removed. Derived classes supply MotorNotifications and pass themselves as
 * the notifiable to RegisterMotorNotifications, UnRegisterMotorNotifications and
 * HandleMotorCreationOrRemoval. MotorId is the state these calls share.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

namespace Desktop.Converter.UI.Backend.Common;

public abstract class ControllerWithMotorNotificationBase
{
    /// <summary>
    /// Id of the motor currently registered with ChangeObserver, or null when none is;
    /// UnRegisterMotorNotifications uses it to know which registration to drop.
    /// </summary>
    protected string MotorId;
    // Create motor
    // Remove motor
    // Motor created from motor finder
    protected readonly HashSet<int> MotorCreatedOrRemovedNotifications = [20001, 20002, 20013];
    // All notifications relevant when the current axis has a motor selected.
    protected abstract HashSet<int> MotorNotifications { get; }
    protected IChangeObserver ChangeObserver { get; }
    protected IReadOnlyAxis ReadOnlyAxis { get; }

    protected ControllerWithMotorNotificationBase(IChangeObserver changeObserver, IReadOnlyAxis readOnlyAxis)
    {
        ChangeObserver = changeObserver;
        ReadOnlyAxis = readOnlyAxis;
    }

    protected void RegisterMotorNotifications(IChangeNotifiable notifiable, string motorId)
    {
        // A blank id registers nothing and leaves MotorId as it was.
        if (string.IsNullOrWhiteSpace(motorId))
        {
            return;
        }

        MotorId = motorId;

        ChangeObserver.Register(notifiable, motorId, MotorNotifications);
    }

    protected void UnRegisterMotorNotifications(IChangeNotifiable notifiable)
    {
        if (string.IsNullOrWhiteSpace(MotorId))
        {
            return;
        }

        ChangeObserver.UnRegister(notifiable, MotorId);
        
        MotorId = null;
    }

    /// <summary>
    /// Registers and unregisters the motor id depending on whether a motor was created or removed recently.
    /// </summary>
    protected void HandleMotorCreationOrRemoval(IChangeNotifiable notifiable, IEnumerable<OccurredNotifications> notifications)
    {
        if (ReadOnlyAxis == null)
        {
            return;
        }
        // Only the first notification batch whose ObjectId matches the axis id is examined;
        // batches for other objects are ignored.
        OccurredNotifications axisNotifications = notifications.FirstOrDefault(x => x.ObjectId == ReadOnlyAxis.Id);

        if (axisNotifications == null)
        {
            return;
        }

        bool motorNotificationOccurred = axisNotifications.GetNotificationIds().Intersect(MotorCreatedOrRemovedNotifications).Any();

        if (!motorNotificationOccurred)
        {
            return;
        }

        // Unregistering first drops the old motor's subscription. If the axis then reports a blank
        // motor id, RegisterMotorNotifications skips it, so MotorId stays null and nothing is
        // registered.
        UnRegisterMotorNotifications(notifiable);
        RegisterMotorNotifications(notifiable, ReadOnlyAxis.GetMotorId());
    }
}
