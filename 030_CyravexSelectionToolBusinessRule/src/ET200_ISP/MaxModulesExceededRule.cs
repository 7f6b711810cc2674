/*
 * Reports an error when an ET200_ISP device has more modules than its limit allows. The rule
 * builds its own calculation service for the "IoSystems" family and reads
 * "Limits.ModuleCount.Current" and "Limits.ModuleCount.Max". On a violation it passes the maximum
 * as an integer in InvolvedObjects and retracts the device and its graph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP
{
	public class MaxModulesExceededRule : BaseDeviceRuleEt200Isp
	{
		public MaxModulesExceededRule()
		{
			RuleType = "Error";
		}

		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			var device = GetDevice(deviceGraph);
			if (null == device)
				return;

			var family = SolutionFactory.CreateDeviceFamily("IoSystems");
			var deviceType = SolutionFactory.CreateDeviceType("ET200_ISP", family);
			var calculationService = CalculationServiceLocator.GetCalculationService(deviceType, ProductService);

			if (null == calculationService)
				throw new RuleException(this, "calculation service is null.");

			var current = calculationService.CalculateValueWithUnit("Limits.ModuleCount.Current", device, deviceGraph);
			var max = calculationService.CalculateValueWithUnit("Limits.ModuleCount.Max", device, deviceGraph);

			// A missing calculation service or a null maximum throws RuleException instead of
			// letting the device pass.
			if (null == max)
				throw new RuleException(this, "maxCount is null");

			// A maximum of zero skips the comparison, so such devices never violate this rule.
			if (max == 0.As(Unit.Number))
				return;

			// This uses a strict comparison: for example, with a maximum of 8, eight modules pass
			// and nine are a violation.
			if (current > max)
			{
				ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this, InvolvedObjects = new object[] { max.AsInt() } });
				FactLocator.Retract(device);
				FactLocator.Retract(deviceGraph);
			}
		}

		public override bool When()
		{
			if (!base.When()) return false;

			return IterateDevices(d => "ET200_ISP" == d.DeviceTypeId);
		}
	}
}
