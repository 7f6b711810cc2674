/*
 * Reports a Sentron device that has no racks by yielding one NotExistsRackResult for it, and
 * nothing otherwise; ExistingRackEnforcer acts on that result by creating the rack.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Sentron.Rules;

internal class NotExistsRackRule : IRule<ISentronDevice>
{
	public IEnumerable<IResult> Execute(ISentronDevice device)
	{
		if (!device.Racks.Any())
		{
			yield return new NotExistsRackResult<ISentronDevice>(device);
		}
	}
}
