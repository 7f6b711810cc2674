// The motor module's repair-configuration factory under the contract 190 registers and resolves it by; missing from the first commit.
using Desktop.Common.UI.Backend.Controller;

namespace Desktop.Converter.UI.Backend.MotorModule.Controllers;

public interface IRepairMotorModuleConfigControllerFactory : IRepairConfigControllerFactory
{
}
