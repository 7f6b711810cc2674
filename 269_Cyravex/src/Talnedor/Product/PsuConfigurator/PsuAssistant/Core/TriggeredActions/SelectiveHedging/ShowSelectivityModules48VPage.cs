/*
 * Shows or hides the 48 V selectivity modules page on every change of the selected power supply,
 * based solely on whether the selected PSU is a DC 48 V supply.
 */
using System.Collections.Generic;
using Cyravex.Business.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.SelectiveHedging
{
	/// <summary>
	/// Show the selectivity modules 48 V page if needed
	/// </summary>
	internal class ShowSelectivityModules48VPage : TriggeredAction
	{
		public ShowSelectivityModules48VPage(ServiceWrapper serviceWrapper) : base(serviceWrapper)
		{
		}

		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "SelectedPowerSupply";
			}
		}
		
		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			// Show the page only if is needed for selective hedging
			UserSelectionConfiguratorComposition cnxExtensionModulesPage = StructureHelper.GetSelectivityModules48VPage(model);
			string powerSupplyMlfb = StructureHelper.GetSelectedPowerSupply(model);
			// Visibility is recomputed on each run, so choosing a non-48 V supply hides a page
			// that was shown earlier.
			cnxExtensionModulesPage.Visible = ServiceWrapper.Dc48VoltCalculationService.IsDc48VPowerSupply(powerSupplyMlfb);
		}
	}
}
