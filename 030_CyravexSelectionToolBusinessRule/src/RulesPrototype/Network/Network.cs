/*
 * Exposes a model network to rules. Its devices come from NetworkHelper over the solution graph,
 * and each one is wrapped as a NetworkDevice. Equality and hashing both rest on the wrapped model
 * network.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Network;

internal class Network(Cyravex.Business.SelectionTool.Model.Network.Network network, RuleEngineServiceWrapper services)
    : INetwork
{
    private readonly Cyravex.Business.SelectionTool.Model.Network.Network _network = network;
    private readonly RuleEngineServiceWrapper _services = services;

    /// <summary>
    /// Queried again and rewrapped on each access, so repeated enumeration repeats the graph
    /// lookup.
    /// </summary>
    public IEnumerable<INetworkDevice> ConnectedDevices
        => NetworkHelper
            .GetConnectedDevices(_services.SolutionGraph, _network)
            .Select(x => new NetworkDevice(x, _services));

    public Identifiable Identifiable => _network;

    public string NetworkType => _network.NetworkType;

    public bool Equals(IBusinessObject? other)
    {
        if (other is null)
        {
            return false;
        }

        // Check whether the compared object is a reference to the same object.
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Two wrappers are equal when their model networks are equal, even if they are different
        // instances. An IBusinessObject of another type is never equal.
        return other is Network network
               && _network.Equals(network._network);
    }

    public override bool Equals(object? obj)
    {
        return obj is IBusinessObject other
               && Equals(other);
    }

    public override int GetHashCode()
    {
        // Identifiable is the wrapped network, so hashing follows the same object that Equals
        // compares.
        return Identifiable.GetHashCode();
    }
}
