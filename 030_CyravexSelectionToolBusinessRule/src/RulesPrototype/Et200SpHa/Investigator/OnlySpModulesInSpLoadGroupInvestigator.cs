/*
 * Mirrors the SpHa load group rule: each SP-typed load group of an ET200SP HA device that contains
 * an HA-only module yields one error message on that load group's associated object.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Investigator;

internal class OnlySpModulesInSpLoadGroupInvestigator : IInvestigator
{
    private const string Id = "ET200_SP_HA.OnlySpModulesInSpLoadGroup";
    private const string TextId = "ET200_SP_HA.OnlySpModulesInSpLoadGroup";

    public string? OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        return
            results.In<IEt200SpHaDevice>()
                   .Of<LoadGroupResult>()
                   .Where(IsSpLoadGroup)
                   .Where(HasSpHaModules)
                   .Select(WrongModuleMessage);
    }

    private static bool IsSpLoadGroup(LoadGroupResult loadGroup)
    {
        return loadGroup.Type == LoadGroupType.Sp;
    }

    private static IMessage WrongModuleMessage(LoadGroupResult loadGroup)
    {
        return new Message(Id, TextId, loadGroup.AssociatedObject, MessageType.Error);
    }

    private static bool HasSpHaModules(LoadGroupResult loadGroup)
    {
        // A module in both article groups passes as SP-compatible, so only modules in
        // ET200SPHAModule and not in ET200SPModule trigger the rule. An empty module list never
        // triggers it.
        return loadGroup.Modules.Any(m => m.IsMemberOfArticleGroup("ET200SPHAModule")
                                          && !m.IsMemberOfArticleGroup("ET200SPModule"));
    }
}
