/*
 * Holds device properties strategies: AddStrategy registers one, and For returns the strategy for
 * a given device.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies
{
    public interface IDevicePropertiesStrategyRepository
    {
        void AddStrategy(DevicePropertiesStrategy selectionStrategy);

        DevicePropertiesStrategy For(Device device);
    }
}
