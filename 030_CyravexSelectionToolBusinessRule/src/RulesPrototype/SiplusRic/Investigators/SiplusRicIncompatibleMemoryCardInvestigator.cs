/*
 * Turns each IncompatibleMemoryCardResult raised for a SIPLUS RIC device into a warning message,
 * using the fixed Id for both identifier arguments and attaching it to the result's associated
 * object.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.SiplusRic.Investigators;

public class SiplusRicIncompatibleMemoryCardInvestigator : IInvestigator
{
	private const string Id = "GeneralFinal.SiplusRicIncompatibleMemoryCard";

	public string OldRuleId => null!;

	public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
	{
		return results.In<ISiplusRicDevice>()
			.Of<IncompatibleMemoryCardResult>()
			.Select(pbr => new Message(Id, Id, pbr.AssociatedObject, MessageType.Warning));
	}
}
