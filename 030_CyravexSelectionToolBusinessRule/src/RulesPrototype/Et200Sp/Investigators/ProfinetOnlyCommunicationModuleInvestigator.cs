/*
 * Warns for each ProfinetOnlyCommunicationModuleResult whose associated object has no
 * ProfinetInterfaceModuleResult and is not reported by a NoInterfaceModuleResult among the ET
 * 200SP device results. Both checks compare associated objects with Equals. Each warning carries
 * the object's name and a text id built from the module's article number as involved objects.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.ValueObjects;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Investigators;

internal sealed class ProfinetOnlyCommunicationModuleInvestigator : IInvestigator
{
    private const string Id = "ET200_SP.ProfinetOnlyCommunicationModuleRule";
    private const string TextId = "ET200_SP.ProfinetOnlyCommunicationModuleRule";
        public string OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        var cmResults = results.OfType<ProfinetOnlyCommunicationModuleResult>();
        var profinetImResults = results.OfType<ProfinetInterfaceModuleResult>();
        var noImResults = results.In<IEt200SpDevice>().Of<NoInterfaceModuleResult>();
        // Both filters must pass. For example, a device with a Profinet interface module result is
        // dropped by the first filter, and a device with a NoInterfaceModuleResult is dropped by
        // the second.
        var missingProfinetResults = cmResults
            .Where(HasNoProfinetIm(profinetImResults))
            .Where(HasIm(noImResults));

        return missingProfinetResults
            .Select(res =>
                new Message(Id, TextId,
                    res.AssociatedObject,
                    MessageType.Warning, involvedObjects: [res.AssociatedObject.Identifiable.Name, new Cyravex.Business.ValueObjects.TextId(res.ModuleMlfb, TextTypes.Article)]));

    }

    /// <summary>
    /// Returns true when no NoInterfaceModuleResult shares the communication module result's
    /// associated object.
    /// </summary>
    private static Func<ProfinetOnlyCommunicationModuleResult, bool> HasIm(IEnumerable<NoInterfaceModuleResult> noImResults)
    {
        return (ProfinetOnlyCommunicationModuleResult cr) =>
            !noImResults.Any(noIm => noIm.AssociatedObject.Equals(cr.AssociatedObject));
    }

    /// <summary>
    /// Returns true when no ProfinetInterfaceModuleResult shares the communication module result's
    /// associated object.
    /// </summary>
    private static Func<ProfinetOnlyCommunicationModuleResult, bool> HasNoProfinetIm(IEnumerable<ProfinetInterfaceModuleResult> profinetResults)
    {
        return (ProfinetOnlyCommunicationModuleResult cr) =>
            !profinetResults.Any(pr => pr.AssociatedObject.Equals(cr.AssociatedObject));
    }
}
