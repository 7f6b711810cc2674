/*
 * Acts as the UI-facing controller for the alien motor on one axis. Feature getters and setters
 * read or write the motor reached through the axis. Availability and activity checks combine the
 * motor's technology with those selections through AlienMotorFeatureOperator. Initialize must run
 * before Deinitialize, Notify or the provider properties are used, because it registers with the
 * change observer for the motor id and builds the providers, the product articles controller and
 * the details state machine. When the observer calls Notify, both providers are refreshed first
 * and only then is FeatureDataChanged raised, so listeners read updated values.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Helpers.Alien;
using Desktop.Motor.UI.Backend.Interfaces.Alien;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.Alien.SS_GetAlienMotorDetails;
using Shared.Motor.DomainModel.AlienMotor;
using Shared.Motor.DomainModel.Enums.AlienMotor;

namespace Desktop.Motor.UI.Backend.Alien;

/// <summary>
///     Defines a controller to handle the navigation between UI pages regrading alien motor entities.
/// </summary>
public class AlienMotorController : IAlienMotorController, IChangeNotifiable
{
    /// <summary>Initializes a new instance of the <see cref="AlienMotorController" /> class.</summary>
    /// <param name="dbAdapterForOtherMotors">The instance of <see cref="IDBAdapterForOtherMotors" />.</param>
    /// <param name="axis">The instance of <see cref="IAxis" />.</param>
    /// <param name="changeObserver">The instance of <see cref="IChangeObserver" />.</param>
    /// <param name="detailsControllerStrategyFactory">The instance of <see cref="IDetailsControllerStrategyFactory" />.</param>
    public AlienMotorController(IDBAdapterForOtherMotors dbAdapterForOtherMotors, IAxis axis, IChangeObserver changeObserver,
        IDetailsControllerStrategyFactory detailsControllerStrategyFactory, ISizerGlobalization globalization)
    {
        // The constructor only stores dependencies; nothing is registered or built until
        // Initialize runs.
        DBAdapterForOtherMotors = dbAdapterForOtherMotors;
        Axis = axis;
        ChangeObserver = changeObserver;
        DetailsControllerStrategyFactory = detailsControllerStrategyFactory;
        Globalization = globalization;
    }

    /// <summary>Gets the <see cref="IDBAdapterForOtherMotors" />.</summary>
    public IDBAdapterForOtherMotors DBAdapterForOtherMotors { get; }

    /// <summary>Gets the <see cref="IAxis" />.</summary>
    public IAxis? Axis { get; }

    /// <summary>Gets the <see cref="IChangeObserver" />.</summary>
    public IChangeObserver ChangeObserver { get; }

    /// <summary>Gets the factory instance which is used to create details controller strategie for alien motors.</summary>
    public IDetailsControllerStrategyFactory DetailsControllerStrategyFactory { get; }

    /// <inheritdoc />
    public ISizerGlobalization Globalization { get; }

    /// <summary>Gets or sets the controller strategy which provides the alien motor details.</summary>
    public IControllerStrategyResult<GetAlienMotorDetailsResult>? GetDetailsControllerStrategy { get; set; }

    /// <summary>
    /// Assigned in Initialize from the factory result and null until then despite the null!
    /// initializer, so Deinitialize relies on Initialize having run first.
    /// </summary>
    private IControllerStateMachine GetDetailsControllerStateMachine { get; set; } = null!;
    /// <summary>
    /// Motor id captured in Initialize; Deinitialize unregisters with this same value, even if the
    /// axis's motor has changed since.
    /// </summary>
    private string? DeviceId { get; set; }

    /// <inheritdoc />
    public Technology GetTechnology()
    {
        // Falls back to RotarySynchronous when there is no axis or no motor, so the Is*Technology
        // checks and the availability rules below always receive a value.
        return Axis?.GetAlienMotor()?.GetTechnology() ?? Technology.RotarySynchronous;
    }

    /// <inheritdoc />
    public void SetTechnology(Technology technology)
    {
        Axis?.GetAlienMotor()?.SetTechnology(technology);
    }

    /// <inheritdoc />
    public bool IsSynchronousTechnology()
    {
        return GetTechnology().IsSynchronousTechnology();
    }

    /// <inheritdoc />
    public bool IsRotatoryTechnology()
    {
        return GetTechnology().IsRotaryTechnology();
    }

    /// <inheritdoc />
    public bool IsLinearTechnology()
    {
        return GetTechnology().IsLinearTechnology();
    }

    /// <inheritdoc />
    public bool GetOutputPulseFrequencyIsSelected()
    {
        // Defaults to false here, whereas the other selection flags in this class default to true
        // when no motor is reachable.
        return Axis?.GetAlienMotor()?.GetOutputPulseFrequencyIsSelected() ?? false;
    }

    /// <inheritdoc />
    public void SetOutputPulseFrequencyIsSelected(bool value)
    {
        Axis?.GetAlienMotor()?.SetOutputPulseFrequencyIsSelected(value);
    }

    /// <inheritdoc />
    public bool GetOutputPulseFrequencyIsActive()
    {
        // The active state depends only on the selection, not on technology, unlike the speed
        // limit and connection flags.
        return AlienMotorFeatureOperator.GetOutputPulseFrequencyIsActive(GetOutputPulseFrequencyIsSelected());
    }

    /// <inheritdoc />
    public bool GetSpeedLimitMaxInducedVoltageIsSelected()
    {
        return Axis?.GetAlienMotor()?.GetSpeedLimitMaxInducedVoltageIsSelected() ?? true;
    }

    /// <inheritdoc />
    public void SetSpeedLimitMaxInducedVoltageIsSelected(bool value)
    {
        Axis?.GetAlienMotor()?.SetSpeedLimitMaxInducedVoltageIsSelected(value);
    }

    /// <inheritdoc />
    public bool GetSpeedLimitMaxInducedVoltageIsAvailable()
    {
        return AlienMotorFeatureOperator.GetSpeedLimitMaxInducedVoltageIsAvailable(GetTechnology());
    }

    /// <inheritdoc />
    public bool GetSpeedLimitMaxInducedVoltageIsActive()
    {
        // Combines technology-based availability with the selection; both are re-read from the
        // motor on every call, so nothing is cached.
        return AlienMotorFeatureOperator.GetSpeedLimitMaxInducedVoltageIsActive(GetTechnology(), GetSpeedLimitMaxInducedVoltageIsSelected());
    }

    /// <inheritdoc />
    public bool GetPowerConnIsSelected()
    {
        return Axis?.GetAlienMotor()?.GetPowerConnIsSelected() ?? true;
    }

    /// <inheritdoc />
    public void SetPowerConnIsSelected(bool value)
    {
        Axis?.GetAlienMotor()?.SetPowerConnIsSelected(value);
    }

    /// <inheritdoc />
    public bool GetPowerConnIsAvailable()
    {
        return AlienMotorFeatureOperator.GetPowerConnIsAvailable(GetTechnology());
    }

    /// <inheritdoc />
    public bool GetPowerConnIsActive()
    {
        return AlienMotorFeatureOperator.GetPowerConnIsActive(GetTechnology(), GetPowerConnIsSelected());
    }

    /// <inheritdoc />
    public bool GetSignalConnIsSelected()
    {
        return Axis?.GetAlienMotor()?.GetSignalConnIsSelected() ?? true;
    }

    /// <inheritdoc />
    public void SetSignalConnIsSelected(bool value)
    {
        Axis?.GetAlienMotor()?.SetSignalConnIsSelected(value);
    }

    /// <inheritdoc />
    public bool GetSignalConnIsAvailable()
    {
        return AlienMotorFeatureOperator.GetSignalConnIsAvailable(GetTechnology());
    }

    /// <inheritdoc />
    public bool GetSignalConnIsActive()
    {
        return AlienMotorFeatureOperator.GetSignalConnIsActive(GetTechnology(), GetSignalConnIsSelected());
    }

    /// <inheritdoc />
    public bool GetPowerCableConnectorIsActive()
    {
        // Requires an active power connection and a cable variant other than NONE; if Axis is
        // null, the lifted comparison null != NONE yields true, so the result then rests on
        // GetPowerConnIsActive alone.
        return GetPowerConnIsActive() && Axis?.GetAlienMotor().GetPowerCableVariant() != PowerCableVariant.NONE;
    }

    /// <inheritdoc />
    public bool GetPowerCableCrossSectionIsActive()
    {
        // Uses the same condition as the connector check, so both power cable fields switch on and
        // off together.
        return GetPowerConnIsActive() && Axis?.GetAlienMotor().GetPowerCableVariant() != PowerCableVariant.NONE;
    }

    /// <inheritdoc />
    public bool GetSignalConnectorIsActive()
    {
        // Active only while the signal connection is active and the signal type is anything other
        // than UseOrderNumber.
        return GetSignalConnIsActive() && Axis?.GetAlienMotor().GetSignalType() != SignalType.UseOrderNumber;
    }

    /// <inheritdoc />
    public IMotorDataProvider MotorDataProvider { get; private set; } = null!;

    /// <inheritdoc />
    public IApplicationRequirementsProvider ApplicationRequirementsProvider { get; private set; } = null!;

    /// <inheritdoc />
    public IProductArticlesController ProductArticlesController { get; private set; } = null!;

    /// <inheritdoc />
    public event EventHandler? FeatureDataChanged;

    /// <inheritdoc />
    public void Initialize()
    {
        // Axis is taken as non-null here; the id read now is reused by Deinitialize.
        DeviceId = Axis!.GetAlienMotor().Id;
        // Subscribes this controller to notification id 31000 for that motor id; the observer then
        // calls Notify.
        ChangeObserver?.Register(this, DeviceId, [31000]);

        // The providers receive this controller, so they query technology and selections live
        // instead of copying them.
        MotorDataProvider = new MotorDataProvider(DBAdapterForOtherMotors, this, Axis!.GetAlienMotor(), Globalization);
        ApplicationRequirementsProvider = new ApplicationRequirementsProvider(this, Axis!.GetAlienMotor());
        ProductArticlesController = new ProductArticlesController(Axis, ChangeObserver);

        (IControllerStrategyResult<GetAlienMotorDetailsResult>, IControllerStateMachine) result;
        // The factory returns a tuple of the details strategy and the state machine that drives
        // it; the state machine is initialized only after both are stored.
        result = DetailsControllerStrategyFactory.Create(Axis);
        GetDetailsControllerStrategy = result.Item1;
        GetDetailsControllerStateMachine = result.Item2;
        GetDetailsControllerStateMachine.Initialize();
    }

    /// <inheritdoc />
    public void Deinitialize()
    {
        // Unregisters with the id captured in Initialize, then shuts the details state machine
        // down.
        ChangeObserver?.UnRegister(this, DeviceId);

        GetDetailsControllerStateMachine.Deinitialize();
    }

    private void UpdateMyself()
    {
        // Both providers exist only after Initialize, so calling this earlier would hit their
        // null! defaults.
        MotorDataProvider.Update();
        ApplicationRequirementsProvider.Update();
    }

    private void NotifyListeners(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Every notification batch, whatever it contains, raises one parameterless
        // FeatureDataChanged event.
        NotifyFeatureChanges();
    }

    private void NotifyFeatureChanges()
    {
        FeatureDataChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <inheritdoc />
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // The refresh runs before the event, so handlers of FeatureDataChanged see current
        // provider values.
        UpdateMyself();
        NotifyListeners(notifications);
    }

    /// <summary>
    /// Explicit interface implementation returning the runtime type from object.GetType, so the
    /// observer sees AlienMotorController or a subclass.
    /// </summary>
    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
