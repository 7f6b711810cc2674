/*
 * Raises an error for each Et200Sp failsafe-module result that meets two conditions. No
 * IsFailSafeResult may be recorded for the same object. Its module list must also hold at least
 * one module outside four exempt article groups.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Investigators;

internal class FailsafeModulesNoFailsafeDeviceInvestigator : IInvestigator
{
    public static string Id => $"{Et200Sp.Et200SpBase.DeviceTypeId}.{TextId}";
    private const string TextId = "FailsafeModulesNoFailsafeDevice";
    public string OldRuleId => typeof(Rules.ET200_SP.FailsafeModulesNoFailsafeDeviceRule).FullName;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        var failsafeModules = results.In<Et200Sp.IEt200SpDevice>().Of<FailSafeModuleResult>();

        foreach (var failsafeModule in failsafeModules)
        {
            // HasNoFailsafeModules returns true when an IsFailSafeResult exists for the object, so
            // its negation means no such result was found.
            if (!HasNoFailsafeModules(results, failsafeModule) && HasNotAllowedModules(failsafeModule))
            {
                yield return new Message(Id, TextId, failsafeModule.AssociatedObject, MessageType.Error, OldRuleId);
            }
        }
    }

    /// <summary>
    /// Searches the whole result list for IsFailSafeResult entries tied to the same associated
    /// object, and is true if there is even one.
    /// </summary>
    private static bool HasNoFailsafeModules(IReadOnlyResultList results, IResult failsafeModule)
    {
        return results.For<IsFailSafeResult>(failsafeModule.AssociatedObject).Any();
    }

    private static bool HasNotAllowedModules(FailSafeModuleResult failsafeModule)
    {
        // True once any module is in none of the groups MotorStarter, Cpu, Interfacemodule or
        // TechnologyModuleServoDrive. An empty module list gives false, so no error is raised.
        return failsafeModule.Modules
            .Where(m => !m.IsMemberOfArticleGroup("MotorStarter"))
            .Where(m => !m.IsMemberOfArticleGroup("Cpu"))
            .Where(m => !m.IsMemberOfArticleGroup("Interfacemodule"))
            .Where(m => !m.IsMemberOfArticleGroup("TechnologyModuleServoDrive"))
            .Any();
    }
}
