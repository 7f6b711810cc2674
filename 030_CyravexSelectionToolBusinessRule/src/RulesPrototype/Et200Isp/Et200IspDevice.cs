/*
 * Exposes a rack device's plugged interface modules, its racks and two redundancy flags read from
 * its key values, building both lists lazily from the shared solution graph.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;
using Module = Cyravex.Business.SelectionTool.Model.Module;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Isp
{
    internal class Et200IspDevice : DeviceBase, IEt200IspDevice, IDeviceWithInterfaceModule
    {
        /// <summary>
        /// Both caches stay null until first read, then are filled once and never recomputed, so
        /// later solution graph changes are not reflected.
        /// </summary>
        private IReadOnlyList<IPluggedModule> _interfaceModules;
        private IReadOnlyList<IRack> _racks;

        public Et200IspDevice(
            Device device, IRuleEngineServiceWrapper ruleEngineServiceWrapper)
            : base(device, ruleEngineServiceWrapper)
        {
        }

        /// <summary>
        /// Keeps only Module articles in the device's racks whose Mlfb belongs to the
        /// Interfacemodule article group.
        /// </summary>
        public IReadOnlyList<IPluggedModule> PluggedInterfaceModules =>
            _interfaceModules ??= Device.GetArticlesPluggedInRacks<Module>(SolutionGraph)
                .Where(iM => ProductService.IsMemberOfArticleGroup(iM.Mlfb, "Interfacemodule"))
                .Select(ToPluggedModule).ToList();

        public IReadOnlyList<IRack> Racks =>
            _racks ??= SolutionGraph.GetRacks(Device).Select(ToRack).ToList();

        public string DeviceId => Device.Id;
        /// <summary>
        /// Each flag is read by its exact key name.
        /// </summary>
        public bool RedundantPowerSupply => Device.GetKeyValueAsBool("RedundantPowerSupply");
        public bool RedundantInterfaceModule => Device.GetKeyValueAsBool("RedundantInterfacemodule");
    }
}
