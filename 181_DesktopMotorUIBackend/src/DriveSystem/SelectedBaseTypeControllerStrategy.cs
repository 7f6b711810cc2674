/*
 * Backs the selected base type of a drive system. It requests drive-system details and exposes
 * availability flags taken from the result. GetInputData builds the details input with fixed flags
 * and without a braking-resistor factory, a default-factors service or an explicit data id. Axis
 * notifications are subscribed through the change observer. Drive-system creation or removal moves
 * the motor event hooks to the axis's current motor, and load creation or removal is handed to the
 * base class. When the product is missing from the database, CreateAlternativeResult builds a
 * not-available result from the last result's data id and the motor's selected base-type product
 * family and stores it as the current result. DeleteSelectedBaseType removes the selected drive
 * system from the motor.
 */
#nullable enable

using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Backend.DriveSystem;

/// <inheritdoc />
/// <summary><seealso cref="Desktop.Motor.UI.Backend.DriveSystem"/></summary>
public class SelectedBaseTypeControllerStrategy : AbstractSelectedBaseTypeControllerStrategy<
    GetDriveSystemDetailsInput, GetDriveSystemDetailsResult>
{
    public IConverterDataProviderForDriveSystemFactory ConverterDataProviderForDriveSystemFactory { get; }

    public ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get; }

    public IAxisDataForMotorFactory AxisDataForMotorFactory { get; }

    /// <summary>
    /// Besides the details-strategy set, this adds GearedMotorCalculatedGearheadChanged; only the
    /// created-or-removed ids are checked in HandleAxisChanges.
    /// </summary>
    private readonly HashSet<int> _axisNotifications = new()
    {
        (int)AxisNotifications.DriveSystemCreatedOrRemoved,
        (int)AxisNotifications.GearedMotorCalculatedGearheadChanged,
        (int)AxisNotifications.LoadCreatedOrRemoved,
        (int)AxisNotifications.GearConfigurationInvalid,
        (int)AxisNotifications.GearDirectionInvalid
    };

    public SelectedBaseTypeControllerStrategy(
        IConverterDataProviderForDriveSystemFactory converterDataProviderForDriveSystemFactory,
        IConfigurationResultsProviderFactory configResultsProviderFactory,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
        IAxisDataForMotorFactory axisDataForMotorFactory, IAxis axis, IChangeObserver changeObserver) : base(
        axis, changeObserver, configResultsProviderFactory)
    {
        ConverterDataProviderForDriveSystemFactory = converterDataProviderForDriveSystemFactory;
        LoadDataProviderFactory = loadDataProviderFactory;
        AxisDataForMotorFactory = axisDataForMotorFactory;
    }

    public override bool IsProductAvailableInDatabase => Result?.IsProductAvailableInDatabase ?? false;

    public override bool IsDataIdAvailableOnResult => Result?.MotorProductDataId is not null;

    public override GetDriveSystemDetailsInput GetInputData()
    {
        // Both flags are fixed to true, and the braking-resistor factory and the default-factors
        // service are null.
        var inputDataFactory = new GetDriveSystemDetailsInputFactory(
            Axis,
            ReadOnlyMotor,
            true,
            true,
            null,
            ConverterDataProviderForDriveSystemFactory,
            ConfigResultsProviderFactory,
            LoadDataProviderFactory,
            AxisDataForMotorFactory,
            null);

        // No data id is passed, unlike DriveSystemDetailsViewControllerStrategy, which passes its
        // stored id.
        return inputDataFactory.GetInputData();
    }

    public override void RegisterForAxisEvents()
    {
        ChangeObserver.Register(this, Axis!.Id, _axisNotifications);
    }

    public override void UnRegisterForAxisEvents()
    {
        ChangeObserver.UnRegister(this, Axis!.Id);
    }

    public void OnDriveSystemCreatedOrRemoved()
    {
        // Unregisters first so motor hooks are not left on a motor that was just removed or
        // replaced.
        UnRegisterFromMotorEvents();
        RegisterForMotorEvents(Axis.GetMotor());
    }

    protected override GetDriveSystemDetailsResult CreateAlternativeResult()
    {
        // Reads the data id from the current _result, so a result must already exist when this
        // runs.
        var driveSystemDetails = GetDriveSystemDetailsResult.ProductNotAvailableInDatabaseResult(
            _result.MotorProductDataId, ReadOnlyMotor.GetSelectedBaseTypeProductFamily());

        // The assignment also replaces the stored result, so later reads of Result see the
        // not-available version.
        return _result = driveSystemDetails;
    }

    public override void DeleteSelectedBaseType()
    {
        // Assumes the axis holds a motor.
        Axis.GetMotor().DeleteSelectedDriveSystem();
    }

    /// <summary>
    /// Handles changes in the Axis such as the creation or removal of motors.
    /// </summary>
    /// <param name="occurredNotifications">The set of changes occurred for the Axis.</param>
    protected override void HandleAxisChanges(OccurredNotifications? occurredNotifications)
    {
        // A null argument is ignored; both checks run, drive system first.
        if (occurredNotifications == null)
        {
            return;
        }

        if (occurredNotifications.GetNotificationIds().Contains((int)AxisNotifications.DriveSystemCreatedOrRemoved))
        {
            OnDriveSystemCreatedOrRemoved();
        }

        if (occurredNotifications.GetNotificationIds().Contains((int)AxisNotifications.LoadCreatedOrRemoved))
        {
            OnLoadCreatedOrRemoved();
        }
    }
}
