/*
 * Counts the consumers assigned to the power supply whose current consumption option has a maximum
 * allowed selectivity current consumption. When any are found, it writes a formatted program text
 * with that count into the non-selective protection state option and shows it. When none are
 * found, it clears the option and hides it. The count is rebuilt from scratch on each run, which
 * happens when the selectivity units or any consumer's power supply assignment change.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Shared;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Common;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.SelectiveHedging
{
	internal class NonSelectiveProtectionState : TriggeredAction
	{
		public NonSelectiveProtectionState(ServiceWrapper serviceWrapper)
			: base(serviceWrapper)
		{
		}

		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "SelectivityModules.Units";
				yield return "Consumer.AssignToPsu";
			}
		}

		public override void Execute(IGraph model,
			IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			var stateOptionalString = StructureHelper.GetSelectivityModulesStateOption(model, "SelectivityModules.State.NonSelectiveProtection");
			var consumers = StructureHelper.GetAllAssignToPsuConsumers(model);

			var nonSelectivityConsumersCount = 0;
			foreach (var consumer in consumers)
			{
				var currentConsumption = StructureHelper.GetCurrentConsumptionOption(model, consumer);
				// A consumer without a current consumption option is not counted.
				if (null == currentConsumption)
				{
					continue;
				}

				if (currentConsumption.HasMaxAllowedSelectivityCurrentConsumption())
				{
					nonSelectivityConsumersCount++;
				}
			}

			// For example, three matching consumers produce the text formatted with 3. With zero,
			// the state is cleared and hidden below.
			if (nonSelectivityConsumersCount > 0)
			{
				stateOptionalString.Value = ServiceWrapper.GetProgramText("PsuAssistant.Selectivity.NotSelectivelyHedgedText").SimpleFormat(nonSelectivityConsumersCount);
				stateOptionalString.Visible = true;
				return;
			}

			stateOptionalString.ClearValue();
			stateOptionalString.Visible = false;
		}
	}
}
