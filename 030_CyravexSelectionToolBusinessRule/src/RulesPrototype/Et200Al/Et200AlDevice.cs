/*
 * Exposes a device's rack-plugged modules to the rules prototype, with a cached, filtered view of
 * its interface modules.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.Business.SelectionTool.Model;
using Module = Cyravex.Business.SelectionTool.Model.Module;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Al
{
    internal class Et200AlDevice : DeviceBase, IEt200AlDevice, IDeviceWithInterfaceModule
    {
        /// <summary>
        /// Null until PluggedInterfaceModules is first read; the list built then is returned on
        /// every later read.
        /// </summary>
        private IReadOnlyList<IPluggedModule>? _interfaceModules;
        public Et200AlDevice(Device device, IRuleEngineServiceWrapper ruleEngineServiceWrapper)
            : base(device, ruleEngineServiceWrapper)
        {
        }

        /// <summary>
        /// Keeps rack modules whose Mlfb is in the "Interfacemodule" article group, and ToList
        /// fixes the cached result.
        /// </summary>
        public IReadOnlyList<IPluggedModule> PluggedInterfaceModules => _interfaceModules ??= Device.GetArticlesPluggedInRacks<Module>(SolutionGraph)
            .Where(iM => ProductService.IsMemberOfArticleGroup(iM.Mlfb, "Interfacemodule"))
            .Select(ToPluggedModule)
            .ToList();

        /// <summary>
        /// Unfiltered and uncached, so every read queries the racks again.
        /// </summary>
        public IEnumerable<IPluggedModule> PluggedModules => Device.GetArticlesAllPluggedInRacks<Module>(SolutionGraph).Select(ToPluggedModule);
    }
}
