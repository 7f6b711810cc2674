using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Pro;

/// <summary>
/// Same shape as the ET200AL device. Interface modules come through the inherited
/// PluggedInterfaceModules.
/// </summary>
internal interface IEt200ProDevice : IDeviceWithInterfaceModule, IBusinessObject
{
    /// <summary>
    ///     The modules plugged into this device.
    ///     Equivalent to <see cref="Racks" /> -> all <see cref="IRack.PluggedModules" />.
    /// </summary>
    IEnumerable<IPluggedModule> PluggedModules { get; }
}
