// Strategy interface of the motor module's 24 V consumers request (the controller and 190's module hold it); missing from the first commit.
using Desktop.Common.UI.Backend.Controller;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleConsumers;

namespace Desktop.Converter.UI.Backend.MotorModule.ControllerStrategies;

public interface IMotorModuleConsumptionPropertiesControllerStrategy
    : IControllerStrategyWithResult<GetMotorModuleConsumersInput, GetMotorModuleConsumersResult>
{
}
