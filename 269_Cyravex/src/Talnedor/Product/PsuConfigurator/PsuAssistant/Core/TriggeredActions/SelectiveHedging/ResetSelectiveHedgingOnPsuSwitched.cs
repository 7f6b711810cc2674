/*
 * Runs only when the user changes the selected power supply, not on programmatic changes, and
 * resets everything tied to the previous power supply. Both the communication extension and the
 * selectivity module lists are shrunk to zero through the model initializer. The DC UPS request is
 * set to false, and every consumer's selective hedging assignment is cleared.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.SelectiveHedging
{
	internal class ResetSelectiveHedgingOnPsuSwitched : TriggeredAction
	{
		private readonly IModelInitializer _modelInitializer;

		public ResetSelectiveHedgingOnPsuSwitched(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
			: base(serviceWrapper)
		{
			_modelInitializer = modelInitializer;
		}

		public override bool ExecuteOnlyOnUserChange => true;

		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "SelectedPowerSupply";
			}
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			var articleNumber = StructureHelper.GetSelectedPowerSupply(model);
			// Only null stops the reset here. An empty article number still runs it.
			if (articleNumber == null)
			{
				return;
			}

			var communicationExtensionsOption = StructureHelper.GetCnxExtensionModulesUnits(model);
			// UpdateCount is called only when the list is not already empty.
			if (communicationExtensionsOption.Count != 0)
			{
				UserSelectionConfiguratorListHelper.UpdateCount(model, communicationExtensionsOption, 0, _modelInitializer);
			} 
			
			var selectivityModulesOption = StructureHelper.GetSelectivityModulesUnits(model);
			if (selectivityModulesOption.Count != 0)
			{
				UserSelectionConfiguratorListHelper.UpdateCount(model, selectivityModulesOption, 0, _modelInitializer);
			}

			StructureHelper.GetDcUsvRequestedOption(model).Value = false;

			var assignToPsuConsumers = StructureHelper.GetAllAssignToPsuConsumers(model);
			// Every consumer assigned to the power supply loses its hedging assignment, because
			// the units it could reference were just removed.
			foreach (var consumer in assignToPsuConsumers)
			{
				var selectiveHedgingAssignmentOption = StructureHelper.GetSelectiveHedgingAssignmentOption(model, consumer);
				selectiveHedgingAssignmentOption.ClearValue();
			}
		}
	}
}
