/*
 * Creates an ISelectedLinearMotorFactorsController for the axis passed to Create.
 */
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

public interface ISelectedLinearMotorFactorsControllerFactory
{
    ISelectedLinearMotorFactorsController Create(IAxis axis);
}
