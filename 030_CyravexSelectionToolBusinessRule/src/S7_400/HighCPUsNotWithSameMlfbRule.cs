/*
 * Raises an error when a highly available S7_400 device holds CPUs with differing order numbers,
 * then retracts the device and its graph from FactLocator.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S7_400
{
	/// <summary>
	/// Regel für die Prüfung ob CPUs gleiche Mlfbs haben.
	/// </summary>
	public class HighCpusNotWithSameMlfbRule : BaseDeviceRuleS7400
	{
		public HighCpusNotWithSameMlfbRule()
		{
			RuleType = "Error";
		}

		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			var device = GetDevice(deviceGraph);

			// Hochverfügbar?
			bool hochVerfuegbar = false;
			// A missing or unparsable property leaves the flag false, so the whole check is
			// skipped.
			bool.TryParse(device["HighlyAvailable.Cpu.S7_400H"] as string, out hochVerfuegbar);
			if (!hochVerfuegbar)
			{
				return;
			}

			var cpuList = device.GetArticlesPluggedInRacks<Module>(deviceGraph).Where(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Cpu")).ToList();

			if (cpuList.Count < 2)
			{
				return;
			}

			var mlfb = string.Empty;

			// Each CPU is compared with the one before it; for A, A, B the mismatch is found at B,
			// one violation is added and the loop stops.
			foreach (var cpu in cpuList)
			{
				if (!string.IsNullOrEmpty(mlfb) && mlfb != cpu.Mlfb)
				{
					ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
					FactLocator.Retract(device);
					FactLocator.Retract(deviceGraph);
					break;
				}

				mlfb = cpu.Mlfb;
			}
		}

		public override bool When()
		{
			if (!base.When())
			{
				return false;
			}

			return IterateDevices(d => "S7_400" == d.DeviceTypeId);
		}
	}
}
