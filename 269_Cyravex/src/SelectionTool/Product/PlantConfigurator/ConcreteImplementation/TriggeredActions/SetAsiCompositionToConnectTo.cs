/*
 * Keeps each AS-i unit's "connect to" choice consistent after units, control or periphery change.
 * For every AS-i unit it recomputes the candidate compositions from the base class. The current
 * selection is kept, and its id written again, only if it is still a candidate; otherwise the
 * value is cleared and the stored unit id dropped.
 */
namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    using System.Collections.Generic;
    using System.Linq;
    using Graph;
    using Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

    internal class SetAsiCompositionToConnectTo : SetAsiCompositionToConnectToBase
	{
		public SetAsiCompositionToConnectTo(ServiceWrapper serviceWrapper)
			: base(serviceWrapper)
		{
		}

		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "AsiUnitToConnectTo";
				yield return "Control";
				yield return "Periphery";
				yield return "AsInterface";
				yield return "UnitName";
				yield return "Units";
				yield return "AsiUnitName";
			}
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			foreach (var asiUnit in StructureHelper.GetAllAsiUnits(model))
			{
				var optionDependencyAsiUnitId = StructureHelper.GetAsiCompositionToConnectToOption(model, asiUnit);

				// Candidates are rebuilt on each iteration. Because the base method is a lazy
				// iterator, its visibility checks run when Contains enumerates it.
				var allUnitCompositionsToConnectTo = GetAllCompositionsToConnectTo(model);
				var dependentComposition = UnitConnectionHelper.GetSelectedCompositionToConnectTo(model, optionDependencyAsiUnitId);

				// set new composition first if found
				// this is normally the case if a unit is only renamed or moved
				if (dependentComposition != null && allUnitCompositionsToConnectTo.Contains(dependentComposition))
				{
					UnitConnectionHelper.SetCompositionToConnectToId(optionDependencyAsiUnitId, dependentComposition.Id);
				}
				else
				{
					// Both the value and the "UnitToConnectToId" entry are removed, so no stale
					// reference to a composition that is no longer offered remains.
					optionDependencyAsiUnitId.ClearValue();
					optionDependencyAsiUnitId.TryRemove("UnitToConnectToId");
				}
			}
		}
	}
}
