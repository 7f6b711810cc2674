/*
 * Raises an error when the computed current module count of an ET200_M device exceeds its computed
 * maximum. The maximum goes into InvolvedObjects as an int, and the device and its graph are
 * retracted.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.Et200M
{
	public class MaxModulesExceededRule : BaseDeviceRuleEt200M
	{
		public MaxModulesExceededRule()
		{
			this.RuleType = RuleTypes.Error;
		}

		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			var device = this.GetDevice(deviceGraph);

			if (device is null)
			{
				return;
			}

			var currentCount = this.CalculationService.CalculateValueWithUnit("Limits.ModuleCount.Current", device, deviceGraph);
			var maxCount = this.CalculationService.CalculateValueWithUnit("Limits.ModuleCount.Max", device, deviceGraph);

			// A null or zero maximum counts as no limit, so 12 modules against a maximum of 0
			// pass. With a maximum of 8, nine modules fail and eight pass.
			if (maxCount.IsNull || maxCount == (0).As(Unit.Number))
			{
				return;
			}

			if (currentCount > maxCount)
			{
				this.ConstraintViolations.Add(new RuleConstraintViolation
				{
					Object = device,
					Rule = this,
					InvolvedObjects = new object[] { maxCount.AsInt() }
				});
				this.FactLocator.Retract(device);
				this.FactLocator.Retract(deviceGraph);
			}
		}

		public override bool When()
		{
			if (!base.When())
			{
				return false;
			}

			return this.IterateDevices(d => "ET200_M" == d.DeviceTypeId);
		}
	}
}
