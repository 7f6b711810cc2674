/*
 * Manages the 24 V DC interface types of one module. Has and Needs query by type, Enable returns
 * the interface it switches on for a type, and Disable turns that type off.
 */
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;

public interface IDc24VoltInterfaceSet
{
    bool Has(Dc24VoltInterfaceType ofType);

    bool Needs(Dc24VoltInterfaceType interfaceType);

    IDc24VoltInterface Enable(Dc24VoltInterfaceType interfaceType);

    void Disable(Dc24VoltInterfaceType interfaceType);
}
