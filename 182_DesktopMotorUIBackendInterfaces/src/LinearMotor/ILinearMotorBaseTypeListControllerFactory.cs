/*
 * Creates an ILinearMotorBaseTypeListController for the axis passed to Create.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

public interface ILinearMotorBaseTypeListControllerFactory
{
    ILinearMotorBaseTypeListController Create(IAxis axis);
}
