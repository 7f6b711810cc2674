/*
 * Backs the external radial force check of one axis: it stores validated radial force input on the
 * axis's mechanical system and reports the radial force calculated by the load group and the
 * maximum torque from a discretized-load calculation. A ControllerStateMachine runs that
 * calculation through CalculateDiscretizedLoadControllerStrategy, whose ResultChanged is forwarded
 * as DataChanged. Initialize registers with the change observer for the axis, the mechanical
 * system and, when one exists, the load group; Notify sorts incoming containers by object id and
 * raises RecalculateAvailability or DataChanged. Load creation and deletion on the axis
 * re-register or drop the load-group subscription, and Deinitialize removes every registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_ValidateRadialForce;
using Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Load.UI.Backend.MechanicalSystems.ExtendedChecks
{
    public class ExternalRadialForceController : IController, IChangeNotifiable
    {
        /// <summary>
        /// Kept as a field as well as handed to the state machine, because GetMaxTorque reads its
        /// Result and Initialize hooks its ResultChanged.
        /// </summary>
        private readonly ICalculateDiscretizedLoadControllerStrategy CalculateDiscretizedLoadControllerStrategy;
        private readonly ControllerStateMachine<IServiceBase<CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult>,
                                                 CalculateDiscretizedLoadInput,
                                                 CalculateDiscretizedLoadResult> CalculateDiscretizedLoadStateMachine;

        private readonly IAxis _axis;
        private readonly IMechanicalSystem _mechanicalSystem;
        private readonly ISS_ValidateRadialForce _validateRadialForce;
        private readonly IChangeObserver _changeObserver;
        public event EventHandler RecalculateAvailability;
        public event EventHandler DataChanged;

        /// <summary>
        /// Registered against the axis id; in Notify a match in any container, whatever its object
        /// id, raises RecalculateAvailability.
        /// </summary>
        private readonly HashSet<int> _portfolioNotifications = new HashSet<int> { 20102, 20105 };

        /// <summary>
        /// Registered against the axis id; the first matching notification carries the object
        /// existence changes that drive load-group re-registration.
        /// </summary>
        private readonly HashSet<int> _loadNotifications = new HashSet<int>()
        {
            60001,
            60002,
            60003,
            60100,
        };

        /// <summary>
        /// Registered against the mechanical system id; any match raises DataChanged.
        /// </summary>
        private readonly HashSet<int> _mechanicalSystemNotifications = new HashSet<int>()
        {
            60305,
        };

        /// <summary>
        /// Registered against the load group id. One id also appears in _loadNotifications, but
        /// Notify checks each set only against the container of its own object id.
        /// </summary>
        private readonly HashSet<int> _loadGroupNotifications = new HashSet<int>()
        {
            60103,
            60100,
        };

        public ExternalRadialForceController(IAxis axis, ISS_ValidateRadialForce validateRadialForce, IChangeObserver changeObserver, ISizerLogger logger, ILoadDiscretizerFactory loadDiscretizerFactory, IServiceBase<CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult> calculateDiscretizedLoad)
        {
            CalculateDiscretizedLoadControllerStrategy = new CalculateDiscretizedLoadControllerStrategy(axis, changeObserver, loadDiscretizerFactory);
            CalculateDiscretizedLoadStateMachine = new ControllerStateMachine<IServiceBase<CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult>, CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult>(calculateDiscretizedLoad, CalculateDiscretizedLoadControllerStrategy, logger);

            _axis = axis;
            // Resolved once. It is null when the axis has no load group, yet Initialize, Notify
            // and the radial force accessors dereference it, so a load group with a mechanical
            // system must exist at construction.
            _mechanicalSystem = _axis.GetLoadAdapter().GetLoadGroup()?.GetMechanicalSystem();
            _validateRadialForce = validateRadialForce;
            _changeObserver = changeObserver;
        }

        public void Initialize()
        {
            // Each new discretization result reaches listeners as DataChanged, which is how a
            // changed GetMaxTorque value is announced.
            CalculateDiscretizedLoadControllerStrategy.ResultChanged += OnDiscretizationResultChanged;

            CalculateDiscretizedLoadStateMachine.Initialize();
            _changeObserver.Register(this, _axis.Id, _portfolioNotifications);
            _changeObserver.Register(this, _mechanicalSystem.Id, _mechanicalSystemNotifications);
            _changeObserver.Register(this, _axis.Id, _loadNotifications);
            // Only registers when the axis currently has a load group; otherwise the load
            // notifications re-register it later when a load is created.
            RegisterForLoadEvents();
        }

        public void Deinitialize()
        {
            CalculateDiscretizedLoadControllerStrategy.ResultChanged -= OnDiscretizationResultChanged;
            CalculateDiscretizedLoadStateMachine.Deinitialize();
            // Also drops the load-group registration, so no separate UnregisterFromLoadEvents call
            // is needed.
            _changeObserver.UnRegisterAll(this);
        }

        private void OnDiscretizationResultChanged(object sender, EventArgs e)
        {
            DataChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            if (notifications.Any(x => x.GetNotificationIds().Overlaps(_portfolioNotifications)))
            {
                RecalculateAvailability?.Invoke(this, EventArgs.Empty);
            }

            // Only the first container whose object id is the axis is handled; when none matches,
            // null is passed and the handler returns early.
            HandleLoadNotifications(notifications.FirstOrDefault(notificationsContainer => notificationsContainer.ObjectId == _axis.Id));
            // Evaluated on each notification; a missing load group matches no container and is
            // skipped.
            HandleLoadGroupNotifications(notifications.FirstOrDefault(notificationsContainer => notificationsContainer.ObjectId == _axis.GetLoadAdapter().GetLoadGroup()?.Id));
            // Uses the mechanical system captured in the constructor, unlike the load group lookup
            // above, which is re-read on every call.
            HandleMechanicalSystemNotifications(notifications.FirstOrDefault(notificationsContainer => notificationsContainer.ObjectId == _mechanicalSystem.Id));
        }

        private void HandleLoadNotifications(OccurredNotifications occurredNotifications)
        {
            if (occurredNotifications == null)
            {
                return;
            }

            // Only the first notification whose id is in the load set is used. One without
            // AdditionalInfo is skipped.
            Notification notification = occurredNotifications.GetNotifications().FirstOrDefault(notification => _loadNotifications.Contains(notification.NotificationId));
            if (notification != null && notification.AdditionalInfo != null)
            {
                OnLoadCreatedOrRemoved(notification.AdditionalInfo.ObjectExistenceChanges);
            }
        }

        private void HandleLoadGroupNotifications(OccurredNotifications occurredNotifications)
        {
            if (occurredNotifications == null)
            {
                return;
            }

            // For example, a container holding 60103 intersects the load-group set and raises a
            // single DataChanged, however many ids match.
            if (occurredNotifications.GetNotificationIds().Intersect(_loadGroupNotifications).Any())
            {
                DataChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void HandleMechanicalSystemNotifications(OccurredNotifications occurredNotifications)
        {
            if (occurredNotifications == null)
            {
                return;
            }

            if (occurredNotifications.GetNotificationIds().Intersect(_mechanicalSystemNotifications).Any())
            {
                DataChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Entries are handled in order, so a set holding a Deleted entry followed by a Created
        /// entry unregisters and then registers again against the current load group.
        /// </summary>
        private void OnLoadCreatedOrRemoved(HashSet<ObjectExistenceEntry> entries)
        {
            foreach (ObjectExistenceEntry entry in entries)
            {
                if (entry.ChangeType == ObjectChangeType.Deleted)
                {
                    UnregisterFromLoadEvents();
                }

                if (entry.ChangeType == ObjectChangeType.Created)
                {
                    RegisterForLoadEvents();
                }
            }
        }

        private void RegisterForLoadEvents()
        {
            // Without a load group there is no id to register for, so the call does nothing.
            if (_axis.GetLoadAdapter().GetLoadGroup() == null)
            {
                return;
            }

            _changeObserver.Register(this, _axis.GetLoadAdapter().GetLoadGroup().Id, _loadGroupNotifications);
        }

        private void UnregisterFromLoadEvents()
        {
            // If the load group is already gone there is no id to unregister, and the method
            // returns without touching the observer.
            if (_axis.GetLoadAdapter().GetLoadGroup() == null)
            {
                return;
            }

            // Passes only the object id, not the notification set.
            _changeObserver.UnRegister(this, _axis.GetLoadAdapter().GetLoadGroup().Id);
        }

        public void SaveRadialForceData(ExternalRadialForceData data, ExternalRadialForceUnits units)
        {
            // The validator's ValidatedInputs are stored rather than the raw data passed in; the
            // units are stored unchanged.
            ValidateRadialForceResult result = _validateRadialForce.RequestSync(new ValidateRadialForceInput(data));
            _mechanicalSystem.SetRadialForceData(result.ValidatedInputs, units);
        }

        /// <summary>
        /// Returns null when the mechanical system holds no radial force data.
        /// </summary>
        public ExternalRadialForceData GetRadialForceData()
        {
            if (_mechanicalSystem.TryGetRadialForceData(out ExternalRadialForceData data))
            {
                return data;
            }

            return null;
        }

        public ExternalRadialForceUnits GetRadialForceUnits()
        {
            if (_mechanicalSystem.TryGetRadialForceUnits(out ExternalRadialForceUnits units))
            {
                return units;
            }

            return null;
        }

        /// <summary>
        /// Null when the axis has no load group.
        /// </summary>
        public double? GetCalculatedRadialForce()
        {
            return _axis.GetLoadAdapter().GetLoadGroup()?.GetCalculatedRadialForceData();
        }

        public double? GetMaxTorque()
        {
            // Null until the state machine has produced a discretization result, or when any step
            // of the chain is missing.
            return CalculateDiscretizedLoadControllerStrategy?.Result?.DiscretizedLoad?.MaxValues?.MaximumWorkLoad;
        }

        /// <summary>
        /// Explicit interface implementation that returns the runtime type of the controller.
        /// </summary>
        Type IChangeNotifiable.GetType() => GetType();
    }
}
