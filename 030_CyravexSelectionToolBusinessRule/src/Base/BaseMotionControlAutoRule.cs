/*
 * Auto rule that gives subclasses helpers to reset device properties when motion control is
 * deselected. The device query is deferred, and a fresh MotionControlDeviceAnalyzer supplies the
 * controller device types for each device tested.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Attributes;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
	[Rule(ID = "Base_MotionControlAuto", ApplicationScope = "Base", Description = "Resets property values for all devices when the MotionControl functionality (SpecialModules / CpuWithoutApi) is deselected.")]
	public class BaseMotionControlAutoRule : BaseRule
	{
		public BaseMotionControlAutoRule()
		{
			RuleType = "Auto";
		}

		protected IEnumerable<Device> GetMotionControlSupportedDevices()
		{
			return SolutionGraph.GetIdentifiables<Device>()
				.Where(d => new MotionControlDeviceAnalyzer().ControllerDeviceTypes.Contains(d.DeviceTypeId));
		}

		/// <summary>
		/// Leaves a device with absolute synchronization unchanged and ignores a null or empty
		/// property name. Otherwise it writes 0 into the named property.
		/// </summary>
		protected void ResetDevicePropertyOnExtendedMotionControlOff(Device device, string deviceProperty)
		{
			if (device.GetProperty("SynchronizationFunctionality") as string ==
			    "SynchronizationFunctionality.Absolute")
				return;

			if (string.IsNullOrEmpty(deviceProperty))
				return;
			device[deviceProperty] = 0;
		}
	}
}
