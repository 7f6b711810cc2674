/*
 * Warns on each affected axis when all possible-solution lists are available but the user has
 * checked no motor option, no converter option, or, if a gearbox is required, no mechanical
 * option. Axis ids come from the base class, and axes no longer in the graph are skipped. Every
 * remaining axis receives a result, warning or None.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Axis.Infrastructure.Rules
{
	public class DeselectAllPossibleSolutionsRule : PossibleSolutionRuleBase
	{
		public override Guid RuleId { get; } = Guid.Parse("d719f56d-0927-4fd3-b9e7-8271aebe88f4");

		public override string Name => GetType().Name;

		public override void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet)
		{
			IEnumerable<string> axisIds = PossibleSolutionRuleBase.GetAxisIds(changeSet);
			foreach (string axisId in axisIds)
			{
				// An axis id that no longer resolves to an extensible group gets no result at all.
				if (!(graph.GetExtensibleGroup(axisId) is IReadOnlyExtensibleGroup readOnlyExtensibleGroup))
				{
					continue;
				}
				bool hasAllOptions = PossibleSolutionRuleBase.TryGetAllPossibleOptions(readOnlyExtensibleGroup, out var allMechanicalOptions, out var allMotorOptions, out var allFcOptions);
				List<PossibleOptionBase> checkedMechanicalOptions = allMechanicalOptions.Where((PossibleOptionBase gb) => gb.IsChecked).ToList();
				List<PossibleOptionBase> checkedMotorOptions = allMotorOptions.Where((PossibleOptionBase mo) => mo.IsChecked).ToList();
				List<PossibleOptionBase> checkedFcOptions = allFcOptions.Where((PossibleOptionBase fco) => fco.IsChecked).ToList();
				// The axis must carry a GearboxRequired value, since the nullable's Value is read
				// directly.
				bool gearboxRequired = readOnlyExtensibleGroup.RestoreBool("GearboxRequired").Value;
				string text = string.Empty;
				CalculationResultType calculationResultType = CalculationResultType.None;
				// Example: gearbox not required, no mechanical options checked, two motors and one
				// converter checked gives no warning; with no converter checked it warns. If not
				// all options were available, the result is always None.
				if (hasAllOptions && ((gearboxRequired && checkedMechanicalOptions.Count == 0) || checkedMotorOptions.Count == 0 || checkedFcOptions.Count == 0))
				{
					text = "ID_ToolTip_NoPossibleSolutionSelected";
					calculationResultType = CalculationResultType.Warning;
				}
				// A None result with empty text is still written, so an earlier warning gets
				// cleared.
				TstCalculationResult result = new TstCalculationResult("ID_PortfolioValidation", text, calculationResultType);
				statusCalculationService.UpdateResult(readOnlyExtensibleGroup, RuleId, result);
			}
		}
	}
}
