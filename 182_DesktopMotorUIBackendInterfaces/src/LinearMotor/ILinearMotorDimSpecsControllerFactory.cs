/*
 * Creates an ILinearMotorDimSpecsController for the axis passed to Create.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

public interface ILinearMotorDimSpecsControllerFactory
{
    ILinearMotorDimSpecsController Create(IAxis axis);
}
