using Desktop.Common.UI.Backend.Controller;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.DCLink.ApplicationServices.DcLink24V.SS_Get24VConsumerGroups;

namespace Desktop.DCLink.UI.Backend.ControlSupplyModule
{
    /// <summary>
    /// Strategy of the 24 V consumer-group lookup of one control supply module.
    /// </summary>
    public interface ICsmConsumerGroupsControllerStrategy : IControllerStrategyWithResult<Get24VConsumerGroupsInput, Get24VConsumerGroupsResult>, IChangeNotifiable
    {
    }
}
