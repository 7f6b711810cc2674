/*
 * A device on a network. It has an IO controller, which may be null, the IO devices connected to
 * it, an optional name, its first PROFINET interface if there is one, and a failsafe flag.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Network;

internal interface INetworkDevice : IBusinessObject
{
    INetworkDevice? ConnectedIoController { get; }
    IEnumerable<INetworkDevice> ConnectedIoDevices { get; }
    string? Name { get; }
    INetworkInterface? FirstProfinetNetworkInterface { get; }
    bool Failsafe { get; }
}
