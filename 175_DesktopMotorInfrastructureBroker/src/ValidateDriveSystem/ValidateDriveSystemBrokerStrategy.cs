/*
 * Connects an axis that is set up as a drive system to the drive-system validation service. It
 * decides when the axis is relevant, subscribes to change notifications, builds the service input
 * from the axis and its motor, and writes the results back onto the motor. Registration happens at
 * two levels. RegisterForEvents subscribes to id 20002 and then calls the base
 * RegisterRelevantEvents. RegisterEventsOnAxis subscribes to the axis id set and the load
 * notification handler. A 20002 notification sends control to OnMotorCreatedOrRemoved.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.VS_ValidateDriveSystem;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Desktop.Motor.Infrastructure.Broker.Common;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.Infrastructure.Broker.ValidateDriveSystem;

public class ValidateDriveSystemBrokerStrategy : AbstractMotorBroker<ValidateDriveSystemInput, ValidateDriveSystemResult>
{
    /// <summary>
    /// Used only in GetInputData. When it is null, the input gets null for the braking-resistor
    /// dimensioning because of the ?. call.
    /// </summary>
    private readonly IDriveSystemBrakingResistorFactory _brakingResistorFactory;

    /// <summary>
    /// The ids subscribed for the axis in RegisterEventsOnAxis and removed again in
    /// UnRegisterEventsOnAxis. Both methods pass this same set, so adding an id here changes both.
    /// </summary>
    private readonly HashSet<int> _axisNotifications =
    [
        20101,
        20107,
        20111,
        20113,
        20120,
        60600,
        60602,
        60601,
        60603,
        60604,
        60605,
        60606,
        60607
    ];

    public ValidateDriveSystemBrokerStrategy(IAxis axis, IChangeObserver changeObserver, ISizerGlobalization globalization, 
        ISizerLogging logging, IDriveSystemBrakingResistorFactory brakingResistorFactory,
        IConfigurationResultsProviderFactory configResultsProviderFactory,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory, IMechanicalSystemDataFactory mechanicalSystemDataFactory, ILoad4DimensioningNotificationHandlerFactory loadNotificationHandlerFactory, IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory) :
        base(axis, changeObserver, globalization, logging, configResultsProviderFactory, loadDataProviderFactory, mechanicalSystemDataFactory, loadNotificationHandlerFactory, auxiliaryInterfacesFactory)
    {
        // Overwrites the base field with the single id 20002. HandleAxisExistanceChanges tests the
        // literal 20002 rather than this set, so the two must be changed together.
        _motorExistenceNotification = new HashSet<int>([20002]);
        _brakingResistorFactory = brakingResistorFactory;
    }

    protected override bool IsMotorRelevant()
    {
        // GetMotor is checked first, so IsAxis4DriveSystem is reached only when a motor exists.
        return Axis.GetMotor() != null && Axis.IsAxis4DriveSystem();
    }

    public override void RegisterForEvents()
    {
        // The 20002 subscription is made before RegisterRelevantEvents, so it is in place whatever
        // the relevant-event path does.
        ChangeObserver.Register(this, Axis.Id, _motorExistenceNotification);
        RegisterRelevantEvents();
    }

    public override void UnregisterFromEvents()
    {
        // UnRegisterAll drops this observer's 20002 subscription and its axis set in one call, so
        // it does not need UnRegisterEventsOnAxis. The load notification handler is not touched
        // here.
        ChangeObserver.UnRegisterAll(this);
    }

    protected override void HandleAxisExistanceChanges(OccurredNotifications occurredNotifications)
    {
        // A null notification batch is ignored instead of throwing on GetNotificationIds.
        if (occurredNotifications == null)
            return;

        if (occurredNotifications.GetNotificationIds().Contains(20002))
        {
            OnMotorCreatedOrRemoved();
        }
    }

    protected override void RegisterEventsOnAxis()
    {
        // Removes any earlier axis subscription before adding it again, so a repeated call starts
        // from the unsubscribed state. UnRegisterEventsOnAxis makes its own null check on Axis, so
        // it can run before the check below.
        UnRegisterEventsOnAxis();
        if (Axis == null) return;
        // ChangeObserver is null-guarded but LoadNotificationHandler is called directly.
        ChangeObserver?.Register(this, Axis.Id, _axisNotifications);
        LoadNotificationHandler.Register();
    }

    protected override void UnRegisterEventsOnAxis()
    {
        if (Axis == null) return;
        ChangeObserver?.UnRegister(this, Axis.Id, _axisNotifications);
        LoadNotificationHandler.UnRegister();
    }

    public override void SetValidationState(ValidationState validationState)
    {
        // Goes to the drive-system-specific setter on the motor. It does nothing when there is no
        // motor.
        Motor?.SetValidateDriveSystemValidationState(validationState);
    }

    public override ValidateDriveSystemInput GetInputData()
    {
        var reader = CreateReader();
        var (loadRelatedData, settings) = GetGearedLoadAndSettings(reader);
        // The motor data id comes from the reader. Load data and settings come from the same base
        // helper the geared-motor strategy uses. The configuration results provider is the
        // drive-system one for this axis id.
        return new ValidateDriveSystemInput(reader.RetrieveMotorDataId(), loadRelatedData, settings,
            AuxiliaryInterfacesFactory.Create(Axis), ConfigResultsProviderFactory.CreateForDriveSystem(Axis.Id),
            _brakingResistorFactory?.CreateDriveSystemBrakingResistorDimensioning(), LogServiceMessage);
    }

    /// <summary>
    /// The eight DimensioningStatus values are read with ?., so a result without a dimensioning
    /// status forwards nulls for all of them.
    /// </summary>
    public override void SetValidationResult(ValidateDriveSystemResult result)
    {
        // The gearbox category is always Komplett (complete drive system) for drive systems and is not taken from the result.
        // Motor and inverter configuration results are stored separately.
        Motor?.SetValidationResults(result.SumOfMotorInertia, result.RequiredOutputFrequency,
            result.DimensioningStatus?.Constraints, result.DimensioningStatus?.Environment,
            result.DimensioningStatus?.LoadMotor, result.DimensioningStatus?.Mains,
            result.DimensioningStatus?.PortfolioSettings, result.DimensioningStatus?.DimensioningSpecs,
            result.DimensioningStatus?.OkProductAvailableInDatabase, result.DimensioningStatus?.OkOperatingConditions,
            result.GearBoxDimensioningStatus, result.GearboxFitsMotor, result.OkServiceFactor,
            Shared.Common.DomainModel.Commons.Enums.GearboxCategory.Komplett,
            result.ConfigurationEngineResultMotor, result.ConfigurationEngineResultInverter,
            result.ElectricalBrakingCheckResults, result.MechanicalBrakeCheckStatus,
            result.BrakingResistorCheckStatus);
    }
}
