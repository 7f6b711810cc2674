/*
 * On the "AutoCreate" trigger, shows or hides the four power supply options together, based only
 * on whether StructureHelper says a power supply should be created.
 */
namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    using System.Collections.Generic;
    using Graph;
    using Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

    internal class PowerSupplyPageVisibility : TriggeredAction
	{
		public PowerSupplyPageVisibility(ServiceWrapper serviceWrapper)
			: base(serviceWrapper)
		{
		}

		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "AutoCreate";
			}
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			var optionConcurrencyFactor = StructureHelper.GetConcurrencyFactorOption(model);
			var optionInputVoltage = StructureHelper.GetPowerSupplyInputVoltage(model);
			var optionProductLine = StructureHelper.GetProductLineOption(model);
			var optionPowerSupplyRedundancy = StructureHelper.GetPowerSupplyRedundancyOption(model);

			// One flag drives all four options, so none of them is shown on its own; a new power
			// supply option needs its own Visible assignment here.
			var isPowerSupply = StructureHelper.ShouldCreatePowerSupply(model);

			optionConcurrencyFactor.Visible = isPowerSupply;
			optionInputVoltage.Visible = isPowerSupply;
			optionProductLine.Visible = isPowerSupply;
			optionPowerSupplyRedundancy.Visible = isPowerSupply;
		}
	}
}
