/*
 * Result naming a failsafe IO device whose IO controller is not failsafe; the device also serves
 * as the associated object.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Network.Results;

internal class IoControllerNotFailsafeResult(INetworkDevice ioDevice) : IResult
{
    public IBusinessObject AssociatedObject => IoDevice;
    public INetworkDevice IoDevice { get; } = ioDevice;
}
