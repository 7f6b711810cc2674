/*
 * Raises a hint on each ET 200SP device with a CPU plugged, once for every clock-synchronous-only
 * IM result recorded for that same device. CPU results drive the outer loop, and
 * ClockSyncImResultsForDevice filters the IM results by device equality. A device with IM results
 * but no CPU result therefore gets no hint.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Investigators;

internal class ClockSynchronousOnlyImInvestigator : IInvestigator
{
    private const string Id = "ET200_SP.ClockSynchronousOnlyImRule";
    private const string TextId = "ET200_SP.ClockSynchronousOnlyImRule";

    public string? OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        // Left lazy, so this type filter runs over the whole result list again for each CPU
        // result.
        var clockSyncImResults = results.OfType<ClockSynchronousOnlyImResult<IEt200SpDevice>>();
        return results.OfType<HasCpuPluggedResult<IEt200SpDevice>>().SelectMany(cpuResult =>
            ClockSyncImResultsForDevice(cpuResult.Device, clockSyncImResults).Select(imResult =>
                new Message(Id, TextId,
                    cpuResult.Device, MessageType.Hint,
                    new[] { new Cyravex.Business.ValueObjects.TextId(imResult.ModuleMlfb) }, null, null, true)));
    }

    private static IEnumerable<ClockSynchronousOnlyImResult<IEt200SpDevice>> ClockSyncImResultsForDevice(
        IBusinessObject device,
        IEnumerable<ClockSynchronousOnlyImResult<IEt200SpDevice>> clockSyncImResults)
        => clockSyncImResults.Where(imResult => imResult.Device.Equals(device));
}
