/*
 * Supplies the compositions an AS-i unit may connect to, shared by the derived triggered actions.
 */
namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    using System.Collections.Generic;
    using Graph;
    using Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

    internal abstract class SetAsiCompositionToConnectToBase : TriggeredAction
	{
		protected SetAsiCompositionToConnectToBase(ServiceWrapper serviceWrapper)
			: base(serviceWrapper)
		{
		}

		/// <summary>
		/// Yields, in order, the central modules page itself, then each unit on the inside
		/// decentral page, then each unit on the outside decentral page. Each group appears only
		/// when its device type is set and its page is visible. Evaluation is lazy, so the checks
		/// run again on every enumeration.
		/// </summary>
		protected static IEnumerable<UserSelectionConfiguratorComposition> GetAllCompositionsToConnectTo(IGraph model)
		{
			var hasControlDeviceType = StructureHelper.HasControlDeviceType(model);
			var isSoftwareController = StructureHelper.GetSelectedControlDeviceType(model) == "S7_1500_Software_Controller";

			var controlUnits = UserSelectionStructureHelper.GetPage(model, "CentralModules");
			// A software controller control type never offers the central page as a target, even
			// when the page is visible.
			if (hasControlDeviceType && !isSoftwareController && controlUnits.Visible)
			{
				yield return controlUnits;
			}

			var hasPeripheryDeviceType = StructureHelper.HasPeripheryInsideDeviceType(model);
			var peripheryIn = UserSelectionStructureHelper.GetPage(model, "DecentralModules");
			if (hasPeripheryDeviceType && peripheryIn.Visible)
			{
				foreach (var list in StructureHelper.GetAllUnits(model, "DecentralModules"))
				{
					yield return list;
				}
			}

			var hasPeripheryOutsideDeviceType = StructureHelper.HasPeripheryOutsideDeviceType(model);
			var peripheryOut = UserSelectionStructureHelper.GetPage(model, "DecentralModulesOutside");
			if (hasPeripheryOutsideDeviceType && peripheryOut.Visible)
			{
				foreach (var list in StructureHelper.GetAllUnits(model, "DecentralModulesOutside"))
				{
					yield return list;
				}
			}
		}
	}
}
