/*
 * Builds a model of one 24 V network from the solution graph. The calculation service sorts each
 * interface of the network into either the power-supplying provider or a consumer. Equality and
 * hashing both rest on the wrapped network, so two circuits built for the same network compare
 * equal and hash alike.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;

/// <summary>
/// Entire circuit of a 24V Produce/Consume System
/// </summary>
class Dc24VoltCircuit : IDc24VoltCircuit
{
    public Dc24VoltCircuit(Cyravex.Business.SelectionTool.Model.Network.Network network, RuleEngineServiceWrapper services)
    {
        Identifiable = network;

        var consumers = new List<IDc24VoltConsumer>();
        foreach (NetworkInterface networkInterface in NetworkHelper.GetNetworkInterfaces(services.SolutionGraph, network).ToList())
        {
            if (services.Dc24VoltCalculationService.IsPowerSupplyingInterface(services.SolutionGraph, networkInterface))
            {
                // With several power-supplying interfaces, each one overwrites the last, so the
                // final one found is kept; with none, Provider stays null.
                Provider = new Dc24VoltProvider(networkInterface, services);
            }
            else
            {
                consumers.Add(new Dc24VoltConsumer(networkInterface, services));
            }
        }

        Consumers = consumers;
    }

    public Identifiable Identifiable { get; }

    public IEnumerable<IDc24VoltConsumer> Consumers { get; }

    public IDc24VoltProvider Provider { get; }

    public bool Equals(IBusinessObject other)
    {
        if (other == null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Only another Dc24VoltCircuit can be equal; a different IBusinessObject wrapping the same
        // network is not.
        return other is Dc24VoltCircuit circuit && Identifiable.Equals(circuit.Identifiable);
    }

    public override bool Equals(object obj)
    {
        return obj is IBusinessObject other && Equals(other);
    }

    public override int GetHashCode()
    {
        return Identifiable.GetHashCode();
    }
}
