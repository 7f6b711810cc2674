/*
 * Yields a result for each device on the network that is failsafe while its connected IO
 * controller exists and is not failsafe. Devices with no controller are skipped.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Network.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Network.Rules;

internal class IoControllerNotFailsafeRule : IRule<INetwork>
{
    public IEnumerable<IResult> Execute(INetwork input)
    {
        foreach (var networkDevice in input.ConnectedDevices)
        {
            if (networkDevice.Failsafe && networkDevice.ConnectedIoController is { Failsafe: false })
            {
                yield return new IoControllerNotFailsafeResult(networkDevice);
            }
        }
    }
}
