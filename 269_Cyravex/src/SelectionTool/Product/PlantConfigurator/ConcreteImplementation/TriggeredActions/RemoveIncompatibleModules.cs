/*
 * When the communication option changes, removes modules that cannot work with Profibus from every
 * decentral unit's module list. It acts only if the selected inside periphery device type is
 * "ET200_SP" and the communication value is the Profibus key. Any other combination leaves the
 * model untouched.
 */
namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    using System.Collections.Generic;
    using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
    using Collections;
    using Graph;
    using Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

    internal sealed class RemoveIncompatibleModules : TriggeredAction
	{
		internal RemoveIncompatibleModules(ServiceWrapper serviceWrapper)
			: base(serviceWrapper)
		{
		}

		public override IEnumerable<string> Triggers
		{
			get { return "Communication".Yield(); }
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			var selectedPeripheryInsideDeviceType = StructureHelper.GetSelectedPeripheryInsideDeviceType(model);
			if (selectedPeripheryInsideDeviceType != "ET200_SP")
			{
				return;
			}

			var comm = StructureHelper.GetCommunicationOption(model);
			if (comm.Value == "PlantConfigurator.System.Profibus")
			{
				RemoveProfibusIncompatibleModules(model);
			}
		}

		private void RemoveProfibusIncompatibleModules(IGraph model)
		{
			// Collects the "UnitModules" list of each unit on the "DecentralModules" page. Each
			// element's MLFB is checked against the product service, and incompatible
			// communication modules are removed from their own list.
			var allDecentrals = StructureHelper.GetListForAllUnits(model, "DecentralModules", "UnitModules");
			foreach (var list in allDecentrals)
			{
				var elements = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, list);

				foreach (var element in elements)
				{
					var mlfbOption = StructureHelper.GetMlfbOption(model, element);
					if (Et200SpHelper.IsProfibusIncompatibleCommModule(mlfbOption.Value, this.ServiceWrapper.ProductService))
					{
						UserSelectionConfiguratorListHelper.RemoveListElement(model, list, element);
					}
				}
			}
		}
	}
}
