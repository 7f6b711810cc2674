/*
 * A network interface, giving its network type and the maximum number of slaves.
 */
namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Network;

internal interface INetworkInterface
{
    string NetworkType { get; }
    int MaxSlavesCount { get; }
}
