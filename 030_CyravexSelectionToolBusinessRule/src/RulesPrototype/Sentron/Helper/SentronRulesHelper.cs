/*
 * Lazily yields the missing slots, each named by its zero-based index; current 7 and expected 10
 * give "7", "8" and "9", and nothing is yielded when current is not below expected.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Sentron.Helper;

internal static class SentronRulesHelper
{
	public static IEnumerable<Slot> CreateSlots(int expectedSlotCount, int currentSlotCount)
	{
		for (var i = currentSlotCount; i < expectedSlotCount; i++)
		{
			var name = i.ToString();
			yield return SolutionFactory.CreateSlot(name);
		}
	}
}
