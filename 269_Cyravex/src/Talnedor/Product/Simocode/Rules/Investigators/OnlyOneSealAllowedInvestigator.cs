/*
 * Turns rule results into user messages: each OnlyOneSealAllowedResult on an ISimocodeDevice
 * yields one Error message carrying that device. The same string serves as the message id and the
 * text id.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

using Cyravex.Talnedor.Product.Simocode.Rules.Results;

namespace Cyravex.Talnedor.Product.Simocode.Rules.Investigators
{
    internal sealed class OnlyOneSealAllowedInvestigator : IInvestigator
    {
        public const string Id = "SimocodeMcp.OnlyOneSealAllowed";
        public const string TextId = "SimocodeMcp.OnlyOneSealAllowed";

        public string OldRuleId => null; // für Alt-Regeln

        /// <summary>
        /// Lazy iterator: results are filtered only when the returned sequence is enumerated, and
        /// no matching results give no messages.
        /// </summary>
        public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
        {
            var messages = results.Of<OnlyOneSealAllowedResult>().In<ISimocodeDevice>();
            foreach (var result in messages)
            {
                yield return new Message(Id, TextId, result.AssociatedObject, MessageType.Error, OldRuleId);
            }
        }
    }
}
