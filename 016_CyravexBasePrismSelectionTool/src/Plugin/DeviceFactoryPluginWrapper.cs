/*
 * Adapts one plugin device type to the device-factory plugin interface and reports that type's id
 * as its only supported device type. When asked for a factory, it wraps the plugin's own device
 * factory over the solution graph's accessor services. Otherwise it falls back to the default
 * device factory, built from services fetched through the global service locator.
 */
using System.Collections.Generic;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Base.Services;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    public class DeviceFactoryPluginWrapper : IDeviceFactoryPlugin
    {
        private readonly PluginDeviceType _deviceType;

        public DeviceFactoryPluginWrapper(PluginDeviceType deviceType) 
        {
            _deviceType = deviceType;
        }

        public IEnumerable<string> SupportedDeviceTypes => _deviceType.GetId().Yield();

        public Business.SelectionTool.Services.IDeviceFactory GetDeviceFactory(ISolutionGraph solutionGraph, string deviceType)
        {
            // A null factory from the plugin selects the default factory, which receives the
            // requested deviceType argument rather than the plugin's id.
            var factory = _deviceType.CreateDeviceFactory();

            if (factory != null)
            {
                var graphServices = PrismGraphAccessorServices.Create(solutionGraph);

                return new DeviceFactoryWrapper(graphServices, factory);
            }
            else
            {
                var localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
                var accessoryTypeService = ServiceLocator.Current.GetInstance<IAccessoryTypeService>();
                var productService = ServiceLocator.Current.GetInstance<IProductService>();

                return  new DefaultDeviceFactory(localeAppComponent, accessoryTypeService, productService, solutionGraph, deviceType, false);
            }
        }
    }
}
