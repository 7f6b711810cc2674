/*
 * Holds a rack's Mlfb and its slot sequence, stored as passed in without copying.
 */
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Sentron;

internal class SentronRack : ISentronRack
{
	public SentronRack(IEnumerable<ISentronSlot> slots, string mlfb)
	{
		Slots = slots;
		Mlfb = mlfb;
	}

	public IEnumerable<ISentronSlot> Slots { get; }

	public string Mlfb { get; }
}
