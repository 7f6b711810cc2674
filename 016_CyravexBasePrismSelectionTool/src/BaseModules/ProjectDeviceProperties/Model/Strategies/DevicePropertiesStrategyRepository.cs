/*
 * Picks the properties strategy for a device by asking the listed strategies in registration
 * order. The first one whose IsSuitableFor returns true is used, and the default strategy is used
 * when none match.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;

public class DevicePropertiesStrategyRepository : IDevicePropertiesStrategyRepository
{
    private readonly DevicePropertiesStrategy _defaultStrategy;
    private readonly List<DevicePropertiesStrategy> _strategies = new List<DevicePropertiesStrategy>();

    public DevicePropertiesStrategyRepository(IProductService productService)
    {
        // The default is kept out of the list because its IsSuitableFor accepts every device and
        // would shadow any strategy after it.
        _defaultStrategy = new DefaultDevicePropertiesStrategy(productService);
        _strategies.Add(new IdentReaderDevicePropertiesStrategy(productService));
        _strategies.Add(new PowerSupplyDevicePropertiesStrategy(productService));
        _strategies.Add(new SimaticModbusSoftwareDevicePropertiesStrategy());
        _strategies.Add(new HiddenPriceDevicePropertiesStrategy(productService));
        _strategies.Add(new Sentron5TyPropertiesStrategy());
    }

    /// <summary>
    /// Appended strategies are consulted only after the five built-in ones, so they cannot take
    /// over a device type those already claim.
    /// </summary>
    public void AddStrategy(DevicePropertiesStrategy selectionStrategy)
    {
        _strategies.Add(selectionStrategy);
    }

    public DevicePropertiesStrategy For(Device device)
    {
        return _strategies.FirstOrDefault(s => s.IsSuitableFor(device)) ?? _defaultStrategy;
    }
}
