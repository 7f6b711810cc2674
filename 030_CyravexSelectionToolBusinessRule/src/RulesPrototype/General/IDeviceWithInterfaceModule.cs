using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

/// <summary>
/// Interface modules appear as plugged modules, so their accessories are read per module through
/// Accessories.
/// </summary>
internal interface IDeviceWithInterfaceModule : IBusinessObject
{
    /// <summary>
    ///     Interface modules plugged into this device.
    ///     IM-related accessories are counted by the IM ISet <see cref="IPluggedModule.Accessories" />, by default there would
    ///     be none.
    /// </summary>
    IReadOnlyList<IPluggedModule> PluggedInterfaceModules { get; }
}
