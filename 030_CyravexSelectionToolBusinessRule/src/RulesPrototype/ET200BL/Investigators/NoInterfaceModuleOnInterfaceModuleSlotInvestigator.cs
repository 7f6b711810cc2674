/*
 * Warns about ET200BL devices whose interface module slot holds a module outside the
 * Interfacemodule article group. It scans the ModuleOnInterfaceSlotPluggedResult entries of
 * ET200BL devices and yields one warning per offending result, while results whose module belongs
 * to the group produce nothing. The text id also serves as the message id.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.ET200BL.Investigators;
/// <summary>
/// Identifies an ET200BL device that has a non-interface module plugged into its interface module slot.
/// </summary>
internal sealed class NoInterfaceModuleOnInterfaceModuleSlotInvestigator : IInvestigator
{
    private const string TextId = "ET200BL.NoInterfaceModuleOnInterfaceModuleSlot";
    public static string Id => TextId;
    public string OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        var deviceResults = results.In<IEt200BlDevice>().Of<ModuleOnInterfaceSlotPluggedResult>();

        foreach (ModuleOnInterfaceSlotPluggedResult deviceResult in deviceResults)
        {
            if (!IsInterfaceModule(deviceResult.Module))
            {
                yield return new Message(Id, TextId, deviceResult.AssociatedObject, MessageType.Warning);
            }
        }
    }

    /// <summary>
    /// The test is article group membership only, so any module in the Interfacemodule group
    /// passes.
    /// </summary>
    private static bool IsInterfaceModule(IModule module) => module.IsMemberOfArticleGroup("Interfacemodule");
}
