/*
 * Recomputes the power supply product line choices whenever input voltage or redundancy changes.
 * It filters all concrete power supply data to the chosen input voltage and, if redundancy is on,
 * keeps only units that support it. The result is reduced to distinct device types minus one
 * excluded type, and the Dc24Volt helper turns those into product line values.
 */
namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    using System.Collections.Generic;
    using System.Linq;
    using Cyravex.Business.SelectionTool.Specific.Dc24Volt;
    using Cyravex.SelectionTool.Business.Calculation.PowerSupplies;
    using Graph;
    using Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

    internal class PowerSupplyProductLineValues : TriggeredAction
	{
		public PowerSupplyProductLineValues(ServiceWrapper serviceWrapper)
			: base(serviceWrapper)
		{
		}

		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "InputVoltage";
				yield return "Redundancy";
			}
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			var option_redundancyPowerSupply = StructureHelper.GetPowerSupplyRedundancyOption(model);
			var option_inputVoltage = StructureHelper.GetPowerSupplyInputVoltage(model);
			var optionProductLine = StructureHelper.GetProductLinesForPowerSupply(model);

			var voltage = option_inputVoltage.Value;
			var isRedundancyEnabled = option_redundancyPowerSupply.Value;

			var allAvailablePowerSupplyUnitData = Dc24VoltUpdatePsPropertiesHelper.GetPowerSuppliesForInputVoltageType(
				Dc24VoltUpdatePsPropertiesHelper.GetAllConcretePowerSupplyData(this.ServiceWrapper.ProductService).ToList(),
				voltage);

			// The Where is lazy, so SupportsRedundancy is called for each unit only when the
			// device types are materialized below.
			if (isRedundancyEnabled)
			{
				allAvailablePowerSupplyUnitData = allAvailablePowerSupplyUnitData.Where(
					psu => RedundancyUpdater.SupportsRedundancy(psu.Mlfb, this.ServiceWrapper.ProductService));
			}

			// Example: if the voltage filter leaves units of types A, A and B and redundancy keeps
			// only the A units, the list becomes [A]. Distinct removes the duplicates that arise
			// when several units share a device type.
			var deviceTypes = allAvailablePowerSupplyUnitData
				.Select(powerSupplyData => powerSupplyData.DeviceType)
				.Where(dt => dt != "SitopPsu4200")
				.Distinct()
				.ToList();

			var valuePowerSupplySitopLite = Dc24VoltUpdatePsPropertiesHelper.GetAllPowerSupplyDeviceTypes(deviceTypes);

			SetAvailableValuesAndSelectValue(optionProductLine, valuePowerSupplySitopLite);
		}
	}
}
