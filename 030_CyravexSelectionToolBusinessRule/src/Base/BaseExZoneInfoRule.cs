/*
 * Flags a device when an unplugged rack of it holds a module, other than interface modules and
 * CPUs, whose catalog ExZone property is true. OnDeviceSelected only stores each non-null graph
 * and device as a pair in WhenResults. Then reads those pairs back and does the checking, so it
 * relies on OnDeviceSelected having run first.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Attributes;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
	[Rule(ID = "Base_ExZone_Info", ApplicationScope = "Base", Description = "Warning if any module with ExZone is plugged in an unplugged rack.")]
	public class BaseExZoneInfoRule : PureBaseDeviceRule, IAcknowledgeableRule
	{
		public BaseExZoneInfoRule()
		{
			RuleType = "Info";
		}
		#region Device

		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			if (deviceGraph == null)
				return;
			Device device = GetDevice(deviceGraph);
			if (null == device)
				return;
			// Then relies on this order, reading index 0 as the graph and index 1 as the device.
			WhenResults.Add(new RuleConstraint(
				new object[] { deviceGraph, device }, this));
		}
		#endregion
		#region Then

		public override void Then()
		{
			base.Then();
			IEnumerable<object[]> directResults = GetWhenResultObjects<object[]>();
			foreach (object[] directResultArray in directResults)
			{
				var deviceGraph = directResultArray[0] as ISolutionGraph;
				var device = directResultArray[1] as Device;
				if (deviceGraph == null || device == null)
					continue;

				foreach (Rack unplugedRack in device.GetArticlesUnplugged<Rack>(deviceGraph))
				{
					IEnumerable<Module> pluggedModules = unplugedRack.GetPluggedModules(deviceGraph);
					var imCpuArticleGroups = new List<string>{"Interfacemodule", "Cpu"};

					// A module is kept only if none of its article group names is Interfacemodule
					// or Cpu, and only the kept modules are checked for ExZone.
					List<Module> modulesWithoutImOrCpu = pluggedModules
						.Where(module => !ProductService.GetArticleGroupNames(module.Mlfb).Intersect(imCpuArticleGroups).Any())
						.ToList();

					if (modulesWithoutImOrCpu.Any())
					{
						// A null ExZone value counts as false, so only an explicit true adds the
						// violation.
						if (modulesWithoutImOrCpu
							.Select(pluggedModule => ProductService.GetArticlePropertyValue(pluggedModule.Mlfb, "ExZone"))
							.Any(exZone => !exZone.IsNull && exZone.AsBool()))
						{
							ConstraintViolations.Add(new RuleConstraintViolation
							{
								Object = device,
								InvolvedObjects = new[] {device.Name},
								Rule = this
							});
							// Stops scanning further racks, so each stored pair yields at most one
							// violation.
							break;
						}
					}
				}
			}
		}
		#endregion
	}

}
