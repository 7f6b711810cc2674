/*
 * Warns when the CPUs of a highly available S7_400 device are not plugged into matching slots.
 * With one central rack, that rack must be a RackUr2h, and each CPU's slot names, sorted by rack
 * position, must equal those of the previous CPU. With two central racks, each rack's CPU slot
 * names are concatenated and compared rack to rack. No fact is retracted.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S7_400
{
	/// <summary>
	/// Regel für die Prüfung ob CPUs pro Zentralgryppe gleiche Steckplatzbelegungen haben.
	/// </summary>
	public class HighCpusNotInSameSlotRule : BaseDeviceRuleS7400
	{
		public HighCpusNotInSameSlotRule()
		{
			RuleType = "Warning";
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

			// mögliche Abbruchbedingungen
			if (racks.Count < 1 || racks.Count > 2)
			{
				// Zero or more than two central racks are not compared by this rule.
				return;
			}

			// nur eine UR2H
			if (racks.Count == 1)
			{
				var rack = racks.FirstOrDefault();

				if (!(rack != null && ProductService.IsMemberOfArticleGroup(rack.Mlfb, "RackUr2h")))
				{					
					return;
				}
				var mo = rack.GetPluggedModules(deviceGraph).Where(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Cpu")).ToList();

				// A single CPU has no partner to compare with.
				if (mo.Count < 2)
				{
					return;
				}

				var vorherigeSlotbelegung = new List<string>();

				foreach (var module in mo)
				{
					var slotbelegung = module.GetSlotsIncoming(deviceGraph).OrderBy(s => s.SlotPositionInRack).Select(s => s.Name);

					// SequenceEqual checks names and their order; CPU slots [A, B] followed by [A,
					// C] give a warning, and the first mismatch ends the check.
					if (vorherigeSlotbelegung.Any() && !vorherigeSlotbelegung.SequenceEqual(slotbelegung))
					{
						ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
						return;
					}

					vorherigeSlotbelegung = slotbelegung.ToList();
				}
			}
			// zwei UR2H
			else
			{
				var vorherigeSlotbelegung = new List<string>();

				// In this branch neither rack is checked for the RackUr2h group; a rack whose CPUs
				// use slots [X] compared with one using [X, Y] differs in length and warns.
				foreach (var rack in racks)
				{
					var moduls = rack.GetPluggedModules(deviceGraph).Where(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Cpu")).ToList();
					var slotBelegungen = new List<string>();

					foreach (var mod in moduls)
					{
						slotBelegungen.AddRange(mod.GetSlotsIncoming(deviceGraph).OrderBy(s => s.SlotPositionInRack).Select(s => s.Name).ToList());
					}

					if (vorherigeSlotbelegung.Any() && !vorherigeSlotbelegung.SequenceEqual(slotBelegungen))
					{
						ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
						return;
					}
					vorherigeSlotbelegung = slotBelegungen.ToList();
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
