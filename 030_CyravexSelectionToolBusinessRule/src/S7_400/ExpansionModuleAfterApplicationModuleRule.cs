using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using static Cyravex.Business.SelectionTool.Model.Mlfbs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S7_400
{
	/// <summary>
	/// Regel für die Prüfung ob Erweiterungsgeräte hinter Anwendungsmodule gepluggt wurden.
	/// </summary>
	public class ExpansionModuleAfterApplicationModuleRule : BaseDeviceRuleS7400
	{
		public ExpansionModuleAfterApplicationModuleRule()
		{
			RuleType = "Error";
		}

		/// <summary>
		/// Entfernt mögliche Belegungen von Steckplätzen, die exklusiv nur von Erweiterungsmodulen belegt werden können.
		/// </summary>
		/// <param name="availableSlots">Verfügbare Steckplätze</param>
		/// <returns>Verfügbare Steckplätze für Anwendungsmodule</returns>
		private static Dictionary<int, int> CutOutExclusiveSlot(Dictionary<int, int> availableSlots)
		{
			// Keeps only entries whose value is not also a key in the input. Example: application
			// modules at 3 and 4 give {4:5, 5:6}; 4:5 is dropped because 5 is a key, leaving
			// {5:6}.
			var applicationModuleAvailableSlots = new Dictionary<int, int>();

			foreach (var slot in availableSlots)
			{
				if (!availableSlots.Keys.Contains(slot.Value))
				{
					applicationModuleAvailableSlots.Add(slot.Key, slot.Value);
				}
			}
			return applicationModuleAvailableSlots;
		}

		/// <summary>
		/// Prüft ob Umsetzer benötigt wird
		/// </summary>
		/// <param name="applicationModuleSlots">Angesteckte Anwendungsmodul</param>
		/// <param name="orderedExpensionModuleSlots">Angesteckte Erweiterungsmodule</param>
		/// <returns>True falls keine Umsetzer benötigt wird</returns>
		private static bool IsOrderRight(IEnumerable<Slot> applicationModuleSlots, IEnumerable<Slot> orderedExpensionModuleSlots)
		{						
			var appModulSlotPos = applicationModuleSlots.Select(module => module.SlotPositionInRack).ToList();
			var orderedExpModulSlotPos = orderedExpensionModuleSlots.Select(module => module.SlotPositionInRack).ToList();			

			// Key is the slot directly after an application module and value the slot after that.
			// Removing chained entries keeps a slot that is itself "directly after" another module
			// from also counting as a second-position slot.
			var availableAppModulSlotPos = CutOutExclusiveSlot(appModulSlotPos.ToDictionary(position => position + 1, position => position + 2));
			
			// Each expansion slot must be either directly after an application module (a key) or
			// second after it (a value). The second position is valid only if the first position
			// also holds an expansion module.
			foreach (var slotpos in orderedExpModulSlotPos)
			{
				// Im Gültigen Bereich für Belegungen von Anwendungsmodulen
				if (availableAppModulSlotPos.ContainsValue(slotpos))
				{
					// Bei Doppelbreiten sind auch im darunterliegenden Steckplatz schon Module bzw. Umsetzer verplanent
					// Überspringen ist jedoch nur sicher wenn Doppelbreiten in Sortierten Reihenfolge angesteckt werden
					if (availableAppModulSlotPos.ContainsKey(slotpos - 1) && orderedExpModulSlotPos.Contains(slotpos - 1))
					{
						continue;
					}
					else // Doppelbreite darunter gestecker worden => Unterer Slot schon belegt
					{
						return false;
					}
				}
				else if (!availableAppModulSlotPos.ContainsKey(slotpos))
				{
					return false;
				}
			}
			return true;
		}

		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			var device = GetDevice(deviceGraph);

			foreach (var rack in device.GetArticlesUnplugged<Rack>(deviceGraph))
			{
				var pluggedModules = rack.GetPluggedModules(deviceGraph).ToList();
				// Application modules are recognised only by this exact order number.
				var applicationModules = pluggedModules.Where(module => module.Mlfb == "6DD1607-0AA2").ToList();
				var expensionModules = pluggedModules.Where(module => S7400.ExpensionModules.GetExpensionModules.Contains(module.Mlfb)).ToList();

				// Erweiterungsmodule ohne Anwendungsmodule verbauven
				if (expensionModules.Any() && !applicationModules.Any())
				{
					ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
					// The device and its graph are retracted after an error, as every error rule
					// here does.
					FactLocator.Retract(device);
					FactLocator.Retract(deviceGraph);
				}

				// Anwendungsmodule unterhalb von Erweiterungsmodule
				if (applicationModules.Any() && expensionModules.Any())
				{
					// Kept as a lazy query, so the slots are looked up again each time
					// IsOrderRight enumerates them.
					var applicationModulSlots = applicationModules.Select(applicationModule => applicationModule.GetSlotIncoming(deviceGraph));

					var orderedExpensionModuleSlots = expensionModules
						.Select(module => module.GetSlotIncoming(deviceGraph))
						.OrderBy(slot => slot.SlotPositionInRack);

					if (!IsOrderRight(applicationModulSlots, orderedExpensionModuleSlots))
					{
						ConstraintViolations.Add(new RuleConstraintViolation
						{
							Object = device,
							InvolvedObjects = new object[] { expensionModules.FirstOrDefault(), applicationModules.FirstOrDefault() },
							Rule = this,
						});
						FactLocator.Retract(device);
						FactLocator.Retract(deviceGraph);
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
