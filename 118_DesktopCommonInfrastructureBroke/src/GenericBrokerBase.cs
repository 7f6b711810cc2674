using System;
using System.Collections.Generic;
using Siemens.Sizer.Logging.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Common.Infrastructure.Broker
{
    /// <summary>
    /// Interface for broker base implementations.
    /// </summary>
    public interface IBrokerBaseNewGeneration
    {
        /// <summary>
        /// Initializes the broker and starts calculation if necessary.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Clears all registered items and stops monitoring.
        /// </summary>
        void Clear();

        /// <summary>
        /// Prepares the broker for project closure by unregistering event handlers.
        /// </summary>
        void UnRegisterWhenProjectClosing();
    }

    /// <summary>
    /// Base class that observes the existence of devices and creates brokers for them.
    /// </summary>
    /// <typeparam name="T">The type of device this broker supports.</typeparam>
    public abstract class GenericBrokerBase<T> : IBrokerBaseNewGeneration where T : IReadOnlyIdentifiable
    {
        /// <summary>
        /// Dictionary storing brokers mapped by their device ID.
        /// </summary>
        private readonly Dictionary<string, IBrokerStateMachine> _brokerTable;

        /// <summary>
        /// The project instance (protected for inheritance).
        /// </summary>
        protected readonly IProject _project;

        /// <summary>
        /// The logger instance.
        /// </summary>
        protected readonly ISizerLogger Logger;

        /// <summary>
        /// The change observer for monitoring notifications.
        /// </summary>
        protected readonly IChangeObserver ChangeObserver;



        /// <summary>
        /// Clears all registered item and stops monitoring.
        /// </summary>
        public void Clear()
        {
            // Machines are deinitialized before the table is cleared so their stored results and
            // states are deleted and their runs cancelled.
            if (_brokerTable != null)
            {
                foreach (var item in _brokerTable)
                {
                    item.Value?.Deinitialize();
                }

                _brokerTable.Clear();
            }
            // Device events are dropped last, so no create or delete can arrive while the table is
            // being emptied.
            UnRegisterFromEvents();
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
                    item.Value?.UnRegisterWhenProjectClosing();
                }
            }
            // Unlike Clear, this keeps the table and the stored results; only event subscriptions
            // are removed.
            UnRegisterFromEvents();
        }

        /// <summary>
        /// Creates a new state machine controller for the specified device.
        /// </summary>
        /// <param name="sizerDevice">The device for which to create a controller.</param>
        /// <returns>A new state machine controller for the device.</returns>
        protected abstract IBrokerStateMachine CreateVSController(T sizerDevice);




        /// <summary>
        /// Registers for events related to device creation and removal.
        /// </summary>
        protected abstract void RegisterForEvents();
        /// <summary>
        /// Unregisters from device-related events.
        /// </summary>
        protected abstract void UnRegisterFromEvents();
        /// <summary>
        /// Gets a device by its ID.
        /// </summary>
        /// <param name="changedObjectId">The ID of the device to retrieve.</param>
        /// <returns>The device with the specified ID.</returns>
        protected abstract T GetDevice(string changedObjectId);
        /// <summary>
        /// Gets all devices of the specified type from the project.
        /// </summary>
        /// <returns>An enumerable collection of all devices.</returns>
        protected abstract IEnumerable<T> GetDevices { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericBrokerBase{T}"/> class.
        /// </summary>
        /// <param name="project">The ISC project to monitor.</param>
        /// <param name="logging">The logging service.</param>
        protected GenericBrokerBase(IProject project, ISizerLogging logging)
        {
            _brokerTable = new Dictionary<string, IBrokerStateMachine>();
            _project = project;
            Logger = logging?.GetLogger("Broker");
        }

        /// <summary>
        /// Initializes the broker and sets up device existence monitoring.
        /// </summary>
        public void Initialize()
        {
            // Events are registered before existing devices are enumerated. A device created in
            // between may be reported by both; the ContainsKey check in the handler skips the
            // second.
            RegisterForEvents();
            var devices = GetDevices;
            foreach (var device in devices)
            {
                var brokerStateMachine = CreateVSController(device);
                brokerStateMachine.Initialize();
                // A duplicate device id throws here, after that machine has been initialized.
                _brokerTable.Add(device.Id, brokerStateMachine);
            }
        }

        /// <summary>
        /// Handles object existence events by creating or removing device brokers when objects are created or deleted in the project.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The object existence event arguments.</param>
        protected void OnSizerDeviceCreatedOrRemoved(object sender, ObjectExistenceEventArgs e)
        {
            foreach (var objectExistenceEntry in e.Changes)
            {
                switch (objectExistenceEntry.ChangeType)
                {
                    case ObjectChangeType.Created:

                        // A repeated Create for a known id is ignored, keeping one machine per
                        // device.
                        if (!_brokerTable.ContainsKey(objectExistenceEntry.ChangedObjectId))
                        {
                            var device = GetDevice(objectExistenceEntry
                                .ChangedObjectId);
                            var brokerForDevice = CreateVSController(device);
                            brokerForDevice.Initialize();
                            _brokerTable.Add(objectExistenceEntry.ChangedObjectId, brokerForDevice);
                        }

                        break;
                    case ObjectChangeType.Deleted:
                        // A Delete for an id not in the table is ignored.
                        if (_brokerTable.ContainsKey(objectExistenceEntry.ChangedObjectId))
                        {
                            // Deinitialize runs before removal so the machine's handlers are
                            // detached and its results and state are deleted.
                            _brokerTable[objectExistenceEntry.ChangedObjectId].Deinitialize();
                            _brokerTable.Remove(objectExistenceEntry.ChangedObjectId);
                        }

                        break;
                    default:
                        // Unknown change types throw, so the remaining entries in this event are
                        // not processed.
                        throw new NotImplementedException("This change type needs to be implemented!");
                }
            }
        }
    }
}
