/*
 * Null-object interface set: it has and needs nothing, Enable returns a NullDc24VoltInterface
 * without creating anything, and Disable does nothing, so callers need no null checks.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;

class NullDc24VoltInterfaceSet : IDc24VoltInterfaceSet
{
    public bool Has(Dc24VoltInterfaceType ofType) => false;

    public bool Needs(Dc24VoltInterfaceType interfaceType) => false;

    public IDc24VoltInterface Enable(Dc24VoltInterfaceType interfaceType)
    {
        return new NullDc24VoltInterface();
    }

    public void Disable(Dc24VoltInterfaceType interfaceType)
    {
    }
}
