using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Al;

/// <summary>
/// Interface modules come through the inherited PluggedInterfaceModules, which is a list, unlike
/// PluggedModules.
/// </summary>
internal interface IEt200AlDevice : IDeviceWithInterfaceModule, IBusinessObject
{
    /// <summary>
    ///     The modules plugged into this device.
    ///     Equivalent to <see cref="Racks" /> -> all <see cref="IRack.PluggedModules" />.
    /// </summary>
    IEnumerable<IPluggedModule> PluggedModules { get; }
}
