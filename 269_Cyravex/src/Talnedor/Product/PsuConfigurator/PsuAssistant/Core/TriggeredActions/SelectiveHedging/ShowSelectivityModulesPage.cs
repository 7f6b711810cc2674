/*
 * Recomputes the visibility of the selectivity modules page whenever the selected power supply
 * changes, by combining four checks on the selected article number.
 */
using System.Collections.Generic;
using Cyravex.Business.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.SelectiveHedging
{
	/// <summary>
	/// Shows the selectivity modules page if neccessary.
	/// </summary>
	internal class ShowSelectivityModulesPage : TriggeredAction
	{
		public ShowSelectivityModulesPage(ServiceWrapper serviceWrapper) : base(serviceWrapper)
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
			UserSelectionConfiguratorComposition cnxExtensionModulesPage = StructureHelper.GetSelectivityModulesPage(model);
			string mlfb = StructureHelper.GetSelectedPowerSupply(model);
			bool is8600Psu = ServiceWrapper.PsuAssistantHelper.IsPsu8600(mlfb, ServiceWrapper.ProductService);
			bool isDc24VPsu = ServiceWrapper.Dc24VoltCalculationService.IsDc24VPowerSupply(mlfb);
			bool hasPossibleSelectivityModules = ServiceWrapper.SelectivityModuleManager.HasPossibleSelectivityModules(mlfb);
			bool isNoSiplus = !ServiceWrapper.ProductService.IsMemberOfArticleGroup(mlfb, "Siplus");

			// All four checks must hold: the PSU is DC 24 V, is not in the Siplus group, has
			// possible selectivity modules and is not an 8600. The 8600 check is the reverse of
			// the one for the CNX extension modules page, so for one PSU at most one of the two
			// pages shows.
			cnxExtensionModulesPage.Visible = !is8600Psu && isDc24VPsu && isNoSiplus && hasPossibleSelectivityModules;
		}
	}
}
