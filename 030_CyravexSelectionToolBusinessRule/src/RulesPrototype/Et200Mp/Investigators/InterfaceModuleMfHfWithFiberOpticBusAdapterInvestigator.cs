/*
 * Warns when an ET 200MP interface module with one specific Mlfb is combined with a fiber optic
 * bus adapter. It reads the interface-module and bus-adapter pairs produced by
 * InterfaceModuleWithBusAdapterRule. Only when both checks hold does it yield a warning, with a
 * hint text attached.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.ValueObjects;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Mp.Rules;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Mp.Investigators;

internal sealed class InterfaceModuleMfHfWithFiberOpticBusAdapterInvestigator : IInvestigator
{
    /// <summary>
    /// Text id of the hint attached to the warning as a HintText.
    /// </summary>
    private const string LinkTextId = "ET200_MP.Rules.FiberOpticBusAdapterNotSupportedForInterfaceModuleMfHf";

    public string? OldRuleId => null;

    private const string Id = "ET200_MP.InterfaceModuleMfHfWithFiberOpticBusAdapter";
    private const string TextId = "ET200_MP.InterfaceModuleMfHfWithFiberOpticBusAdapter";

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        var imResults = results.OfType<ImWithBusAdapterResult>();

        foreach (var result in imResults)
        {
            // Both checks must hold. A matching module with any other adapter, or a fiber adapter
            // with any other module, gives no message.
            if (IsInterfaceModuleMfHf(result.InterfaceModule) && IsBusAdapterWithFiberOpticCable(result.BusAdapter))
            {
                yield return new Message(Id,
                    TextId,
                    result.AssociatedObject,
                    MessageType.Warning,
                    new[]
                    {
                        new TextId(LinkTextId, TextTypes.HintText)
                    },
                    OldRuleId);
            }
        }
    }

    /// <summary>
    /// Exact string comparison, so any other Mlfb, including a differently cased one, is not
    /// treated as this module.
    /// </summary>
    private static bool IsInterfaceModuleMfHf(IModule interfaceModule) => interfaceModule.Mlfb == "6ES7155-5MU00-0CN0";

    /// <summary>
    /// Fiber optic adapters are recognised by article group membership, not by Mlfb.
    /// </summary>
    private static bool IsBusAdapterWithFiberOpticCable(IAccessory busAdapter) =>
        busAdapter.IsMemberOfArticleGroup("FiberOpticBusAdapter");
}
