/*
 * Enforces CPU placement in the central racks of a highly available S7_400 device. A RackUr2h rack
 * may hold two CPUs split across its two halves, and any other central rack may hold at most one.
 * The first breach adds one error, retracts the device and its graph, and ends the check.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using static Cyravex.Business.SelectionTool.Model.Mlfbs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S7_400
{
	/// <summary>
	/// Regel für die Prüfung ob in jedem Rack max. 1 CPU vorhanden ist.
	/// </summary>
	public class HighMaxOneCpuPerRackRule : BaseDeviceRuleS7400
	{
		public HighMaxOneCpuPerRackRule()
		{
			RuleType = "Error";
		}

		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			var device = GetDevice(deviceGraph);

			// Hochverfügbar?
			bool hochVerfuegbar = false;
			bool.TryParse(device["HighlyAvailable.Cpu.S7_400H"] as string, out hochVerfuegbar);
			if (!hochVerfuegbar)
			{
				return;
			}

			var racks = device.GetArticlesUnplugged<Rack>(deviceGraph).Where(ra => ra.RackType == "Central").ToList();

			// mögliche Abbruchbedingung
			if (racks.Count < 1 || racks.Count > 2)
			{
				// Zero or more than two central racks are left unchecked.
				return;
			}

			foreach (var rack in racks)
			{
				// 2 CPU im gleichen UR2H?
				if (rack != null && ProductService.IsMemberOfArticleGroup(rack.Mlfb, "RackUr2h"))
				{
					var cpuModules = rack.GetPluggedModules(deviceGraph).Where(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Cpu")).ToList();

					// More than two CPUs is a violation; fewer than two skips the slot check
					// for this rack only.
					if (cpuModules.Count > 2)
					{
						ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
						FactLocator.Retract(device);
						FactLocator.Retract(deviceGraph);
						return;
					}
					if (cpuModules.Count != 2)
					{
						continue;
					}

					// i counts CPUs in the order GetPluggedModules returns them, not by slot
					// position; the first must use only slots at or below 8, the second only slots
					// at 9 or above.
					var i = 1;
					foreach (var slotPositions in cpuModules.Select(cpu => cpu.GetSlotsIncoming(deviceGraph).OrderBy(s => s.SlotPositionInRack).Select(s => s.SlotPositionInRack)))
					{
						if (i == 1)
						{
							// Example: a first CPU on slots 3 and 4 passes, while one touching
							// slot 9 fails.
							if (slotPositions.Any(pos => pos > 8))
							{
								ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
								FactLocator.Retract(device);
								FactLocator.Retract(deviceGraph);
								return;
							}
						}
						if (i == 2)
						{
							// Example: a second CPU on slots 12 and 13 passes, while any slot
							// below 9 fails; two CPUs in the same half are therefore always caught
							// by one of the two checks.
							if (slotPositions.Any(pos => pos < 9))
							{
								ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
								FactLocator.Retract(device);
								FactLocator.Retract(deviceGraph);
								return;
							}
						}
						i++;
					}					
				}
				// mehr als eine CPU im Rack
				else
				{
					// Outside RackUr2h, only one CPU is allowed per central rack.
					var cpuModules = rack.GetPluggedModules(deviceGraph).Where(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Cpu")).Count();
					if (cpuModules > 1)
					{
						ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
						FactLocator.Retract(device);
						FactLocator.Retract(deviceGraph);
						return;
					}
				}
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
