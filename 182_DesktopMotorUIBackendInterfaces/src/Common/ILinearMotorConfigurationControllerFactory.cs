/*
 * Creates the linear-motor configuration controller for the IAxis passed to Create.
 */
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.Interfaces.Common;

public interface ILinearMotorConfigurationControllerFactory
{
    ILinearMotorConfigurationController Create(IAxis axis);
}
