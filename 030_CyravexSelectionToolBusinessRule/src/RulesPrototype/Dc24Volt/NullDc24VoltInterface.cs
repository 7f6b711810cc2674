/*
 * Null object for an absent 24 V interface; its type is always None.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;

class NullDc24VoltInterface : IDc24VoltInterface
{
    public Dc24VoltInterfaceType Type => Dc24VoltInterfaceType.None;
}
