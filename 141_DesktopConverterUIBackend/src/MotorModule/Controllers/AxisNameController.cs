/*
 * Tracks the other multi-axis axes that sit in the project's first group, leaving out this
 * controller's own axis, and reports each one's name and motor module id through
 * AssignedAxisNameChanged. Initialize registers for project-level creation, removal and sorting
 * notifications on the project group id. It then collects the matching axes, registering each one
 * for name changes, and emits their current names. Notify passes every batch through three
 * handlers in a fixed order: creation and removal keep the list in step, a sorting change rebuilds
 * it, and name changes raise the event. _assignedAxes and the per-axis observer registrations are
 * shared state that the handlers always add to or remove from together.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Interfaces.Notifications;

namespace Desktop.Converter.UI.Backend.MotorModule.Controllers
{
    public class AxisNameController : IController, IChangeNotifiable
    {
        private readonly IChangeObserver _changeObserver;
        private readonly IProject _project;
        private readonly IReadOnlyAxis _axis;
        /// <summary>
        /// Axes whose name changes are reported; each entry has a matching observer registration
        /// keyed by its id, so an axis must be added here and registered, or unregistered and
        /// removed, as a pair.
        /// </summary>
        private readonly List<IReadOnlyAxis> _assignedAxes;
        /// <summary>
        /// Refreshed from the project's first group before each use; null when the project has no
        /// groups, and every handler that needs it then returns early.
        /// </summary>
        private GroupInfo? _rootGroup;

        public event EventHandler? AssignedAxisNameChanged;

        /// <summary>
        /// Registered once on the project group id, not per axis.
        /// </summary>
        private readonly HashSet<int> _projectNotifications = new()
        {
            (int)ProjectNotifications.AxisCreatedOrRemoved,
            (int)ProjectNotifications.SortingChanged
        };

        /// <summary>
        /// Registered separately for every assigned axis id, so a NameChanged notification's
        /// ObjectId tells which axis was renamed.
        /// </summary>
        private readonly HashSet<int> _axisNotifications = new()
        {
            (int)AxisNotifications.NameChanged
        };

        public AxisNameController(IChangeObserver changeObserver, IProject project, IReadOnlyAxis axis)
        {
            _changeObserver = changeObserver;
            _project = project;
            _axis = axis;
            _assignedAxes = [];
        }

        public void Initialize()
        {
            // Order matters: project registration first, then collecting and registering the
            // assigned axes, then emitting their initial names so listeners start with current
            // values.
            _changeObserver.Register(this, _project.GetProjectGroupId(), _projectNotifications);
            RegisterAssignedAxesNameChangeEvent();
            UpdateAssignedAxesNames();
        }

        public void Deinitialize()
        {
            // Drops both the project-level registration and every per-axis registration in one
            // call.
            _changeObserver.UnRegisterAll(this);
        }

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Creation and removal run before name handling, so a name change that arrives in the
            // same batch as an axis creation finds the new axis already in _assignedAxes.
            HandleAxisCreationOrRemoval(notifications);
            HandleSortingChanged(notifications);
            HandleAssignedAxisNameChanged(notifications);
        }

        private void HandleAxisCreationOrRemoval(IReadOnlySet<OccurredNotifications> notifications)
        {
            // The root group is refreshed even when this batch has no creation or removal, keeping
            // it current for the other handlers.
            UpdateRootGroup();
            if (_rootGroup == null || notifications.All(x =>
                    !x.GetNotificationIds().Contains((int)ProjectNotifications.AxisCreatedOrRemoved)))
            {
                return;
            }

            // Each AxisCreatedOrRemoved notification is offered to both handlers; each one picks
            // out only its own change type and ignores the rest.
            foreach (var notification in notifications
                         .SelectMany(x => x.GetNotifications())
                         .Where(y => y.NotificationId == (int)ProjectNotifications.AxisCreatedOrRemoved))
            {
                HandleAxisCreation(notification);
                HandleAxisRemoval(notification);
            }
        }

        private void HandleAxisCreation(Notification notification)
        {
            // If AdditionalInfo is not an ObjectExistenceInfo, the null-conditional below yields
            // null and the method returns.
            var objectExistenceInfo = notification.AdditionalInfo as ObjectExistenceInfo;

            // Only the first Created entry of a notification is taken; any further created ids in
            // the same notification are not looked at.
            var addedAxisInfo = objectExistenceInfo?.ObjectExistenceChanges.FirstOrDefault(x =>
                x.ChangeType == ObjectChangeType.Created);
            if (addedAxisInfo == null ||
                !_rootGroup!.TryGetIsAxisInfoExist(addedAxisInfo.ChangedObjectId, out var _))
            {
                return;
            }

            var addedAxis = _project.GetAxis(addedAxisInfo.ChangedObjectId);
            _assignedAxes.Add(addedAxis!);
            _changeObserver.Register(this, addedAxis!.Id, _axisNotifications);
        }

        private void HandleAxisRemoval(Notification notification)
        {
            var objectExistenceInfo = notification.AdditionalInfo as ObjectExistenceInfo;

            var removedAxisInfo = objectExistenceInfo?.ObjectExistenceChanges.FirstOrDefault(x =>
                x.ChangeType == ObjectChangeType.Deleted);
            if (removedAxisInfo == null ||
                !_rootGroup!.TryGetIsAxisInfoExist(removedAxisInfo.ChangedObjectId, out var _))
            {
                return;
            }
            
            // Only axes already tracked are affected; a deleted id that was never assigned returns
            // without touching any registration.
            var removedAssignedAxis = _assignedAxes.FirstOrDefault(x => x.Id == removedAxisInfo.ChangedObjectId);
            if (removedAssignedAxis == null)
            {
                return;
            }
            
            // Unregistering before removing means the observer no longer delivers name changes for
            // the deleted axis.
            _changeObserver.UnRegister(this, removedAssignedAxis.Id);
            _assignedAxes.Remove(removedAssignedAxis);
        }

        private void HandleSortingChanged(IReadOnlySet<OccurredNotifications> notifications)
        {
            if (notifications.All(x =>
                    !x.GetNotificationIds().Contains((int)ProjectNotifications.SortingChanged)))
            {
                return;
            }

            // The list is rebuilt from scratch: unregistering and clearing first keeps the
            // re-registration from producing duplicate entries and duplicate registrations.
            UnregisterAssignedAxesNameChangeEvent();
            RegisterAssignedAxesNameChangeEvent();
            UpdateAssignedAxesNames();
        }

        private void UpdateRootGroup()
        {
            _rootGroup = _project.GetGroups().FirstOrDefault();
        }

        private void RegisterAssignedAxesNameChangeEvent()
        {
            UpdateRootGroup();
            // With no root group, or no axis infos under it, nothing is collected, and the list
            // stays as it was (empty after a rebuild).
            if (_rootGroup == null || !_rootGroup.TryGetAxisInfosUnderGroup(out var axesGroup))
            {
                return;
            }

            // Example: a group holding this axis A, a MultiAxis axis B and an axis C of another
            // drive type yields only B, because A is this controller's own axis and C fails the
            // drive-type test.
            var assignedAxes = _project.GetAxes()
                .Where(a => a.GetPortfolioSettings().GetAxisDriveType() == AxisDriveType.MultiAxis &&
                            a.Id != _axis.Id &&
                            axesGroup.Contains(a.Id));

            foreach (var assignedAxis in assignedAxes)
            {
                _assignedAxes.Add(assignedAxis);
                _changeObserver.Register(this, assignedAxis.Id, _axisNotifications);
            }
        }

        private void UnregisterAssignedAxesNameChangeEvent()
        {
            foreach (var assignedAxis in _assignedAxes)
            {
                _changeObserver.UnRegister(this, assignedAxis.Id);
            }

            _assignedAxes.Clear();
        }

        private void HandleAssignedAxisNameChanged(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Only batches from per-axis registrations carry NameChanged, and each notification's
            // ObjectId names the renamed axis.
            var notificationsForAssignedAxes = notifications
                .Where(x => x.GetNotificationIds().Contains((int)AxisNotifications.NameChanged))
                .ToArray();
            if (!notificationsForAssignedAxes.Any())
            {
                return;
            }

            foreach (var notification in notificationsForAssignedAxes)
            {
                // Notifications for axes no longer in the list are skipped.
                var assignedAxis = _assignedAxes.FirstOrDefault(x => x.Id == notification.ObjectId);

                if (assignedAxis == null)
                {
                    continue;
                }

                // Unlike UpdateAssignedAxesNames, neither the name nor the motor module is checked
                // here, so the event is raised even when GetMotorModule returns null.
                var motorModuleId = assignedAxis.GetMotorModule()?.Id;
                AssignedAxisNameChanged?.Invoke(assignedAxis, new DmmEventArgs(motorModuleId!, assignedAxis.Name));
            }
        }

        /// <summary>
        /// Re-emits every tracked axis's current name, with the axis as sender, skipping axes that
        /// have a blank name or no motor module; it is called after collecting axes and is public
        /// for callers that need a refresh.
        /// </summary>
        public void UpdateAssignedAxesNames()
        {
            foreach (var assignedAxis in _assignedAxes)
            {
                if (!string.IsNullOrWhiteSpace(assignedAxis.Name) && assignedAxis.GetMotorModule() is not null)
                {
                    AssignedAxisNameChanged?.Invoke(assignedAxis,
                        new DmmEventArgs(assignedAxis.GetMotorModule()!.Id, assignedAxis.Name));
                }
            }
        }

        /// <summary>
        /// Explicit interface member that returns the runtime type of the instance.
        /// </summary>
        Type IChangeNotifiable.GetType() => GetType();
    }

    /// <summary>
    /// Pairs a motor module id with an axis name for AssignedAxisNameChanged.
    /// </summary>
    public class DmmEventArgs : EventArgs
    {
        public string MotorModuleId { get; }
        public string AxisName { get; }

        public DmmEventArgs(string motorModuleId, string axisName)
        {
            MotorModuleId = motorModuleId;
            AxisName = axisName;
        }
    }
}
