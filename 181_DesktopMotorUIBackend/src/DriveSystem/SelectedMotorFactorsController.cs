/*
 * Sets the base-load speed factor for the simple selection of a drive system and derives the
 * matching base-load torque factor. The work is done only when a motor is selected and the new
 * speed differs from the stored one. The torque-factor service is asked for the torque factor, and
 * the current base-load work load serves as fallback if the request throws. The torque factor is
 * clamped to the range 0 to 50. When OverloadChangeableSelector is false, the overload values are
 * made equal to the new base-load values. The new factors are then written back to the motor.
 */
#nullable enable

using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelectionOfDriveSystems;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Desktop.Motor.UI.Backend.DriveSystem;

/// <inheritdoc />
/// <summary><seealso cref="Desktop.Motor.UI.Backend.DriveSystem"/></summary>
public class SelectedMotorFactorsController : AbstractSelectedMotorFactorsController<IServiceBase<
    GetTorqueFactorForSimpleSelectionOfDriveSystemsInput, GetTorqueFactorForSimpleSelectionOfDriveSystemsResult>>
{
    /// <summary>
    /// Needed only to build the torque-factor service input.
    /// </summary>
    private IAxisDataForMotorFactory AxisDataForMotorFactory { get; }

    public SelectedMotorFactorsController(IAxis axis, IChangeObserver changeObserver,
        IServiceBase<GetTorqueFactorForSimpleSelectionOfDriveSystemsInput,
            GetTorqueFactorForSimpleSelectionOfDriveSystemsResult> getTorqueFactorService,
        IAxisDataForMotorFactory axisDataForMotorFactory) : base(
        axis, changeObserver, getTorqueFactorService)
    {
        AxisDataForMotorFactory = axisDataForMotorFactory;
    }

    public override void SetBaseloadSpeedAndAdjustTorqueFactor(SZDouble factor)
    {
        var loadFactorsForSimpleSelection = Motor.GetLoadFactorsForSimpleSelection();
        // An equal speed, as judged by Compare.Double.IsEqual, leaves the motor untouched and
        // calls no service.
        if (IsMotorSelected() && !Compare.Double.IsEqual(factor, loadFactorsForSimpleSelection.BaseloadWorkSpeed))
        {
            // Fallback that keeps the current base-load work load if the request below throws.
            GetTorqueFactorForSimpleSelectionOfDriveSystemsResult getTorqueFactorResult =
                new(loadFactorsForSimpleSelection.BaseloadWorkLoad.Value);
            // The input uses the new speed, the selected base-type data id and the axis.
            var serviceInput = GetTorqueFactorForSimpleSelectionInputFactory.GetInputDataOfDriveSystem(factor.Value,
                Motor.GetSelectedBaseTypeDataId(), AxisDataForMotorFactory, Axis);

            try
            {
                // Any exception is swallowed and leaves the fallback in place.
                getTorqueFactorResult = GetWorkLoadService.RequestSync(serviceInput);
            }
            catch
            {
                // ignored
            }

            // Clamping example: a returned factor of -3 becomes 0 and 62 becomes 50, while 20
            // stays 20.
            if (getTorqueFactorResult.BaseLoadTorqueFactor < 0)
            {
                getTorqueFactorResult = new GetTorqueFactorForSimpleSelectionOfDriveSystemsResult(0);
            }

            if (getTorqueFactorResult.BaseLoadTorqueFactor > 50)
            {
                getTorqueFactorResult = new GetTorqueFactorForSimpleSelectionOfDriveSystemsResult(50);
            }

            // By default the overload speed and load are kept from the current factors.
            var newLoadFactorsForSimpleSelection = new LoadFactorsForSimpleSelection(factor,
                new SZDouble(getTorqueFactorResult.BaseLoadTorqueFactor),
                loadFactorsForSimpleSelection.OverloadWorkSpeed,
                loadFactorsForSimpleSelection.OverloadWorkLoad);

            // When overload is not changeable, overload speed and load copy the new base-load
            // speed and clamped torque factor, so with factor 1.2 and torque 20 all four values
            // become 1.2, 20, 1.2, 20.
            if (!OverloadChangeableSelector)
            {
                newLoadFactorsForSimpleSelection = new LoadFactorsForSimpleSelection(factor,
                    new SZDouble(getTorqueFactorResult.BaseLoadTorqueFactor),
                    factor,
                    new SZDouble(getTorqueFactorResult.BaseLoadTorqueFactor));
            }

            // One write that replaces all four factors on the motor.
            Motor.SetLoadFactorsForSimpleSelection(newLoadFactorsForSimpleSelection);
        }
    }
}
