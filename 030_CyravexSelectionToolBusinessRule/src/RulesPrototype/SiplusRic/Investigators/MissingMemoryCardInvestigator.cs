/*
 * Turns each MissingAccessoryResult raised for a SIPLUS RIC device into an error message keyed by
 * the fixed Id and attached to the result's associated object; other result types and other
 * devices are ignored.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.SiplusRic.Investigators;

internal class MissingMemoryCardInvestigator : IInvestigator
{
	private const string Id = "SiplusRic.MissingMemoryCard";

	public string OldRuleId => null!;

	public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
	{
		return results.In<ISiplusRicDevice>().Of<MissingAccessoryResult>().Select(pbr => new Message(Id, Id, pbr.AssociatedObject, MessageType.Error));
	}
}
