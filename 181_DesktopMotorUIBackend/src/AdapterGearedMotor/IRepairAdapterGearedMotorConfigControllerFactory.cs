// Factory of the repair controller of an adapter-geared motor, as 190's DependencyBuilder registers and its configuration module resolves it.
using Desktop.Common.UI.Backend.Controller;

namespace Desktop.Motor.UI.Backend.AdapterGearedMotor;

public interface IRepairAdapterGearedMotorConfigControllerFactory : IRepairConfigControllerFactory
{
}
