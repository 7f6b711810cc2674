/*
 * Shows how many consumers are not selectively hedged, and reruns when units, power supply
 * assignments or hedging assignments change. The state option is always made visible. It holds
 * either a count-formatted text or, when there are no such consumers, a default text.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Shared;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.SelectiveHedging
{
	internal class NotSelectivelyHedgedState : TriggeredAction
	{
		public NotSelectivelyHedgedState(ServiceWrapper serviceWrapper)
			: base(serviceWrapper)
		{
		}

		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "SelectivityModules.Units";
				yield return "Consumer.AssignToPsu";
				yield return "Consumer.SelectiveHedgingAssignment";
			}
		}

		public override void  Execute(IGraph model,
			IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			var stateOptionalString = StructureHelper.GetSelectivityModulesStateOption(model, "SelectivityModules.State.NotSelectivelyHedged");
			// The consumers are materialized once, so Any and Count below work on the same
			// snapshot.
			var notSelectivelyHedgedConsumers = StructureHelper.GetNotSelectivelyHedgedConsumers(model).ToList();
			
			// Unlike the non-selective protection state, this option is never hidden. An empty
			// result still shows the default text.
			stateOptionalString.Visible = true;
			stateOptionalString.Value = notSelectivelyHedgedConsumers.Any() 
				? ServiceWrapper.GetProgramText("PsuAssistant.Selectivity.NonSelectiveProtectionText").SimpleFormat(notSelectivelyHedgedConsumers.Count)
				: ServiceWrapper.GetProgramText("PsuAssistant.Selectivity.NonSelectiveProtectionDefaultText");
		}
	}
}
