/*
 * An ET200SP HA load group, reduced to its modules in a read-only list.
 */
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;

internal interface IEt200SpHaLoadGroup
{
    IReadOnlyList<IModule> Modules { get; }
}
