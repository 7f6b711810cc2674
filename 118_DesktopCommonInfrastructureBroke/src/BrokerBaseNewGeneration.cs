using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Sizer.Logging.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Common.Infrastructure.Broker
{
    /// <summary>
    /// Observes the existence of axis objects and creates brokers for them.
    /// Manages the creation and removal of brokers based on axis changes.
    /// </summary>
    public abstract class BrokerBaseNewGeneration : IBrokerBaseNewGeneration, IChangeNotifiable
    {
        /// <summary>
        /// Dictionary storing brokers mapped by their axis ID.
        /// </summary>
        private readonly Dictionary<string, IBrokerStateMachine> _brokerTable;
        
        /// <summary>
        /// Notifications emitted by the project object.
        /// </summary>
        private readonly HashSet<int> _projectNotifications = new HashSet<int> { 15011 };

        /// <summary>
        /// the project object.
        /// </summary>
        private readonly IProject _project;
        
        /// <summary>
        /// The observer that monitors changes and notifications for this broker.
        /// </summary>
        protected readonly IChangeObserver ChangeObserver;

        
        /// <summary>
        /// Initializes a new instance of the <see cref="BrokerBaseNewGeneration"/> class.
        /// </summary>
        /// <param name="project">The ISC project to monitor.</param>
        /// <param name="logging">The logging service.</param>
        /// <param name="changeObserver">The change observer.</param>
        protected BrokerBaseNewGeneration(IProject project, IChangeObserver changeObserver, ISizerLogging logging)
        {
            // The table is keyed by axis id; each id maps to exactly one state machine, which is
            // initialized before it is added.
            _brokerTable = new Dictionary<string, IBrokerStateMachine>();
            _project = project;
            ChangeObserver = changeObserver;
            Logger = logging?.GetLogger("Broker");
        }

        /// <summary>
        /// Gets the logger instance.
        /// </summary>
        protected ISizerLogger Logger { get; }

        #region IBrokerBase
        /// <summary>
        /// Initializes the broker and sets up object existence monitoring.
        /// </summary>
        public virtual void Initialize()
        {
            // Existing axes get their state machines before project notifications are registered,
            // so an axis created later is picked up only through the notification path.
            var axes = _project.GetAxes();
            foreach (var axis in axes)
            {
                // Initialize may start a validation run immediately, so the machine is running
                // before it is stored in the table.
                var brokerStateMachine = CreateVSController(axis);
                brokerStateMachine.Initialize();
                // A duplicate axis id throws here, after the new machine has already been
                // initialized and registered for input events.
                _brokerTable.Add(axis.Id, brokerStateMachine);
            }

            // Only notification 15011 is requested from the project group; the same set filters
            // incoming notifications in Notify.
            ChangeObserver.Register(this, _project.GetProjectGroupId(), _projectNotifications);
        }

        /// <summary>
        /// Clears all registered items and stops monitoring.
        /// </summary>
        public virtual void Clear()
        {
            if (_brokerTable != null)
            {
                foreach (var item in _brokerTable)
                {
                    // Deinitialize cancels any running validation and deletes the stored result
                    // and state for that axis.
                    item.Value?.Deinitialize();
                }

                // The table is emptied so a later Initialize can add the same axis ids again
                // without a duplicate-key exception.
                _brokerTable.Clear();
            }

            // Stop monitoring for object existence
            ChangeObserver.UnRegisterAll(this);
        }

        /// <summary>
        /// Prepares the broker for project closure by unregistering event handlers.
        /// </summary>
        public virtual void UnRegisterWhenProjectClosing()
        {
            if (_brokerTable != null)
            {
                foreach (var item in _brokerTable)
                {
                    // Only event subscriptions are dropped here; the table, running validations
                    // and stored results are left untouched.
                    item.Value?.UnRegisterWhenProjectClosing();
                }
            }
        }
        #endregion

        /// <summary>
        /// Creates a new state machine controller for the specified axis.
        /// </summary>
        /// <param name="axis">The axis for which to create a controller.</param>
        /// <returns>A new state machine controller for the axis.</returns>
        protected abstract IBrokerStateMachine CreateVSController(IAxis axis);

        /// <inheritdoc />
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            foreach (var notification in notifications)
            {
                // Notifications with other ids are dropped, so an occurrence holding only
                // unrelated ids leads to no broker changes.
                var relevantNotifications = notification.GetNotifications().Where(notification => _projectNotifications.Contains(notification.NotificationId)).ToHashSet();
                HandleNotifications(relevantNotifications);
            }
        }

        /// <summary>
        /// Handles the occurred notifications, specifically object existence changes.
        /// </summary>
        /// <param name="notifications">The occurred notifications to handle.</param>
        private void HandleNotifications(IReadOnlySet<Notification> notifications)
        {
            foreach (var notification in notifications)
            {
                HandleObjectExistenceEntries(notification);
            }
        }

        /// <summary>
        /// Handles object existence entries from notifications.
        /// </summary>
        /// <param name="notification">The notification to process.</param>
        private void HandleObjectExistenceEntries(Notification notification)
        {
            // A notification without additional info carries no existence changes and is ignored.
            if (notification.AdditionalInfo == null)
            {
                return;
            }

            foreach (var objectExistenceEntry in notification.AdditionalInfo.ObjectExistenceChanges)
            {
                HandleChange(objectExistenceEntry);
            }
        }
        
        /// <summary>
        /// Handles object existence entry changes by creating or removing brokers.
        /// </summary>
        /// <param name="objectExistenceEntry">The entry containing change information.</param>
        private void HandleChange(ObjectExistenceEntry objectExistenceEntry)
        {
            switch (objectExistenceEntry.ChangeType)
            {
                case ObjectChangeType.Created:
                    // A repeated Create for an id already in the table is ignored, so each axis
                    // keeps a single machine.
                    if (!_brokerTable.ContainsKey(objectExistenceEntry.ChangedObjectId))
                    {
                        // The id is looked up as an axis; any created object reported under 15011
                        // is treated as an axis.
                        var brokerForAxis = CreateVSController(_project.GetAxis(objectExistenceEntry
                            .ChangedObjectId));
                        brokerForAxis.Initialize();

                        _brokerTable.Add(objectExistenceEntry.ChangedObjectId, brokerForAxis);
                    }

                    break;
                case ObjectChangeType.Deleted:
                    // A Delete for an unknown id is ignored, so a repeated delete is harmless.
                    if (_brokerTable.ContainsKey(objectExistenceEntry.ChangedObjectId))
                    {
                        // The machine is deinitialized before removal so its event handlers are
                        // detached and its pending run is cancelled.
                        _brokerTable[objectExistenceEntry.ChangedObjectId].Deinitialize();
                        
                        _brokerTable.Remove(objectExistenceEntry.ChangedObjectId);
                    }

                    break;
                default:
                    // Any change type other than Create or Delete throws and stops processing of
                    // the remaining entries.
                    throw new NotImplementedException("This change type needs to be implemented!");
            }
        }

        /// <summary>
        /// Gets the type of the implementing class.
        /// </summary>
        /// <returns>The type of this broker.</returns>
        Type IChangeNotifiable.GetType()
        {
            return GetType();
        }
    }
}
