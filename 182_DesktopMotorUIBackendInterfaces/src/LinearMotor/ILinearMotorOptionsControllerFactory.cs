/*
 * Creates an ILinearMotorOptionsController for the axis passed to Create.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

public interface ILinearMotorOptionsControllerFactory
{
    ILinearMotorOptionsController Create(IAxis axis);
}
