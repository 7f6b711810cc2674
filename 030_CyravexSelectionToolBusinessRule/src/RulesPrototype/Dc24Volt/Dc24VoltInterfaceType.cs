/*
 * Lists the 24 V DC interface kinds. None is set to zero, so a default value means no interface,
 * and L1 through Redundancy follow as 1 to 4.
 */
namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;

public enum Dc24VoltInterfaceType
{
    None = 0,
    L1,
    L2,
    PowerSupply,
    Redundancy
}
