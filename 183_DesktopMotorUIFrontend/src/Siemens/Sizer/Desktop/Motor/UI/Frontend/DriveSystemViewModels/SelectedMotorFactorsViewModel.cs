/*
 * Provides the motor factors view model for drive systems by handing the base class a controller
 * built from the axis, the change observer, the torque factor service and the motor axis data
 * factory.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.UI.Backend.DriveSystem;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelectionOfDriveSystems;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Frontend.DriveSystemViewModels
{
    public class SelectedMotorFactorsViewModel : AbstractSelectedMotorFactorsViewModel<IServiceBase<GetTorqueFactorForSimpleSelectionOfDriveSystemsInput, GetTorqueFactorForSimpleSelectionOfDriveSystemsResult>>
    {
        /// <summary>
        /// Passes false to the base constructor.
        /// </summary>
        public SelectedMotorFactorsViewModel(IAxis axis, IChangeObserver changeObserver,
            IServiceBase<GetTorqueFactorForSimpleSelectionOfDriveSystemsInput, GetTorqueFactorForSimpleSelectionOfDriveSystemsResult> getTorqueFactorService,
            IAxisDataForMotorFactory axisDataForMotorFactory) : base(false)
        {
            // Built once, here, and kept for the lifetime of this view model.
            FactorsController = new SelectedMotorFactorsController(axis, changeObserver, getTorqueFactorService, axisDataForMotorFactory);
        }
    }
}
