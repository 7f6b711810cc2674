/*
 * Tops up short racks of Sentron devices, driven by RackWithoutSlotResult, until each has ten
 * slots. The rule gives one result per device even when several racks are short, so every rack of
 * that device below the target is found here and each gets its missing slots from
 * SentronRulesHelper.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Sentron.Helper;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Sentron.Enforcers;

internal class ExistingSlotsEnforcer : IEnforcer
{
	private const int ExpectedSlotCount = 10;
	public string OldRuleId => null!;

	public PriorityGroup PriorityGroup => PriorityGroups.Slot;

	public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
	{
		foreach (var result in results.Of<RackWithoutSlotResult>())
		{
			var device = GetDevice(graph, result.Device);
			// A rack with 10 or more slots is skipped; one with 6 slots gets "6" through "9".
			var racks = graph.GetRacks(device)
				.Where(rack => rack.GetSlots(graph, false).Count() < ExpectedSlotCount);

			foreach (var rack in racks)
			{
				var existingSlotCount = rack.GetSlots(graph, false).Count();
				rack.Add([.. SentronRulesHelper.CreateSlots(ExpectedSlotCount, existingSlotCount)], graph);
			}
		}
	}

	private Device GetDevice(ISolutionGraph graph, ISentronDevice sentronDevice)
	{
		return graph.GetDevices()
			.Where(d => d.DeviceTypeId == "Sentron")
			.FirstOrDefault(d => d.Id == sentronDevice.DeviceId);
	}
}
