/*
 * Connects a linear-motor axis to the linear-motor validation service. It replaces the base
 * registration with its own axis id set plus the load notification handler. It builds the input
 * directly from the axis, the motor and a ServiceInputReaderFromAdapter instead of the base
 * reader. It either writes the result onto the motor or deletes the stored linear result. The base
 * receives null for the rotary load factory, so the load provider here comes from the linear
 * factory kept in _loadProviderFactory.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.LinearMotor.VS_ValidateLinearMotor;
using Shared.Motor.ApplicationServices.VS_ValidateMotor;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Desktop.Motor.Infrastructure.Broker.Common;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.Infrastructure.Broker.ValidateLinearMotor;

public class ValidateLinearMotorBrokerStrategy(IAxis axis, IChangeObserver changeObserver, ISizerGlobalization globalization,
    ISizerLogging logging, IConfigurationResultsProviderFactory configurationResultsProviderFactory,
    ILoadDataProviderForLinearMotorsFactory loadProviderFactory, IMechanicalSystemDataFactory mechanicalSystemDataFactory, ILoad4DimensioningNotificationHandlerFactory loadNotificationHandlerFactory, IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory) : AbstractMotorBroker<ValidateLinearMotorInput, ValidateLinearMotorResult>(axis, changeObserver, globalization, logging, configurationResultsProviderFactory, null, mechanicalSystemDataFactory, loadNotificationHandlerFactory, auxiliaryInterfacesFactory)
{
    /// <summary>
    /// The linear-motor load factory that GetInputData uses to build the load provider for the axis
    /// id.
    /// </summary>
    private readonly ILoadDataProviderForLinearMotorsFactory _loadProviderFactory = loadProviderFactory;

    /// <summary>
    /// The ids subscribed for the axis. Compared with the drive-system set, it adds 20005, 20014,
    /// 20017 and 20018 and leaves out 60600, 60601 and 60602.
    /// </summary>
    private readonly HashSet<int> _axisNotifications =
    [
        20005,
        20014,
        20017,
        20018,
        20101,
        20107,
        20111,
        20113,
        20120,
        60603,
        60604,
        60605,
        60606,
        60607,
    ];

    protected override bool IsMotorRelevant()
    {
        // Only an axis that has a motor and is a linear-motor axis is relevant. This excludes it
        // from the geared-motor and plain-motor strategies, which both require the axis not to be
        // linear.
        return Axis.GetMotor() != null && Axis.IsAxis4LinearMotor();
    }

    protected override void RegisterEventsOnAxis()
    {
        // Removes any earlier axis subscription before adding it again, so a repeated call starts
        // from the unsubscribed state.
        UnRegisterEventsOnAxis();
        if (Axis == null) return;
        ChangeObserver?.Register(this, Axis.Id, _axisNotifications);
        LoadNotificationHandler.Register();
    }

    protected override void UnRegisterEventsOnAxis()
    {
        if (Axis == null) return;
        ChangeObserver?.UnRegister(this, Axis.Id, _axisNotifications);
        LoadNotificationHandler.UnRegister();
    }

    public override ValidateLinearMotorInput GetInputData()
    {
        // The motor is read from the axis here, not through the Motor property. When it is null,
        // the selected linear base type id passed on is null.
        var motor = Axis.GetMotor();
        // Built directly, not through CreateReader, because the linear dimensioning specifications
        // and the motor portfolio settings are read from this reader.
        var reader = new ServiceInputReaderFromAdapter(Axis, motor);
        return new ValidateLinearMotorInput(motor?.GetSelectedLinearBaseTypeDataId(), ConfigResultsProviderFactory.CreateForLinearMotor(Axis.Id),
            _loadProviderFactory.Create(Axis.Id), reader.ReadLinearDimensioningSpecifications(), reader.ReadMotorPortfolioSettings(),
            AuxiliaryInterfacesFactory.Create(Axis), LogServiceMessage);
    }

    public override void SetValidationResult(ValidateLinearMotorResult result)
    {
        // A null result deletes the stored linear validation result instead of writing one. This
        // is the same call that DeleteValidationResult makes.
        if (result == null)
        {
            Motor?.DeleteLinearMotorValidationResult();
            return;
        }

        // Unlike the rotary setters, no motor inertia is passed for linear motors. The
        // dimensioning values are read with ?. and become null when there is no dimensioning
        // status.
        Motor?.SetLinearMotorValidationResults(result.CurrentData, result.RequiredOutputFrequency,
            result.DimensioningStatus?.Constraints, result.DimensioningStatus?.Environment,
            result.DimensioningStatus?.LoadMotor, result.DimensioningStatus?.Mains,
            result.DimensioningStatus?.PortfolioSettings, result.DimensioningStatus?.DimensioningSpecs,
            result.DimensioningStatus?.OkProductAvailableInDatabase,
            result.DimensioningStatus?.OkOperatingConditions, result.ConfigurationEngineResult,
            result.BrakingCheckResults, result.DimensioningStatus?.OkSelectedFreqConv);
    }

    public override void DeleteValidationResult()
    {
        // Uses the linear-specific delete, so it clears the same data that a null result clears.
        Motor?.DeleteLinearMotorValidationResult();
    }
}
