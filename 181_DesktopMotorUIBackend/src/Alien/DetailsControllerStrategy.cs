/*
 * Collects the inputs for the alien-motor details service for one axis and keeps the latest
 * service state and result for the UI. The class subscribes through the change observer to
 * notifications on the axis, on the axis's current alien motor and on its current converter. Motor
 * and converter subscriptions are swapped whenever the axis reports one of them created, removed
 * or reset. Every incoming notification batch raises InputChanged. GetInputData needs
 * RegisterForEvents to have found a motor, because it reads Motor as non-null.
 */
#nullable enable

using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Motor.ApplicationServices.Alien;
using Shared.Motor.ApplicationServices.Alien.SS_GetAlienMotorDetails;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Backend.Alien;

/// <summary>
/// Serves as the input source for the controller state machine and as the view of its results, so a
/// single instance covers both sides.
/// </summary>
public class DetailsControllerStrategy : IControllerStrategy<AlienMotorDetailsAndValidateInput, GetAlienMotorDetailsResult>, IControllerStrategyResult<GetAlienMotorDetailsResult>, IChangeNotifiable
{
    public DetailsControllerStrategy(IReadOnlyAxis axis, IChangeObserver changeObserver, IConverterDataProviderFactory converterDataProviderFactory)
    {
        Axis = axis;
        ChangeObserver = changeObserver;
        ConverterDataProviderFactory = converterDataProviderFactory;
    }

    private IChangeObserver ChangeObserver { get; set; }

    private IConverterDataProviderFactory ConverterDataProviderFactory { get; set; }

    private IReadOnlyAxis Axis { get; }

    private IReadOnlyAlienMotor? Motor { get; set; }

    private IReadOnlyConverter? Converter { get; set; }

    #region IControllerStrategy

    public event EventHandler? InputChanged;

    public void RegisterForEvents()
    {
        // SafetyChanged gets no handling in HandleAxisChanges, yet it still reaches Notify and
        // raises InputChanged, because the safety settings are part of the input.
        ChangeObserver.Register(this, Axis.Id, [
                (int)AxisNotifications.AlienMotorCreated,
                (int)AxisNotifications.ConverterCreated,
                (int)AxisNotifications.ConverterRemoved,
                (int)AxisNotifications.ConverterReset,
                (int)AxisNotifications.SafetyChanged
            ]);

        // Subscribes to a motor and converter that already exist on the axis; otherwise only ones
        // created later would be tracked.
        RegisterMotorEvents(Axis.GetAlienMotor());
        RegisterConverterEvents(Axis.GetConverter());
    }

    private void RegisterConverterEvents(IReadOnlyConverter? converter)
    {
        // Drops the previous converter's subscription first, so a replaced or removed converter
        // stops notifying. A null converter leaves Converter null.
        UnregisterConverterEvents();

        if (converter is null)
        {
            return;
        }

        Converter = converter;
        ChangeObserver?.Register(this, Converter.Id, [(int)ConverterNotifications.ProductChanged]);
    }

    private void RegisterMotorEvents(IReadOnlyAlienMotor? motor)
    {
        // Works like RegisterConverterEvents: the old motor is unsubscribed and cleared before the
        // new one, if any, is stored.
        UnregisterMotorEvents();

        if (motor is null)
        {
            return;
        }

        Motor = motor;
        ChangeObserver?.Register(this, Motor.Id, [(int)MotorNotifications.AlienMotorSelected]);
    }

    public void UnregisterFromEvents()
    {
        // Motor and converter were registered under their own ids, so they need separate
        // unregistration besides the axis id.
        ChangeObserver.UnRegister(this, Axis.Id);
        UnregisterMotorEvents();
        UnregisterConverterEvents();
    }
    private void UnregisterConverterEvents()
    {
        if (Converter is null)
        {
            return;
        }

        ChangeObserver?.UnRegister(this, Converter.Id);
        Converter = null;
    }

    private void UnregisterMotorEvents()
    {
        if (Motor is null)
        {
            return;
        }

        ChangeObserver?.UnRegister(this, Motor.Id);
        Motor = null;
    }

    public AlienMotorDetailsAndValidateInput GetInputData()
    {
        // The converter data provider is looked up by axis id on every call, so a converter change
        // shows up in the next input without any cached state.
        var converterDataProvider = ConverterDataProviderFactory.GetConverterDataProvider(Axis?.Id);

        return new AlienMotorDetailsAndValidateInput(
            AlienServiceInputFactory.GetActiveFeatureInfo(Motor!),
            AlienServiceInputFactory.GetProductData(Motor!),
            AlienServiceInputFactory.GetApplicationRequirements(Motor!),
            converterDataProvider,
             AlienServiceInputFactory.GetPortfolioSafetySettings(Axis));
    }

    public ValidationState GetStateOfInputs()
    {
        // No input check is done here; the state is reported as Valid no matter what the motor or
        // converter state is.
        return ValidationState.Valid;
    }

    public void SetSearchServiceState(SearchServiceState state)
    {
        ServiceState = state;
    }

    public void SetSearchServiceProgress(int progress)
    {
        // Unlike ServiceState and ServiceResult, setting Progress raises no ResultChanged, so
        // listeners only see it on the next state or result change.
        Progress = progress;
    }

    public void SetSearchServiceResult(GetAlienMotorDetailsResult? result)
    {
        ServiceResult = result;
    }

    public event EventHandler? ResultChanged;

    private SearchServiceState _serviceState;
    public SearchServiceState ServiceState
    {
        get => _serviceState;
        // Raises ResultChanged on every assignment, even when the value is the same.
        private set
        {
            _serviceState = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    private GetAlienMotorDetailsResult? _serviceResult;
    public GetAlienMotorDetailsResult? ServiceResult
    {
        get => _serviceResult;
        private set
        {
            _serviceResult = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public int Progress { get; private set; }

    #endregion

    #region IChangeNotifiable

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Only the axis's container is examined. For example, a batch holding only the motor's
        // AlienMotorSelected or the converter's ProductChanged passes null, so nothing is
        // re-registered, but InputChanged is still raised.
        HandleAxisChanges(notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == Axis.Id));
        // Raised after the re-registration, so listeners that call GetInputData see the new Motor
        // and Converter.
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    private void HandleAxisChanges(OccurredNotifications? occurredNotifications)
    {
        if (occurredNotifications is null)
        {
            return;
        }

        if (occurredNotifications.GetNotificationIds().Contains((int)AxisNotifications.AlienMotorCreated))
        {
            RegisterMotorEvents(Axis.GetAlienMotor());
        }

        // Any of the three converter notifications re-reads the axis's converter. On removal this
        // yields null, which just unsubscribes the old one.
        if (occurredNotifications.GetNotificationIds().Contains((int)AxisNotifications.ConverterCreated) ||
            occurredNotifications.GetNotificationIds().Contains((int)AxisNotifications.ConverterRemoved) ||
            occurredNotifications.GetNotificationIds().Contains((int)AxisNotifications.ConverterReset))
        {
            RegisterConverterEvents(Axis.GetConverter());
        }
    }

    Type IChangeNotifiable.GetType()
    {
        // Returns the runtime type of the instance through object.GetType for the explicit
        // interface member.
        return GetType();
    }
    #endregion
}
