/*
 * Raises an error when a highly available S7_400 device has too many central racks, and retracts
 * the device and its graph from FactLocator.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S7_400
{
	/// <summary>
	/// Regel für die Prüfung ob mehr als 2 Zentralracks vorhanden sind.
	/// </summary>
	public class HighMoreThanTwoCentralRacksRule : BaseDeviceRuleS7400
	{
		public HighMoreThanTwoCentralRacksRule()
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

			// keine Abfrage erforderlich
			if (racks.Count < 1)
			{
				// Without a central rack there is nothing to count.
				return;
			}

			// mehr als 2 ZR
			if (racks.Count(rack => ProductService.IsMemberOfArticleGroup(rack.Mlfb, "RackUr2h")) > 1 || racks.Count > 2)
			{
				// Fires on more than one RackUr2h or on more than two central racks: one RackUr2h
				// plus one other rack passes, while two RackUr2h racks or any three racks fail.
				ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });

				FactLocator.Retract(device);
				FactLocator.Retract(deviceGraph);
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
