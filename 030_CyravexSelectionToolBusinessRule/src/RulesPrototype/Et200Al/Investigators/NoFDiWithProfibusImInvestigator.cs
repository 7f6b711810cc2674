/*
 * Warns about ET200AL devices that have both a PROFIBUS interface module and at least one
 * fail-safe module plugged in. It pairs the ProfibusInterfaceModuleResult and FailSafeModuleResult
 * entries of ET200AL devices by their associated device. It emits one warning per matching
 * PROFIBUS result, carrying the interface module's Mlfb both wrapped as a TextId of type Mlfb and
 * as the raw value.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.ValueObjects;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Al.Investigators;
/// <summary>
/// Detects ET200AL devices that have a PROFIBUS interface module plugged in
/// together with a fail-safe module, showing relevant information in a message.
/// </summary>
internal class NoFDiWithProfibusImInvestigator : IInvestigator
{
    private const string Id = "ET200AL.NoFDiForDpInterfaceModule";
    private const string TextId = "ET200AL.NoFDiForDpInterfaceModule";

    public string OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        var et200AlDeviceResultList = results.In<IEt200AlDevice>();
        var profibusResults = et200AlDeviceResultList.Of<ProfibusInterfaceModuleResult>();
        var failsafeModuleResults = et200AlDeviceResultList.Of<FailSafeModuleResult>();

        return profibusResults
            .Where(pbr => HasFailsafeModulePlugged(failsafeModuleResults, pbr.AssociatedObject))
            .Select(pbr => new Message(Id, TextId, pbr.AssociatedObject, MessageType.Warning, new object[]
            {
                new TextId(pbr.InterfaceModule.Mlfb, TextTypes.Mlfb),
                pbr.InterfaceModule.Mlfb,
            }));
    }

    /// <summary>
    /// Devices are matched with Equals on the associated objects, and a fail-safe result with an
    /// empty module list never counts.
    /// </summary>
    private static bool HasFailsafeModulePlugged(IEnumerable<FailSafeModuleResult> failsafeModuleResults,
        IBusinessObject device)
    {
        // The fail-safe results are scanned again for every PROFIBUS result checked.
        return failsafeModuleResults.Any(fmr => fmr.AssociatedObject.Equals(device) && fmr.Modules.Any());
    }
}
