/*
 * Creates a rack for each Sentron device reported as having none, then fills it to ten slots. For
 * every NotExistsRackResult it finds the matching model device in the graph and creates a rack on
 * it with a fixed article number. It then adds the slots that SentronRulesHelper yields, named
 * from the current slot count up to "9".
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Sentron.Helper;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Sentron.Enforcers;

internal class ExistingRackEnforcer : IEnforcer
{
	/// <summary>
	/// Target slot count per rack; a new rack with no slots gets slots "0" through "9".
	/// </summary>
	public const int ExpectedSlotCount = 10;

	public string OldRuleId => null!;

	public PriorityGroup PriorityGroup => PriorityGroups.Rack;

	public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
	{
		foreach (var result in results.Of<NotExistsRackResult<ISentronDevice>>())
		{
			var device = GetDevice(graph, result.Device);
			var rack = CreateRack(graph, device);
			// The count is read from the graph rather than assumed to be zero, so slots already on
			// the new rack are not added again; with 2 existing slots, only "2" to "9" are added.
			var existingSlotCount = rack.GetSlots(graph, false).Count();

			rack.Add([.. SentronRulesHelper.CreateSlots(ExpectedSlotCount, existingSlotCount)], graph);
		}
	}

	private Device GetDevice(ISolutionGraph graph, ISentronDevice sentronDevice)
	{
		return graph.GetDevices()
			.Where(d => d.DeviceTypeId == "Sentron")
			.FirstOrDefault(d => d.Id == sentronDevice.DeviceId);
	}

	private static Rack CreateRack(ISolutionGraph solutionGraph, Device device)
	{
		var rack = solutionGraph.CreateRack(device, "6ES5710-8MA11");
		rack!.ProposedOrderQuantity = 0;
		rack.SetProperty("RackLength", "Auto", true);
		return rack;
	}
}
