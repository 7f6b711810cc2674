/*
 * Wraps a model device as an IO-Link device for rules. It finds the module that feeds the device
 * by taking the source of its first IoLinkDevice-type connection in the solution graph. It also
 * lists the device's own modules, each wrapped through the solution adapter.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.IoLink;

internal class IoLinkDevice(Cyravex.Business.SelectionTool.Model.Device device, IRuleEngineServiceWrapper ruleEngineServiceWrapper)
    : DeviceBase(device, ruleEngineServiceWrapper), IIoLinkDevice
{
    private readonly Cyravex.Business.SelectionTool.Model.Device _device = device;

    public IModule? GetMasterModule()
    {
        // Only the first matching connection counts. If there is none, or its source is not a
        // Module, the method returns null.
        var previousModule = ConnectionHelper.GetConnections(SolutionGraph, _device, true, connection => connection.ConnectionType == "IoLinkDevice")
            .FirstOrDefault()?.Source;
        if (previousModule is Cyravex.Business.SelectionTool.Model.Module module)
        {
            return SolutionAdapter.CreateModule(module);
        }

        return null;
    }

    /// <summary>
    /// Evaluated on each access, so every enumeration wraps the modules anew.
    /// </summary>
    public IEnumerable<IModule> Modules => _device
        .GetArticlesAll<Cyravex.Business.SelectionTool.Model.Module>(SolutionGraph)
        .Select(m => SolutionAdapter.CreateModule(m));
}
