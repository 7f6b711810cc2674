/*
 * Feeds one axis into the gearbox validation. When the axis uses main/sub load distribution, the
 * input holds the load-distribution motor data of this axis and of its partner axis, plus the
 * tension torque; otherwise the input is an empty list and null. Only the result's gearbox-differs
 * flag is written to the axis; validation state is not tracked, as both state setters are empty
 * and the input state is always Done. Subscriptions cover the axis, its partner and both motors.
 * When the structure may have changed, all of them are dropped and rebuilt before InputChanged is
 * raised.
 */
using Desktop.Common.Infrastructure.Broker;
using Shared.Axis.ApplicationServices.VS_ValidateMotorGearbox;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using System.Diagnostics.CodeAnalysis;
using Desktop.Common.Infrastructure.Commons.Observer;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Desktop.Axis.Infrastructure.Broker.ValidateMotorGearboxBroker
{
    /// <summary>
    /// Validation controller for motor gearbox validation.
    /// </summary>
    public class ValidateMotorGearboxBrokerStrategy : IBrokerStrategy<ValidateMotorGearboxInput, ValidateMotorGearboxResult>, IChangeNotifiable
    {
        private readonly IAxis _axis;
        /// <summary>
        /// Declared nullable, but the constructor rejects null, so it is set for the life of the
        /// strategy.
        /// </summary>
        private readonly IMotorDataForLoadDistributionFactory? _motorDataForLoadDistributionFactory;
        private readonly IChangeObserver _changeObserver;
        /// <summary>
        /// Registered on each main/sub motor id; these only lead to InputChanged.
        /// </summary>
        private readonly HashSet<int> _motorNotifications = new()
        {
            30004,
            31000,
            31001
        };
        private readonly HashSet<int> _motorCreatedOrRemovedNotifications = new()
        {
            SZDomainNotifications.Axis_MotorCreated,
            SZDomainNotifications.Axis_MotorRemoved
        };
        /// <summary>
        /// Registered on the axis id; only the Changed notification forces a full re-registration
        /// in Notify.
        /// </summary>
        private readonly HashSet<int> _loadDistributionNotifications = new()
        {
            SZDomainNotifications.Axis_DataForLoadDistributionMainSubChanged,
            SZDomainNotifications.Axis_DataForLoadDistributionMainSubUsed
        };

        /// <inheritdoc/>
        public event EventHandler InputChanged = default!;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateMotorGearboxBrokerStrategy" /> class.
        /// </summary>
        /// <param name="axis">The axis.</param>
        /// <param name="motorDataForLoadDistributionFactory">The motor data for load distribution factory.</param>
        /// <param name="changeObserver">The change observer.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public ValidateMotorGearboxBrokerStrategy([NotNull] IAxis axis, [NotNull] IMotorDataForLoadDistributionFactory? motorDataForLoadDistributionFactory, [NotNull] IChangeObserver changeObserver)
        {
            // Null arguments throw ArgumentNullException here, before any field is set.
            ArgumentNullException.ThrowIfNull(axis, nameof(axis));
            ArgumentNullException.ThrowIfNull(motorDataForLoadDistributionFactory, nameof(motorDataForLoadDistributionFactory));
            ArgumentNullException.ThrowIfNull(changeObserver, nameof(changeObserver));

            _axis = axis;
            _motorDataForLoadDistributionFactory = motorDataForLoadDistributionFactory;
            _changeObserver = changeObserver;
        }

        /// <inheritdoc/>
        public bool IsCalculationNecessary()
        {
            return _axis != null;
        }

        /// <inheritdoc/>
        public ValidationState GetStateOfInputs()
        {
            // Always Done, so the state of the inputs never delays the validation.
            return ValidationState.Done;
        }

        /// <inheritdoc/>
        public ValidateMotorGearboxInput GetInputData()
        {
            var isMainSub = _axis.GetLoadDistributionSettings().IsMainSub();
            if (!isMainSub)
            {
                return new ValidateMotorGearboxInput([], null); // early exit if no main sub
            }

            var firstMotorDataForLoadDistribution = _motorDataForLoadDistributionFactory?.GetMotorDataForLoadDistribution(_axis.Id);
            var otherMainSubAxis = _axis.GetOtherMainSubAxis();
            // In the main/sub case the list always has two entries, and either can be null. For
            // example, with no partner axis the input is [first, null].
            var secondMotorDataForLoadDistribution = otherMainSubAxis == null ? null : _motorDataForLoadDistributionFactory?.GetMotorDataForLoadDistribution(otherMainSubAxis.Id);

            return new ValidateMotorGearboxInput([firstMotorDataForLoadDistribution, secondMotorDataForLoadDistribution], _axis.GetLoadDistributionSettings().GetTensionTorque());
        }

        /// <inheritdoc/>
        public void SetValidationResult(ValidateMotorGearboxResult result)
        {
            ArgumentNullException.ThrowIfNull(result, nameof(result));

            // Only the GearboxIsDifferent flag is taken from the result.
            _axis.SetMainSubGearboxesIsDifferent(result.GearboxIsDifferent);
        }

        /// <inheritdoc/>
        public void SetValidationState(ValidationState validationState)
        {
        }

        /// <inheritdoc/>
        public void DeleteValidationResult()
        {
            _axis.DeleteMainSubGearboxesIsDifferent();
        }

        /// <inheritdoc/>
        public void DeleteValidationState()
        {
        }

        /// <inheritdoc/>
        public void RegisterForEvents()
        {
            _changeObserver.Register(this, _axis.Id, _loadDistributionNotifications);
            _changeObserver.Register(this, _axis.Id, _motorCreatedOrRemovedNotifications); // because first motor can be created after axis creation (e.g. an axis creation from template)

            // An axis without main/sub stops here, with only the two axis-level subscriptions.
            var isMainSub = _axis.GetLoadDistributionSettings().IsMainSub();
            if (!isMainSub)
            {
                return;
            }

            var axis = _axis.GetOtherMainSubAxis();
            if (axis != null)
            {
                // Watching the partner axis too means a motor created there later still triggers
                // re-registration.
                _changeObserver.Register(this, axis.Id, _motorCreatedOrRemovedNotifications);
            }

            RegisterMainSubMotors();
        }

        /// <inheritdoc/>
        public void UnregisterFromEvents()
        {
            _changeObserver.UnRegisterAll(this);
        }

        /// <inheritdoc/>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // A motor created or removed on either axis, or changed main/sub data, can change
            // which axes and motors matter, so everything is rebuilt. The Used notification alone
            // only raises InputChanged.
            if (notifications.ContainsAnyNotifications(_motorCreatedOrRemovedNotifications) ||
                notifications.ContainsAnyNotifications(SZDomainNotifications.Axis_DataForLoadDistributionMainSubChanged))
            {
                // Unregistering first keeps the rebuild from adding duplicate registrations for
                // the same ids.
                UnregisterFromEvents();
                RegisterForEvents();
            }
            InputChanged?.Invoke(this, EventArgs.Empty);
        }


        private void RegisterMainSubMotors()
        {
            // GetMainSubMotorIds only drops null ids, so blank ones are filtered here. For
            // example, ["M1", ""] registers only "M1".
            var motorIds = GetMainSubMotorIds().Where(id => !string.IsNullOrWhiteSpace(id));
            foreach (var motorId in motorIds)
            {
                _changeObserver.Register(this, motorId, _motorNotifications);
            }
        }

        private IEnumerable<string> GetMainSubMotorIds()
        {
            // Repeats the main/sub check so this helper returns an empty sequence on its own for
            // an axis without main/sub.
            var isMainSub = _axis.GetLoadDistributionSettings().IsMainSub();
            if (!isMainSub)
            {
                return [];
            }

            var motorIds = new List<string>();

            var firstMotorId = _axis.GetMotorId();
            if (firstMotorId != null)
            {
                motorIds.Add(firstMotorId);
            }

            // Null when there is no partner axis or when the partner has no motor id.
            var secondMotorId = _axis.GetOtherMainSubAxis()?.GetMotorId();
            if (secondMotorId != null)
            {
                motorIds.Add(secondMotorId);
            }

            return motorIds;
        }

        /// <summary>
        /// Explicit implementation of the observer interface's GetType, returning the runtime type
        /// of this strategy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        Type IChangeNotifiable.GetType()
        {
            return GetType();
        }
    }
}
