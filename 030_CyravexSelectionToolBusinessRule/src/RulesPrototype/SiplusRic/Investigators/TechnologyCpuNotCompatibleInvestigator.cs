/*
 * Maps each TechnologyCpuNotCompatibleResult on a SIPLUS RIC device to a warning message with the
 * fixed Id, attached to the result's associated object, so each result gives exactly one message.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.SiplusRic.Investigators;

public class TechnologyCpuNotCompatibleInvestigator : IInvestigator
{
	private const string Id = "SiplusRic.TechnologyCPUNotCompatible";

	public string OldRuleId => null!;

	public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
	{
		return results.In<ISiplusRicDevice>().Of<TechnologyCpuNotCompatibleResult>().Select(x => new Message(Id, Id, x.AssociatedObject, MessageType.Warning));
	}
}
