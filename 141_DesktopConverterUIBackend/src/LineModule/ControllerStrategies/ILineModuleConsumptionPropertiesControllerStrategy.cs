// Strategy interface of the line module's 24 V consumers request (the controller and 190's module hold it); missing from the first commit.
using Desktop.Common.UI.Backend.Controller;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleConsumers;

namespace Desktop.Converter.UI.Backend.LineModule.ControllerStrategies;

public interface ILineModuleConsumptionPropertiesControllerStrategy
    : IControllerStrategyWithResult<GetLineModuleConsumersInput, GetLineModuleConsumersResult>
{
}
