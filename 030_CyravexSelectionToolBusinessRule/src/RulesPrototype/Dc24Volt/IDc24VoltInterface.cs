/*
 * A single 24 V DC interface, identified only by its Dc24VoltInterfaceType.
 */
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;

public interface IDc24VoltInterface
{
    Dc24VoltInterfaceType Type { get; }
}
