/*
 * Groups the load-group results of ET200SP HA devices by associated object and raises one error
 * per group whose highest SpHa index exceeds its highest SP index. The helper splits a group's
 * entries by type before that comparison.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Investigator;

internal class SpHaLoadGroupAfterSpLoadGroupInvestigator : IInvestigator
{
    private const string Id = "ET200_SP_HA.SpHaLoadGroupAfterSpLoadGroup";
    private const string TextId = "ET200_SP_HA.SpHaLoadGroupAfterSpLoadGroup";

    public string? OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        return results.In<IEt200SpHaDevice>()
                      .Of<LoadGroupResult>()
                      .GroupBy(res => res.AssociatedObject) // devices
                      .Where(grp => HasSpHaLoadGroupAfterSpLoadGroup(grp.ToList())) // load groups of a device
                      .Select(grp => new Message(Id, TextId, grp.Key, MessageType.Error)); // wrong load group order
    }

    private static bool HasSpHaLoadGroupAfterSpLoadGroup(IList<LoadGroupResult> loadGroups)
    {
        // Both lists are materialized because each is enumerated twice, first by Any and then by
        // Max.
        List<LoadGroupResult> spHaLoadGroups = SpHaLoadGroups(loadGroups).ToList();
        List<LoadGroupResult> spLoadGroups = SpLoadGroups(loadGroups).ToList();

        // A device with only one kind of load group, or none, cannot have a wrong order, and the
        // check also keeps Max away from an empty sequence.
        if (!spLoadGroups.Any() || !spHaLoadGroups.Any())
        {
            return false;
        }

        // if the last SpHa load group is after the last SP load group
        return spHaLoadGroups.Max(lg => lg.Index) > spLoadGroups.Max(lg => lg.Index);
    }

    private static IEnumerable<LoadGroupResult> SpLoadGroups(IEnumerable<LoadGroupResult> loadGroups)
    {
        return loadGroups.Where(lg => lg.Type == LoadGroupType.Sp);
    }

    private static IEnumerable<LoadGroupResult> SpHaLoadGroups(IEnumerable<LoadGroupResult> loadGroups)
    {
        return loadGroups.Where(lg => lg.Type == LoadGroupType.SpHa);
    }
}
