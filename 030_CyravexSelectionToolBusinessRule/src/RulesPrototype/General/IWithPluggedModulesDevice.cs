/*
 * A device with racks in a read-only list and all its plugged modules as one sequence; the ET200SP
 * base, ET200SP HA and ET200BL interfaces build on it.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

internal interface IWithPluggedModulesDevice : IBusinessObject
{
    IReadOnlyList<IRack> Racks { get; }

    IEnumerable<IPluggedModule> PluggedModules { get; }
}
