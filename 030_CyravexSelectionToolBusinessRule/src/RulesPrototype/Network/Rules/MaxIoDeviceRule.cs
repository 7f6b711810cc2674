/*
 * Checks only Ethernet networks. For each connected device that controls IO devices and has a
 * PROFINET interface, it compares the number of IO devices with the interface's IO device limit
 * and reports any excess.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Network.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Network.Rules;

internal class MaxIoDeviceRule : IRule<INetwork>
{
    public IEnumerable<IResult> Execute(INetwork input)
    {
        if ("Ethernet" != input.NetworkType)
        {
            yield break;
        }

        var connectedDevices = input.ConnectedDevices;
        foreach (var ioController in connectedDevices)
        {
            // A device with no IO devices, or with no PROFINET interface, is passed over before
            // any limit is read.
            if (!ioController.ConnectedIoDevices.Any())
            {
                continue;
            }

            var networkInterface = ioController.FirstProfinetNetworkInterface;

            if (networkInterface == null)
            {
                continue;
            }

            // ConnectedIoDevices is queried again here after the Any check above. MaxSlavesCount
            // is read twice, and each read repeats the product lookup.
            var connectedDevicesCount = ioController.ConnectedIoDevices.Count();
            // The comparison is strict: with a limit of 8, eight devices pass and nine yield a
            // result.
            if (connectedDevicesCount > networkInterface.MaxSlavesCount)
            {
                yield return new IoDevicesConnectedExceededResult(input, connectedDevicesCount,
                    networkInterface.MaxSlavesCount,
                    ioController.Name);
            }
        }
    }
}
