/*
 * Pairs a model slot with the wrappers of its modules; SlotPositionInRack is read from the
 * underlying slot on each access rather than stored.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Sentron;

internal class SentronSlot : ISentronSlot
{
	public Slot Slot { get; }

	public SentronSlot(Slot slot, IEnumerable<IModule> modules)
	{
		Modules = modules;
		Slot = slot;
	}

	public int SlotPositionInRack => Slot.SlotPositionInRack;

	public IEnumerable<IModule> Modules { get; }
}
