/*
 * Base contract for per-device-type rules: which article represents the device, whether prices
 * show, and whether the strategy applies to a given device.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.PropertyGrid;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;

public abstract class DevicePropertiesStrategy
{
    public abstract Article GetMainArticle(ISolutionGraph graph, Device device);
    public abstract bool DisplayPrices(ISolutionGraph graph, Device device);
    public abstract bool IsSuitableFor(Device device);

    /// <summary>
    /// Allows every change unless overridden; none of the strategies shown here override it.
    /// </summary>
    public virtual bool CanChangeProperty(Device device, string key, string newValue)
    {
        return true;
    }
}
