/*
 * A consumer on a 24 V DC circuit, reduced to its maximum current as a value with a unit.
 */
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;

internal interface IDc24VoltConsumer
{
    ValueWithUnit CurrentMax { get; }
}
