/*
 * Supplies the group-drive validation with its input and stores its output on one axis. Once
 * RegisterForEvents subscribes it to a fixed set of notification codes for the axis, any matching
 * notification raises InputChanged. The caller can then read fresh input through GetInputData,
 * which gathers the selected motor series, the motor count, the group-drive flag and the mounting
 * type from the axis settings. Results and validation states are written to, and removed from, the
 * axis portfolio settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;

using Shared.Axis.ApplicationServices.VS_ValidateGroupDrive;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;

namespace Desktop.Axis.Infrastructure.Broker.ValidateGroupDriveBroker;

[ExcludeFromCodeCoverage]
public class ValidateGroupDriveBrokerStrategy : IBrokerStrategy<ValidateGroupDriveInput, ValidateGroupDriveResult>, IChangeNotifiable
{
    /// <summary>
    /// Notification codes watched on the axis id; the set is fixed and is registered once in
    /// RegisterForEvents.
    /// </summary>
    private readonly HashSet<int> _axisRelatedNotifications = new()
    {
        20111,
        20105,
        20104,
        60600,
        60601
    };

    private readonly IAxis _axis;
    private readonly IChangeObserver _changeObserver;

    public event EventHandler InputChanged;

    public ValidateGroupDriveBrokerStrategy(IAxis axis, IChangeObserver changeObserver)
    {
        _axis = axis;
        _changeObserver = changeObserver;
    }

    public void RegisterForEvents()
    {
        _changeObserver.Register(this, _axis.Id, _axisRelatedNotifications);
    }

    public void UnregisterFromEvents()
    {
        _changeObserver.UnRegisterAll(this);
    }

    /// <summary>
    /// The notification contents are ignored: any delivered set raises InputChanged once, with
    /// empty event args.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    public ValidateGroupDriveInput GetInputData()
    {
        var selectedMotorSeries = _axis.GetPortfolioSettings().GetSelectedMotorSeriesFromPortfolioSelection();

        int numberofMotors = _axis.GetLoadDistributionSettings().GetNumberOfMotors();
        bool groupDriveSelection = _axis.GetLoadDistributionSettings().GetGroupDriveSelection();
        var mountingType = _axis.GetPortfolioSettings().GetPortfolioFcMounting();
        // The motor series are copied into an array, so the input holds a snapshot rather than a
        // live sequence.
        return new(selectedMotorSeries.ToArray(), numberofMotors, groupDriveSelection, mountingType);
    }

    public bool IsCalculationNecessary()
    {
        return _axis is not null;
    }

    public ValidationState GetStateOfInputs()
    {
        // Inputs are always reported as Done, so no upstream validation state is checked here.
        return ValidationState.Done;
    }

    public void SetValidationResult(ValidateGroupDriveResult result)
    {
        _axis.GetPortfolioSettings().SetValidationResultForGroupDrive(result);
    }

    public void DeleteValidationResult()
    {
        _axis.GetPortfolioSettings().DeleteValidationResultForGroupDrive();
    }

    public void SetValidationState(ValidationState validationState)
    {
        _axis.GetPortfolioSettings().SetValidationStateForGroupDrive(validationState);
    }

    public void DeleteValidationState()
    {
        _axis.GetPortfolioSettings().DeleteValidationStateForGroupDrive();
    }
}
