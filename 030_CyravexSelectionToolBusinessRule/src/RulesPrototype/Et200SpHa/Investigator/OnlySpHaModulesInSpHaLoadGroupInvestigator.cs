/*
 * Flags each SpHa-typed load group of an ET200SP HA device that holds at least one module of the
 * ET200SPModule article group. It produces one error per such load group, attached to that group's
 * associated object.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Investigator;

internal class OnlySpHaModulesInSpHaLoadGroupInvestigator : IInvestigator
{
    private const string Id = "ET200_SP_HA.OnlySpHaModulesInSpHaLoadGroup";
    private const string TextId = "ET200_SP_HA.OnlySpHaModulesInSpHaLoadGroup";

    public string? OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        // Both filters must pass, so an SpHa group with an empty module list is never reported.
        return results.In<IEt200SpHaDevice>()
                      .Of<LoadGroupResult>()
                      .Where(IsSpHaLoadGroup)
                      .Where(HasSpModules)
                      .Select(WrongModuleMessage);
    }

    private static bool IsSpHaLoadGroup(LoadGroupResult loadGroup)
    {
        return loadGroup.Type == LoadGroupType.SpHa;
    }

    private static IMessage WrongModuleMessage(LoadGroupResult loadGroup)
    {
        return new Message(Id, TextId, loadGroup.AssociatedObject, MessageType.Error);
    }

    private static bool HasSpModules(LoadGroupResult loadGroup)
    {
        // A module that belongs to both article groups still counts here, unlike in the SP-group
        // rule, which ignores such modules.
        return loadGroup.Modules.Any(m => m.IsMemberOfArticleGroup("ET200SPModule"));
    }
}
