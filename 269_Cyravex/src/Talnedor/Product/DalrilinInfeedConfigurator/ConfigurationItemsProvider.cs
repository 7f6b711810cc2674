/*
 * Produces the configurator items for a device by wrapping it with the solution graph in a
 * DeviceWrapper and delegating to DeviceWrapperConfigurationItemProvider, which groups the
 * device's articles. A new wrapper and provider are built on every call, so no state is kept
 * between devices.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator
{
    internal class ConfigurationItemsProvider : IConfigurationItemsProvider
    {
        private readonly IGroupService _groupService;
        private readonly ISolutionGraph _solutionGraph;

        public ConfigurationItemsProvider(ISolutionGraph solutionGraph, IGroupService groupService)
        {
            _groupService = groupService;
            _solutionGraph = solutionGraph;
        }

        public IEnumerable<IConfigurationItem> GetConfigurationItems(Device device)
        {
            var provider = new DeviceWrapperConfigurationItemProvider(_groupService, new DeviceWrapper(device, _solutionGraph));

            return provider.GetConfigurationItems();
        }
    }
}
