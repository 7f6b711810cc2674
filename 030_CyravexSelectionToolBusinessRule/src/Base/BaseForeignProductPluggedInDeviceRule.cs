/*
 * Adds one Info violation per device when at least one module plugged in its racks is a foreign
 * product according to the product service. A device with no such module, or a graph with no
 * device, yields nothing.
 */
using Cyravex.Business.SelectionTool.Attributes;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using System.Linq;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
	[Rule(ID = "Base_ForeignProductPluggedInDevice_Info", ApplicationScope = "Base", Description = "Foreign Product is plugged in device. Open action and select correct supplier.")]
	public class BaseForeignProductPluggedInDeviceRule : BaseDeviceRule
	{
		public BaseForeignProductPluggedInDeviceRule()
		{
			RuleType = "Info";
		}
		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			Device device = GetDevice(deviceGraph);
			if (null == device)
				return;

			// Search all Module in the Device, which are from a foreign company.
			if (device.GetArticlesPluggedInRacks<Module>(deviceGraph).Any(mod => mod.IsForeignProduct(ProductService)))
				ConstraintViolations.Add(new RuleConstraintViolation(device, this));
		}
	}

}
