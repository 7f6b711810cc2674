/*
 * Yields at most one result per Sentron device when any of its racks holds fewer than ten slots;
 * racks with 10 and 4 slots give a single result, and a device with no racks gives none.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Sentron.Rules;

internal class RackWithoutSlotRule : IRule<ISentronDevice>
{
	private const int ExpectedSlotCount = 10;

	public IEnumerable<IResult> Execute(ISentronDevice device)
	{
		if (device.Racks.Any(r => r.Slots.Count() < ExpectedSlotCount))
		{
			yield return new RackWithoutSlotResult(device, ExpectedSlotCount);
		}
	}
}
