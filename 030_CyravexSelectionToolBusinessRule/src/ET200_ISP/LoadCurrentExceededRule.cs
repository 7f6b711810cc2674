/*
 * Reports an error when the current an ET200_ISP device needs exceeds what its power supply
 * modules can deliver. The needed current comes from the calculation service's
 * "Limits.PowerSupplyCurrent.Current" value. The limit is the smallest "PowerSupplyCurrent" among
 * the plugged "PowerSupply" modules.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP
{
	public class LoadCurrentExceededRule : BaseDeviceRuleEt200Isp
	{
		public LoadCurrentExceededRule()
		{
			RuleType = "Error";
		}

		protected override void OnDeviceSelected(Cyravex.Business.SelectionTool.Model.ISolutionGraph deviceGraph)
		{
			var device = GetDevice(deviceGraph);

			var currentNeeded = CalculationService.CalculateValueWithUnit("Limits.PowerSupplyCurrent.Current", device, deviceGraph);
			var currentMax = GetPowerSupplyMaxConsumption(device);

			// Passes when the needed current is less than or equal to the limit.
			if (currentNeeded <= currentMax)
				return;

			// Both values go into InvolvedObjects as whole milliamperes, limit first. For example,
			// a limit of 1.2 A and a need of 1.5 A become 1200 and 1500.
			var violation = new RuleConstraintViolation
			{
				Object = device,
				Rule = this,
				InvolvedObjects = new object[] {
					currentMax.AsUnit(Unit.MilliAmpere).AsInt(),
					currentNeeded.AsUnit(Unit.MilliAmpere).AsInt()
				}
			};


			ConstraintViolations.Add(violation);
			FactLocator.Retract(device);
			FactLocator.Retract(deviceGraph);
		}

		private ValueWithUnit GetPowerSupplyMaxConsumption(Cyravex.Business.SelectionTool.Model.Device device)
		{
			var modules = device.GetArticlesAllPluggedInRacks<Cyravex.Business.SelectionTool.Model.Module>(SolutionGraph)
				.Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "PowerSupply")).ToList();

			// With no power supply module, or none that carries "PowerSupplyCurrent", the limit is
			// a null value in amperes.
			if (false == modules.Any()) return ValueWithUnit.CreateNull(Unit.Ampere);
			if (false == modules.Any(ps => ps.GetProperty("PowerSupplyCurrent") != null)) return ValueWithUnit.CreateNull(Unit.Ampere);

			// The minimum is taken because the weakest supply bounds the device. A property value
			// that is not a double counts as 0 here, which makes the limit 0.
			return ValueWithUnit.Create(modules
				.ToList()
				.Where(ps => ps.GetProperty("PowerSupplyCurrent") != null)
				.Select(powerSupply => powerSupply.GetProperty("PowerSupplyCurrent") is double ? (double)powerSupply.GetProperty("PowerSupplyCurrent") : 0)
				.ToList().Min(current => current), Unit.Ampere);
		}

		public override bool When()
		{
			return base.When() && IterateDevices(d => "ET200_ISP" == d.DeviceTypeId);
		}
	}
}
