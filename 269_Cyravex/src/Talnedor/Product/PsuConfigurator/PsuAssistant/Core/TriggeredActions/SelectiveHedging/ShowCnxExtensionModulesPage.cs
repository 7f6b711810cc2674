/*
 * Sets whether the CNX extension modules page is visible each time the selected power supply
 * changes. The page shows only when the PSU is an 8600 and selectivity modules are possible for
 * it.
 */
using System.Collections.Generic;
using Cyravex.Business.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.SelectiveHedging
{
	/// <summary>
	/// Show the CNX extension modules page if needed
	/// </summary>
	internal class ShowCnxExtensionModulesPage : TriggeredAction
	{
		public ShowCnxExtensionModulesPage(ServiceWrapper serviceWrapper) : base(serviceWrapper)
		{
		}

		public override IEnumerable<string> Triggers
		{
			get
			{
				// Only a change of the selected power supply reruns this action.
				yield return "SelectedPowerSupply";
			}
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			UserSelectionConfiguratorComposition cnxExtensionModulesPage = StructureHelper.GetCnxExtensionModulesPage(model);
			string psuMlfb = StructureHelper.GetSelectedPowerSupply(model);
			bool hasExtensionModules = ServiceWrapper.SelectivityModuleManager.HasPossibleSelectivityModules(psuMlfb);
			// The null check skips the 8600 lookup when no power supply is selected, so in that
			// case the page is hidden.
			bool is8600Psu = psuMlfb != null && ServiceWrapper.PsuAssistantHelper.IsPsu8600(psuMlfb, ServiceWrapper.ProductService);
			cnxExtensionModulesPage.Visible = is8600Psu && hasExtensionModules;
		}
	}
}
