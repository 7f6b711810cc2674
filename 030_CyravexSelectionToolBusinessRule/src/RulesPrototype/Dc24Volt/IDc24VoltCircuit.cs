/*
 * Models a 24 V DC circuit as one provider feeding a set of consumers. Both sides expose
 * CurrentMax as a ValueWithUnit, so a rule can compare the provider's limit against the consumers'
 * currents.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;

internal interface IDc24VoltCircuit : IBusinessObject
{
    IEnumerable<IDc24VoltConsumer> Consumers { get; }
    IDc24VoltProvider Provider { get; }
}
