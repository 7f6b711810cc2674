/*
 * Holds the maximum current one consumer interface draws, fetched once from the calculation
 * service at construction and converted to amperes so it can be compared with a provider's output
 * current.
 */
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;

class Dc24VoltConsumer : IDc24VoltConsumer
{
    public Dc24VoltConsumer(NetworkInterface consumerInterface, RuleEngineServiceWrapper services)
    {
        CurrentMax = services.Dc24VoltCalculationService.GetCurrentConsumptionMax(services.SolutionGraph, consumerInterface).As(Unit.Ampere);
    }

    public ValueWithUnit CurrentMax { get; }
}
