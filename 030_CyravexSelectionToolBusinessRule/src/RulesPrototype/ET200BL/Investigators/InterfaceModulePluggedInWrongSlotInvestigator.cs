/*
 * Raises an error for each ET200BL interface module that the results record as plugged but that
 * sits outside slot position 0.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.ET200BL.Investigators
{
    internal sealed class InterfaceModulePluggedInWrongSlotInvestigator : IInvestigator
    {
        private const string TextId = "ET200BL.InterfaceModulePluggedInWrongSlot";
        public static string Id => TextId;
        /// <summary>
        /// Slot position 0 is the only position accepted for an interface module;
        /// ModuleOnInterfaceSlotPluggedRule uses the same value.
        /// </summary>
        private const int InterfaceModuleSlotPositionInRack = 0;
        public string OldRuleId => null;

        public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
        {
            var interfaceModuleResults = results.In<IEt200BlDevice>().Of<InterfaceModuleIsPluggedInRackResult>();

            foreach (var interfaceModuleResult in interfaceModuleResults)
            {
                // For example, an interface module at slot position 2 yields one error, and one at
                // position 0 yields nothing.
                if (interfaceModuleResult.InterfaceModule.SlotPositionInRack != InterfaceModuleSlotPositionInRack)
                {
                    yield return new Message(Id, TextId, interfaceModuleResult.AssociatedObject, MessageType.Error);
                }
            }
        }
    }
}
