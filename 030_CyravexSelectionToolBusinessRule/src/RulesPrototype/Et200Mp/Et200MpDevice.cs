/*
 * Wraps a model Device for Et200Mp rules and exposes its properties, its racks and the modules
 * plugged into those racks through rule-facing interfaces. Each member is recomputed on every
 * access. DeviceProperties builds a new wrapper each time. Racks and PluggedModules query the
 * solution graph inherited from DeviceBase and convert what they find with the base ToRack and
 * ToPluggedModule helpers.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.RulePrototype;
using Module = Cyravex.Business.SelectionTool.Model.Module;
using DeviceProperties = Cyravex.Business.SelectionTool.RulePrototype.DeviceProperties;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Mp
{
    /// <inheritdoc cref="IEt200MpDevice"/>
    internal class Et200MpDevice : DeviceBase, IEt200MpDevice
    {
        private readonly Device _device;

        public Et200MpDevice(Device device, IRuleEngineServiceWrapper ruleEngineServiceWrapper) : base(device, ruleEngineServiceWrapper)
        {
            // The same device also goes to the base constructor; this copy is the starting point
            // for the graph lookups below.
            _device = device;
        }

        /// <inheritdoc cref="IEt200MpDevice.DeviceProperties"/>
        public IDeviceProperties DeviceProperties => new DeviceProperties(_device);

        /// <inheritdoc cref="IEt200MpDevice.IsPropertyTrue"/>
        public bool IsPropertyTrue(string propertyKey)
        {
            // Reads the raw value by key and leaves the truth test to IsTruthy, so how missing or
            // non-boolean values count is decided there.
            return _device.GetProperty(propertyKey).IsTruthy();
        }

        /// <inheritdoc cref="IWithPluggedModulesDevice.Racks"/>
        public IReadOnlyList<IRack> Racks => SolutionGraph.GetRacks(_device).Select(ToRack).ToList();

        /// <inheritdoc cref="IWithPluggedModulesDevice.PluggedModules"/>
        public IEnumerable<IPluggedModule> PluggedModules => _device.GetArticlesAllPluggedInRacks<Module>(SolutionGraph).Select(ToPluggedModule);

    }
}
