/*
 * Turns each gap-between-modules result recorded for an ET200BL device into a restriction message.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.ET200BL.Investigators
{
    internal sealed class GapBetweenModulesInvestigator : IInvestigator
    {
        public const string Id = "ET200BL.GapBetweenModules";
        private const string TextId = "ET200BL.GapBetweenModules";
        public string OldRuleId => null;

        public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
        {
            // Only the result type is filtered here. GapBetweenModuleRule yields at most one such
            // result per rack, so each rack with a gap gives one restriction on the result's
            // associated object.
            var equipmentAreaResults = results.In<IEt200BlDevice>().Of<GapBetweenModulesResult>();
            foreach (var result in equipmentAreaResults)
            {
                yield return new Message(Id, TextId, result.AssociatedObject, MessageType.Restriction);
            }
        }
    }
}
