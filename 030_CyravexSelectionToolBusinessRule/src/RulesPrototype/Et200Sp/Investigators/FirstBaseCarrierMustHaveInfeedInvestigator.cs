/*
 * Warns on an ET 200SP device when its load groups break the infeed rule. A base-carrier load
 * group must start with an infeed base unit. Any other load group must contain no base carrier at
 * all. One warning is yielded per offending load group, so one device can receive several.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Investigators;

internal class FirstBaseCarrierMustHaveInfeedInvestigator : IInvestigator
{
    private const string Id = "ET200_SP.FirstBaseCarrierMustHaveInfeedInvestigator";
    private const string TextId = "ET200_SP.FirstBaseCarrierMustHaveInfeed";

    public string? OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        var loadGroups = results.In<IEt200SpDevice>().Of<LoadGroupResult>();

        foreach (var lg in loadGroups)
        {
            if (lg.LoadGroupType == LoadGroupType.BaseCarrier)
            {
                // The first base unit is indexed directly, so a base-carrier load group is
                // expected to hold at least one unit.
                if (!lg.BaseUnits[0].IsInfeed)
                {
                    yield return new Message(Id, TextId, lg.Device, MessageType.Warning);
                }
            }
            else if (lg.BaseUnits.Any(bu => bu.IsBaseCarrier))
            {
                yield return new Message(Id, TextId, lg.Device, MessageType.Warning);
            }
        }
    }
}
