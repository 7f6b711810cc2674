// Factory of the repair controller of a linear motor, as 190's DependencyBuilder registers and its configuration module resolves it.
using Desktop.Common.UI.Backend.Controller;

namespace Desktop.Motor.UI.Backend.LinearMotor;

public interface IRepairLinearMotorConfigControllerFactory : IRepairConfigControllerFactory
{
}
