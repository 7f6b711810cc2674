/*
 * Emits one result per load group, carrying the zero-based index, the group's modules, the derived
 * group type and the device.
 */
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Rules;

internal class LoadGroupRule : IRule<IEt200SpHaDevice>
{
    public IEnumerable<IResult> Execute(IEt200SpHaDevice input)
    {
        return input.LoadGroups
            .Select((loadGroup, i) =>
                new LoadGroupResult(i, loadGroup.Modules, TypeOf(loadGroup), input));
    }

    /// <summary>
    /// Ex takes priority over everything else when any module is an Ex module. Otherwise the first
    /// module alone decides between Sp and SpHa. An empty group is SpHa.
    /// </summary>
    private static LoadGroupType TypeOf(IEt200SpHaLoadGroup loadGroup)
    {
        if (loadGroup.Modules.Any(m => m.IsMemberOfArticleGroup("ExModule")))
        {
            return LoadGroupType.Ex;
        }
        if (loadGroup.Modules.Count > 0 && IsSpModule(loadGroup.Modules[0]))
        {
            return LoadGroupType.Sp;
        }
        return LoadGroupType.SpHa;
    }

    private static bool IsSpModule(IModule module)
    { 
        return module.IsMemberOfArticleGroup("ET200SPModule") || 
               module.IsMemberOfArticleGroup("BaseUnitCover");
    }
}
