/*
 * Keeps a converter validation step in step with an axis, its motor and its converter by
 * subscribing to a change observer and raising InputChanged whenever a subscribed notification
 * batch arrives. RegisterForEvents subscribes under the axis id for three id sets, then under the
 * current motor id and converter id when they exist. On each Notify, matching ids reported for the
 * axis first make the strategy drop and re-create its motor or converter subscription, and only
 * then is InputChanged raised. The Converter property is the shared state: the validation state
 * and result methods forward to it and do nothing while it is null. Subclasses supply the
 * converter lookup, the ids that mean the converter was created or removed, the input data and
 * whether a calculation is needed.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Converter.ApplicationServices.Common;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Converter.Infrastructure.Broker.Common
{
    public abstract class BaseValidateConverterBrokerStrategy<TInput, TResult> : IBrokerStrategy<TInput, TResult>, IChangeNotifiable
        where TInput : ConverterInputBase<TInput>
        where TResult : ConverterValidationResult<TResult>
    {
        /// <summary>
        /// Raised once per Notify call, whatever ids the batch carried, so subscribers cannot tell
        /// which object changed.
        /// </summary>
        public event EventHandler InputChanged;

        protected IChangeObserver ChangeObserver { get; }
        protected IAxis Axis { get; }
        /// <summary>
        /// Set only by RegisterConverterNotifications and cleared only by
        /// UnRegisterConverterNotifications, so it stays null until the axis yields a converter.
        /// </summary>
        protected IConverter Converter { get; private set; }
        protected IConfigInputBuilderFactory ConfigInputBuilderFactory { get; private set; }

        private readonly HashSet<int> _converterNotifications = new()
       {
            40040,
            40003,
            40005,
            40006
        };
        private readonly HashSet<int> _axisNotifications = new()
        {
            20014,
            20016,
            20106,
            20107,
            20111,
            20103,
            20110,
            20116,
            60600
        };
        private readonly HashSet<int> _motorCreatedOrRemovedNotifications = new()
        {
            20001,
            20002,
            20013
        };

        /// <summary>
        /// Registered under the axis id; a matching id in a batch for the axis makes
        /// HandleConverterCreationOrRemoval resolve the converter again.
        /// </summary>
        protected abstract HashSet<int> ConverterCreatedOrRemovedNotifications { get; }
        private readonly HashSet<int> _motorNotifications = new()
        {
            30008,
            31001
        };
        /// <summary>
        /// Remembers which motor id was subscribed, so unsubscribing targets that id even after the
        /// axis already reports a different motor.
        /// </summary>
        private string _motorId;

        protected BaseValidateConverterBrokerStrategy(IChangeObserver changeObserver,
                                                      IAxis axis,
                                                      IConfigInputBuilderFactory configInputBuilderFactory)
        {
            ChangeObserver = changeObserver;
            Axis = axis;
            ConfigInputBuilderFactory = configInputBuilderFactory;
        }

        /// <summary>
        /// The axis sets are registered first and unconditionally; the motor and converter
        /// subscriptions are skipped when the axis has no motor id or no converter.
        /// </summary>
        public virtual void RegisterForEvents()
        {
            ChangeObserver.Register(this, Axis.Id, _axisNotifications);
            ChangeObserver.Register(this, Axis.Id, _motorCreatedOrRemovedNotifications);
            ChangeObserver.Register(this, Axis.Id, ConverterCreatedOrRemovedNotifications);
            RegisterMotorNotifications(Axis.GetMotorId());
            RegisterConverterNotifications(GetConverterFromAxis());
        }

        public void UnregisterFromEvents()
        {
            ChangeObserver.UnRegisterAll(this);
        }

        public ValidationState GetStateOfInputs()
        {
            // A null, empty or whitespace motor id yields Pending before the axis motor validation
            // state is consulted.
            if (string.IsNullOrWhiteSpace(Axis.GetMotorId()))
                return ValidationState.Pending;

            return Axis.GetValidateMotorValidationState();
        }

        public void SetValidationState(ValidationState validationState)
        {
            // The null-conditional call makes this a no-op while no converter is resolved; the
            // three methods below behave the same way.
            Converter?.SetValidationState(validationState);
        }

        public void SetValidationResult(TResult result)
        {
            Converter?.SetValidationResult(result);
        }

        public void DeleteValidationResult()
        {
            Converter?.DeleteValidationResult();
        }

        public void DeleteValidationState()
        {
            Converter?.DeleteValidationState();
        }

        protected void OnRelevantInputChanged(object sender, EventArgs e)
        {
            InputChanged?.Invoke(this, EventArgs.Empty);
        }

        private void RegisterMotorNotifications(string motorId)
        {
            // On an empty id _motorId is left as it was, so after an unregister it stays null and
            // no motor subscription exists.
            if (string.IsNullOrWhiteSpace(motorId))
                return;

            _motorId = motorId;
            ChangeObserver.Register(this, motorId, _motorNotifications);
        }

        private void UnRegisterMotorNotifications()
        {
            if (string.IsNullOrWhiteSpace(_motorId))
                return;

            // Unsubscribes by object id, dropping the motor notification set registered under it.
            ChangeObserver.UnRegister(this, _motorId);
            _motorId = null;
        }

        private void RegisterConverterNotifications(IConverter converter)
        {
            if (converter is null)
                return;

            Converter = converter;
            ChangeObserver.Register(this, converter.Id, _converterNotifications);
        }

        private void UnRegisterConverterNotifications()
        {
            if (Converter is null)
                return;

            // Converter is cleared after unsubscribing, so the validation methods become no-ops
            // until a new converter is registered.
            ChangeObserver.UnRegister(this, Converter.Id);
            Converter = null;
        }

        public virtual void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Runs before the event is raised so that listeners reading inputs see the newly
            // resolved motor and converter.
            HandleCreationOrRemoval(notifications);
            OnRelevantInputChanged(this, EventArgs.Empty);
        }

        private void HandleCreationOrRemoval(IEnumerable<OccurredNotifications> notifications)
        {
            // Only the first entry for the axis id is examined; batches holding only motor or
            // converter entries skip re-resolution but still raise InputChanged.
            OccurredNotifications axisNotifications = notifications.FirstOrDefault(x => x.ObjectId == Axis.Id);

            if (axisNotifications is null)
                return;

            HandleMotorCreationOrRemoval(axisNotifications);
            HandleConverterCreationOrRemoval(axisNotifications);
        }

        private void HandleMotorCreationOrRemoval(OccurredNotifications occurredNotifications)
        {
            // For example, if the axis entry carries an id from
            // _motorCreatedOrRemovedNotifications, the old motor is unsubscribed and the axis's
            // current motor, if any, is subscribed.
            if (!occurredNotifications.GetNotificationIds().Intersect(_motorCreatedOrRemovedNotifications).Any())
                return;

            UnRegisterMotorNotifications();
            RegisterMotorNotifications(Axis.GetMotorId());
        }

        private void HandleConverterCreationOrRemoval(OccurredNotifications occurredNotifications)
        {
            // Motor and converter checks are independent, so one axis entry can swap both
            // subscriptions.
            if (!occurredNotifications.GetNotificationIds().Intersect(ConverterCreatedOrRemovedNotifications).Any())
                return;

            UnRegisterConverterNotifications();
            RegisterConverterNotifications(GetConverterFromAxis());
        }
        /// <summary>
        /// Explicit implementation that returns the runtime type of the concrete strategy.
        /// </summary>
        Type IChangeNotifiable.GetType() => GetType();

        public abstract bool IsCalculationNecessary();
        public abstract TInput GetInputData();
        protected abstract IConverter GetConverterFromAxis();
    }
}
