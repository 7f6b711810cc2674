/*
 * A network, given by its type string and the devices connected to it.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Network;

internal interface INetwork : IBusinessObject
{
    IEnumerable<INetworkDevice> ConnectedDevices { get; }
    string NetworkType { get; }
}
