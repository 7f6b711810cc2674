/*
 * Wraps a model Device for Et200Pro rules and exposes its interface modules and its rack-plugged
 * modules as plugged-module wrappers. Both lists come from the inherited solution graph through
 * ToPluggedModule. The interface modules are cached on first read, while PluggedModules queries
 * the graph again on every access.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Module = Cyravex.Business.SelectionTool.Model.Module;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Pro
{
    /// <inheritdoc cref="IEt200ProDevice"/>
    internal sealed class Et200ProDevice : DeviceBase, IEt200ProDevice
    {
        private readonly Device _device;

        public Et200ProDevice(Device device, IRuleEngineServiceWrapper ruleEngineServiceWrapper) : base(device, ruleEngineServiceWrapper)
        {
            _device = device;
        }

        /// <summary>
        /// Filled on the first read of PluggedInterfaceModules and reused afterwards, so graph
        /// changes made later are not seen by this instance.
        /// </summary>
        private IReadOnlyList<IPluggedModule> _interfaceModules;

        /// <summary>
        /// Unlike PluggedModules, this searches all of the device's modules with GetArticlesAll,
        /// not only those plugged in racks, and keeps those in the "Interfacemodule" article group.
        /// </summary>
        public IReadOnlyList<IPluggedModule> PluggedInterfaceModules =>
            _interfaceModules ??=_device.GetArticlesAll<Module>(SolutionGraph)
                .Where(iM => ProductService
                    .IsMemberOfArticleGroup(iM.Mlfb, "Interfacemodule"))
                .Select(ToPluggedModule).ToList();

        public IEnumerable<IPluggedModule> PluggedModules => _device.GetArticlesAllPluggedInRacks<Module>(SolutionGraph).Select(ToPluggedModule);
    }
}
