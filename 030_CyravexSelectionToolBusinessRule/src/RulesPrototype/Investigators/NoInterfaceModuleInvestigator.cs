/*
 * Warns about Et200Sp devices reported by a NoInterfaceModuleResult. A device is skipped when any
 * MotionControlResult exists for the same associated object.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Investigators;

internal class NoInterfaceModuleInvestigator : IInvestigator
{
    public static string Id => $"{Et200SpBase.DeviceTypeId}.{TextId}";
    private const string TextId = "NoInterfaceModule";

    public string OldRuleId => typeof(Rules.ET200_SP.NoInterfaceModuleRule).FullName;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        var noInterfaceModules = results.In<IEt200SpDevice>().Of<NoInterfaceModuleResult>();

        foreach (var noInterfaceModule in noInterfaceModules)
        {
            // The motion-control lookup searches the full result list, not only the Et200Sp
            // subset. A MotionControlResult recorded anywhere for that object suppresses the
            // warning.
            if (!IsMotionControl(results, noInterfaceModule))
            {
                yield return new Message(Id, TextId, noInterfaceModule.AssociatedObject, MessageType.Warning, OldRuleId);
            }
        }
    }

    private static bool IsMotionControl(IReadOnlyResultList results, IResult noInterfaceModule)
    {
        return results.For<MotionControlResult>(noInterfaceModule.AssociatedObject).Any();
    }
}
