/*
 * Shows the no-IPC power supply disclaimer only while the control type is the software controller
 * and the IPC option offers no values. It runs again whenever the "SoftwareController" or
 * "Control" option changes.
 */
namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    using System.Collections.Generic;
    using Graph;
    using Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

    internal sealed class PowerSupplyNoIpcDisclaimer : TriggeredAction
	{
		public PowerSupplyNoIpcDisclaimer(ServiceWrapper serviceWrapper)
			: base(serviceWrapper)
		{
		}

		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "SoftwareController";
				yield return "Control";
			}
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			var optionNoIpcDisclaimer = StructureHelper.GetNoIpcDisclaimerOption(model);
			var optionTypeOfControl = StructureHelper.GetControlOption(model);
			var optionIpcMlfb = StructureHelper.GetIpcOption(model);

			// Both conditions must hold, so an IPC option with any available value hides the
			// disclaimer even for a software controller.
			optionNoIpcDisclaimer.Visible = IsSoftwareController(optionTypeOfControl) && optionIpcMlfb.AvailableValues.Count == 0;
		}

		/// <summary>
		/// An unset control option returns false, because HasValue is checked before Value is read.
		/// </summary>
		private static bool IsSoftwareController(UserSelectionConfiguratorOptionalString typeOfControl)
		{
			return typeOfControl.HasValue && typeOfControl.Value == "PlantConfigurator.System.S71500SoftwareController";
		}
	}
}
