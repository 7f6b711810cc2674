/*
 * Wraps a model device as an ISentronDevice for the rules, turning its racks, slots and modules
 * from the solution graph into SentronRack, SentronSlot and module wrappers. DeviceId is captured
 * once, when the wrapper is constructed.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Module = Cyravex.Business.SelectionTool.Model.Module;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Sentron;

internal class SentronDevice : DeviceBase, ISentronDevice
{
	private readonly Device _device;
	private IReadOnlyList<ISentronRack>? _racks;

	public SentronDevice(Device device, IRuleEngineServiceWrapper ruleEngineServiceWrapper)
		: base(device, ruleEngineServiceWrapper)
	{
		_device = device;
		DeviceId = device.Id;
	}

	public IReadOnlyList<ISentronRack> Racks
	{
		get
		{
			// Built on the first read and cached, so later reads return the same list even if the
			// graph's racks change afterwards.
			return _racks ??= SolutionGraph.GetRacks(_device)
				.Select(GetRack)
				.ToList();
		}
	}

	public string DeviceId
	{
		get;
	}

	/// <summary>
	/// The slot sequence is not materialized, so the slots are wrapped anew each time the rack's
	/// Slots are enumerated, while each slot's module list is built once.
	/// </summary>
	private SentronRack GetRack(Rack rack)
	{
		// Get slots
		var slots = SolutionGraph.GetSlots(rack)
			.Select(GetSlot);
		return new SentronRack(slots, rack.Mlfb);
	}

	private SentronSlot GetSlot(Slot slot)
	{
		// Get current modules (all)
		var modules = slot.GetArticlesAll(SolutionGraph, false).OfType<Module>()
			.Select(GetModule)
			.ToList();

		return new SentronSlot(slot, modules);
	}

	private IModule GetModule(Module module)
	{
		return SolutionAdapter.CreateModule(module);
	}
}
