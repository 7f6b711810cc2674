/*
 * Raises an acknowledgeable info notice naming the device when any module in the racks of an
 * ET200_M device belongs to the NotWithS7500FControllerCompatible article group. The device and
 * its graph are not retracted.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200M
{
	public class ModuleNotWithS71500FControllerCompatibleInfoRule : BaseDeviceRuleEt200M, IAcknowledgeableRule
	{
		public ModuleNotWithS71500FControllerCompatibleInfoRule()
		{
			this.RuleType = RuleTypes.Info;
		}

		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			var device = this.GetDevice(deviceGraph);

			if (device is null)
			{
				return;
			}

			var pluggedModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "NotWithS7500FControllerCompatible", deviceGraph, this.ProductService);

			if (pluggedModules.Any() == true)
			{
				// There is one notice per device, however many matching modules are found.
				this.ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this, InvolvedObjects = new object[] { device.Name } });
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
