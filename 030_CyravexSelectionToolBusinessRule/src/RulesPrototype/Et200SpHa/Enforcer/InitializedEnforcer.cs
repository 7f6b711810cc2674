/*
 * Marks flagged items as initialized. Each module named by an UninitializedModuleResult gets
 * IsInitialized set. Each accessory named by an UninitializedAccessoryResult gets the
 * InitializedByAutoRule property set to true. The graph argument is not used.
 */
namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Enforcer;

using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Model;
using Results.Specific;

internal class InitializedEnforcer : IEnforcer
{
    public string OldRuleId => null;
    public PriorityGroup PriorityGroup => PriorityGroups.DefaultProperty;

    public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
    {
        foreach (var moduleResult in results.Of<UninitializedModuleResult>())
        {
            moduleResult.UninitializedModule.IsInitialized = true;
        }

        foreach (var accessoryResult in results.Of<UninitializedAccessoryResult>())
        {
            accessoryResult.Accessory.SetProperty("InitializedByAutoRule", true);
        }
    }
}
