/*
 * Warns when motion control is enabled on a device that has no CPU module in its racks. Subclasses
 * pass a device type id, and When narrows evaluation to devices of that type. OnDeviceSelected
 * then applies the CPU and motion checks, using one analyzer created in the constructor.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Attributes;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
	[Rule(ID = "Base_MotionControlNoCpu", ApplicationScope = "Base", Description = "Checks if the motion control is only selected for modules with CPU. An error is triggered if the CPU is not selected and if the motion control is selected.")]
	public abstract class BaseMotionControlNoCpuRule : BaseDeviceRule
	{
		private readonly string _deviceTypeId;
		private readonly MotionControlDeviceAnalyzer _deviceAnalyzer;

		protected BaseMotionControlNoCpuRule(string deviceTypeId)
		{
			_deviceTypeId = deviceTypeId;
			_deviceAnalyzer = new MotionControlDeviceAnalyzer();
			RuleType = "Warning";
		}

		protected override void OnDeviceSelected(Device device)
		{
			var plightedModules = device.GetArticlesPluggedInRacks<Module>(SolutionGraph)
				.Where(c => _deviceAnalyzer.IsArticleCpu(ProductService, c.Mlfb)).ToList();

			// The CPU check comes first, so motion is examined only when no CPU module was found.
			if (!plightedModules.Any() && IsMotionControlActive(device))
				ConstraintViolations.Add(new RuleConstraintViolation {Object = device, Rule = this});
		}

		private bool IsMotionControlActive(Device device)
		{
			return device != null && _deviceAnalyzer.IsMotionEnabled(device);
		}

		/// <summary>
		/// Short-circuits: when base.When() is false the device iteration is not run.
		/// </summary>
		public override bool When()
		{
			return base.When() && IterateDevices(
				d => _deviceTypeId == d.DeviceTypeId);
		}
	}
}
