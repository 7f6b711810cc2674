// The strategy of the 24 V consumer-group controller, as 190's configurator module and 116's controller use it (missing from the first commit).
using Desktop.Common.UI.Backend.Controller;
using Shared.CE.ApplicationServices.SS_ConsumerGroupConsumptions;

namespace Desktop.CE.UI.Backend.ControlElectronicsControllers
{
    public interface IConsumerGroupsForCe24VControllerStrategy
        : IControllerStrategyWithResult<ConsumerGroupConsumptionsInput, ConsumerGroupConsumptionsResult>
    {
    }
}
