/*
 * Produces one warning per GapBetweenModulesResult found in Et200Sp devices, carrying the slot as
 * the message argument. When the rule-prototype feature is in its simulate-difference mode, it
 * produces no messages at all.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Investigators;

internal class GapBetweenModulesInvestigator : IInvestigator
{
    public const string Id = $"{Et200SpBase.DeviceTypeId}.GapBetweenModules";
    private const string TextId = "GapBetweenModules";
    /// <summary>
    /// Set only in the constructor from the feature mode, so the mode is fixed for the lifetime of
    /// this instance.
    /// </summary>
    private readonly bool _simulateDifference;

    public GapBetweenModulesInvestigator(IFeatureService featureService)
    {
        if (featureService.GetMode(RulePrototypeFeature.Instance) == RulePrototypeFeature.SimulateDifferenceMode)
        {
            _simulateDifference = true;
        }
    }

    public string OldRuleId => typeof(Rules.ET200_SP.NoGapBetweenModulesRule).FullName;

    private Message CreateMessage(GapBetweenModulesResult gapBetweenModules)
    {
        // Here the third argument is null and the result's associated object is passed as the last
        // argument instead.
        return new Message(Id, TextId, null, MessageType.Warning, [gapBetweenModules.Slot], OldRuleId,
            gapBetweenModules.AssociatedObject);
    }

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        // Because Investigate is an iterator, this check runs when enumeration starts, not when
        // the method is called.
        if (_simulateDifference)
        {
            yield break;
        }

        foreach (var gapBetweenModules in results.In<IEt200SpDevice>().Of<GapBetweenModulesResult>())
        {
            yield return CreateMessage(gapBetweenModules);
        }
    }
}
