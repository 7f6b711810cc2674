/*
 * Lets rules read a model Device's modules: Modules asks the base-class SolutionGraph for every
 * Module article of the device and turns each into an IModule through SolutionAdapter.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Module = Cyravex.Business.SelectionTool.Model.Module;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.S7Logo;

internal class S7LogoDevice : DeviceBase, IS7LogoDevice
{
    private readonly Device _device;

    public S7LogoDevice(Device device, IRuleEngineServiceWrapper ruleEngineServiceWrapper) : base(device, ruleEngineServiceWrapper)
    {
        _device = device;
    }

    /// <summary>
    /// Deferred LINQ, so the graph is queried again each time the sequence is enumerated; a device
    /// without Module articles gives an empty sequence.
    /// </summary>
    public IEnumerable<IModule> Modules => _device.GetArticlesAll<Module>(SolutionGraph).Select(GetModule);

    private IModule GetModule(Module module)
    {
        return SolutionAdapter.CreateModule(module);
    }
}
