/*
 * Decides which catalog entries an ET 200pro rack slot may offer, and which of them appear but are
 * disabled. GetFilterItems walks the catalog list and first routes each item by slot position: 0
 * is the power supply, 1 the interface module, and every other position is checked by the item's
 * top catalog folder. The per-family checks inspect the module plugged in the predecessor slot,
 * its article groups and the disconnection group (from CalculationServiceEt200Pro) that contains
 * it. A false result hides an item, while setting IsEnabled to false with a text id keeps it
 * visible but not selectable. The motion filter runs last, on the surviving list.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;
using Cyravex.SelectionTool.Business.Filters.Helper;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;

namespace Cyravex.SelectionTool.Business.Filters.Catalog
{
	/// <summary>
	/// Stateless apart from the two injected services, so one instance can serve any slot, device
	/// and solution graph passed to GetFilterItems.
	/// </summary>
	internal class CatalogFilterEt200Pro : ICatalogFilter
	{
		/// <summary>
		/// Catalog folder ids, matched against CatalogItem.Id directly or through
		/// ItemOrAncestorsHaveId. RepairSwitch is also compared with article group names from the
		/// product service.
		/// </summary>
		private const string RfId = "RfId";
		private const string IoLinkModule = "IO_Link_Module";
		private const string Accessories = "Accessories_Folder";
		private const string CpuModules = "CpuModules";

		private const string DisconnectingModule = "DisconnectingModule";
		private const string ElectronicModules = "ElectronicModules";
		private const string AnalogInputs = "Analog_Inputs";
		private const string AnalogOutputs = "Analog_Outputs";
		private const string DigitalInputs = "Digital_Inputs";
		private const string DigitalInputsOutputs = "Digital_Inputs_Outputs";
		private const string DigitalOutputs = "Digital_Outputs";
		private const string FSwitch = "F_Switch";
		private const string FrequencyConverter = "FrequencyConverter";
		private const string InterfaceModule = "InterfaceModule";
		private const string MotorStarter = "MotorStarter";
		private const string PowerModule = "PowerModule";
		private const string PowerSupply = "PowerSupply_Folder";
		private const string RepairSwitch = "RepairSwitch";
		private const string Valve = "Valve";

		/// <summary>
		/// Rack positions with their own rules in GetFilterItems; every other position takes the
		/// default branch.
		/// </summary>
		private const int PowerSupplySlotPositionInRack = 0;
		private const int InterfaceModuleSlotPositionInRack = 1;

		/// <summary>
		/// Text ids written to IsEnabledTextIds when an item stays in the list but is disabled.
		/// </summary>
		private const string CatalogDisabledTextIdFFrequencyConverterOnlyWithFSwitch =
			"CatalogDisabled.Et200Pro.CatalogDisabledTextIdFFrequencyConverterOnlyWithFSwitch";

		private const string CatalogDisabledTextIdFSwitchOnlyWithFailsafe =
			"CatalogDisabled.Et200Pro.CatalogDisabledTextIdFSwitchOnlyWithFailsafe";

		private const string CatalogDisabledTextIdFSwitchNotWithDisconnectionModuleRepairSwitchAndFSwitch =
			"CatalogDisabled.Et200Pro.CatalogDisabledTextIdFSwitchNotWithDiscModuleRepairSwitchAndFSwitch";

		private const string CatalogDisabledTextIdNotAvaibleForEthernetIp =
			"CatalogDisabled.Et200Pro.CatalogDisabledTextIdNotAvaibleForEthernetIp";

		private const string CatalogDisabledTextIdNonFailSafe =
			"CatalogDisabled.S7_1500.Standard";

		/// <summary>
		/// Applied to the finished list at the end of GetFilterItems.
		/// </summary>
		private readonly ICpuLoadStatusCatalogFilter _motionFilter;
		/// <summary>
		/// Decides per order number whether an article is failsafe.
		/// </summary>
		private readonly IFailsafeService _failsafeService;

		public CatalogFilterEt200Pro(ICpuLoadStatusCatalogFilter motionFilter, IFailsafeService failsafeService)
		{
			_motionFilter = motionFilter;
			_failsafeService = failsafeService;
		}

		/// <summary>
		/// Disables, but never removes, an article when the first interface module plugged anywhere
		/// in the device's racks is in the EthernetIp group and the article lacks the
		/// AvailableForEthernetIp group. Without a plugged interface module nothing changes.
		/// </summary>
		private static void DisableInvalidDeviceNetEthernetIp(Device device, CatalogItem catalogItem,
			ISolutionGraph solutionGraph,
			IProductService productService)
		{
			var module = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule", solutionGraph, productService).FirstOrDefault();
			if (null == module)
			{
				return;
			}

			var catalogItemArticleGroups = productService.GetArticleGroupNames(catalogItem.Mlfb).ToList();
			// Interface modules are exempt, so another interface module can still be chosen while
			// an EthernetIp one is plugged.
			if (catalogItemArticleGroups.Contains("Interfacemodule"))
			{
				return;
			}

			var modulArticleGroupNames = productService.GetArticleGroupNames(module.Mlfb).ToList();
			if (modulArticleGroupNames.Contains("EthernetIp") && !catalogItemArticleGroups.Contains("AvailableForEthernetIp"))
			{
				CatalogFilterHelper.DisableCatalogItem(catalogItem, CatalogDisabledTextIdNotAvaibleForEthernetIp);
			}
		}

		/// <summary>
		/// Routes by the Id of the item's top catalog folder. Folders not listed fall to the
		/// default and always pass.
		/// </summary>
		private bool CheckCatalogItemByTopParent(CatalogItem topParentCatalogItem, CatalogItem catalogItem, Slot currentSlot, Device device,
			ISolutionGraph solutionGraph, IProductService productService)
		{
			switch (topParentCatalogItem.Id)
			{
				case ElectronicModules:
					return CheckCatalogItemsForElectronicModules(catalogItem, currentSlot, device, solutionGraph, productService,
						_failsafeService);

				case PowerModule:
					return CheckCatalogItemsForPowerModules(catalogItem, currentSlot, solutionGraph, productService);

				case FSwitch:
					return CheckCatalogItemsForFSwitch(catalogItem, currentSlot, device, solutionGraph, productService);

				case DisconnectingModule:
					return CheckCatalogItemsForDisconnectingModule(catalogItem, currentSlot, device, solutionGraph, productService);

				case RepairSwitch:
					return CheckCatalogItemsForRepairSwitch(catalogItem, currentSlot, device, solutionGraph, productService);

				case MotorStarter:
					return CheckCatalogItemsForMotorStarter(catalogItem, currentSlot, device, solutionGraph, productService);

				case FrequencyConverter:
					return CheckCatalogItemsForFrequencyConverter(catalogItem, currentSlot, device, solutionGraph, productService,
						_failsafeService);

				default:
					return true;
			}
		}

		/// <summary>
		/// A disconnecting module is offered only after a plugged module that belongs to some
		/// disconnection group. Any null item, empty id, missing predecessor or empty predecessor
		/// slot hides it.
		/// </summary>
		private static bool CheckCatalogItemsForDisconnectingModule(CatalogItem catalogItem, Slot currentSlot, Device device,
			ISolutionGraph solutionGraph, IProductService productService)
		{
			if (null == catalogItem)
			{
				return false;
			}

			if (string.IsNullOrEmpty(catalogItem.Id))
			{
				return false;
			}

			var predecessorSlot = currentSlot.GetPredecessorSlot(solutionGraph);


			if (null == predecessorSlot)
			{
				return false;
			}

			// Hidden when the predecessor belongs to a disconnection group but is neither a 400 V
			// module nor an F-switch.
			if (NonFrailModuleAndDisconnectingGroup(device, predecessorSlot, solutionGraph, productService))
			{
				return false;
			}

			var preModule = predecessorSlot.PluggedModule(solutionGraph);

			if (null == preModule)
			{
				return false;
			}

			var disconnectingGroups =
				CalculationServiceEt200Pro.GetDisconnectionGroups(device, solutionGraph, productService);

			var relevantDisconnectingGroup =
				disconnectingGroups
					.Where(disconnectingGroup => disconnectingGroup.Modules.Contains(preModule))
					.LastOrDefault();

			// Only the presence of a matching group matters, so which matching group LastOrDefault
			// picks has no effect on the result.
			if (relevantDisconnectingGroup == null)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Throws when the device is null rather than returning false, unlike the null item check
		/// above it. The ElectronicModules folder itself always passes.
		/// </summary>
		private static bool CheckCatalogItemsForElectronicModules(CatalogItem catalogItem, Slot currentSlot, Device device,
			ISolutionGraph solutionGraph,
			IProductService productService, IFailsafeService failsafeService)
		{
			if (null == catalogItem)
			{
				return false;
			}

			if (null == device)
			{
				throw new System.Exception("device from slot is null");
			}

			if (string.IsNullOrEmpty(catalogItem.Id))
			{
				return false;
			}

			if (catalogItem.Id == ElectronicModules)
			{
				return true;
			}

			// On a device whose Failsafe value is truthy, only items under these folders stay. For
			// example, an item under Analog_Inputs continues to the checks below, while an item
			// under any other folder is hidden.
			if (device["Failsafe"].IsTruthy() &&
			    !CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem, DigitalInputs) &&
			    !CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem, DigitalInputsOutputs) &&
			    !CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem, DigitalOutputs) &&
			    !CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem, AnalogInputs) &&
			    !CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem, AnalogOutputs) &&
			    !CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem, Valve) &&
			    !CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem, RfId) &&
			    !CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem, IoLinkModule))
			{
				return false;
			}

			var predecessorSlot = currentSlot.GetPredecessorSlot(solutionGraph);
			if (null == predecessorSlot)
			{
				return false;
			}

			var moduleArticleGroups = CatalogFilterHelper.GetModuleArticleGroups(predecessorSlot, solutionGraph, productService).ToList();

			// No electronic module may directly follow a disconnection module or a repair switch.
			if (moduleArticleGroups.Contains("DisconnectionModule") || moduleArticleGroups.Contains(RepairSwitch))
			{
				return false;
			}

			// When the predecessor sits in a disconnection group whose start module is an
			// F-switch, only digital outputs or valves may follow.
			if (FswitchDisconnectingGroup(device, predecessorSlot, solutionGraph, productService)
			    && !CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem, DigitalOutputs)
			    && !CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem, Valve))
			{
				return false;
			}

			// Folders without an order number skip these article checks and pass.
			if (!string.IsNullOrEmpty(catalogItem.Mlfb))
			{
				if (!productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "ElectronicModule"))
				{
					return false;
				}

				// A null Failsafe value leaves failsafe articles allowed. Only an explicitly falsy
				// value hides them.
				var failsafe = device["Failsafe"];
				if (failsafe != null && failsafe.IsFalsy())
					return !failsafeService.IsFailsafe(catalogItem.Mlfb);
			}

			return true;
		}

		/// <summary>
		/// After the basic predecessor checks this always returns true, so a failsafe frequency
		/// converter is never hidden, only disabled. Non-failsafe articles and folders pass
		/// unchanged.
		/// </summary>
		private static bool CheckCatalogItemsForFrequencyConverter(CatalogItem catalogItem, Slot currentSlot, Device device,
			ISolutionGraph solutionGraph,
			IProductService productService, IFailsafeService failsafeService)
		{
			if (null == catalogItem)
			{
				return false;
			}

			if (string.IsNullOrEmpty(catalogItem.Id))
			{
				return false;
			}

			var predecessorSlot = currentSlot.GetPredecessorSlot(solutionGraph);


			if (null == predecessorSlot)
			{
				return false;
			}

			if (NonFrailModuleAndDisconnectingGroup(device, predecessorSlot, solutionGraph, productService))
			{
				return false;
			}

			if (!string.IsNullOrEmpty(catalogItem.Mlfb) && failsafeService.IsFailsafe(catalogItem.Mlfb))
			{
				var preModule = predecessorSlot.PluggedModule(solutionGraph);

				var disconnectingGroup =
					CalculationServiceEt200Pro.GetDisconnectionGroups(device, solutionGraph, productService)
						.FirstOrDefault(group => group.Modules.Contains(preModule));

				// The predecessor is in no disconnection group. A failsafe article that is also in
				// the Standard group stays enabled; any other is disabled.
				if (disconnectingGroup == null)
				{
					if (productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "Standard"))
					{
						return true;
					}

					catalogItem.IsEnabled = false;
					catalogItem.IsEnabledTextIds = new[] {CatalogDisabledTextIdFFrequencyConverterOnlyWithFSwitch};

					return true;
				}


				// Disabled when the predecessor's group contains a disconnection module earlier in
				// the rack. For example, a disconnection module at position 3 and a current slot
				// at 6 gives 3 < 6, so the item is disabled.
				if (disconnectingGroup.Modules.Any(m => productService.IsMemberOfArticleGroup(m.Mlfb, "DisconnectionModule") &&
				                                        m.GetSlotIncoming(solutionGraph).SlotPositionInRack <
				                                        currentSlot.SlotPositionInRack))
				{
					catalogItem.IsEnabled = false;
					catalogItem.IsEnabledTextIds = new[] {CatalogDisabledTextIdFFrequencyConverterOnlyWithFSwitch};
				}
			}

			return true;
		}

		/// <summary>
		/// Returns false only for a null item, an empty id or a missing predecessor. Every other
		/// rejection keeps the F-switch visible but disabled, with one of two text ids.
		/// </summary>
		private static bool CheckCatalogItemsForFSwitch(CatalogItem catalogItem, Slot currentSlot, Device device,
			ISolutionGraph solutionGraph,
			IProductService productService)
		{
			if (null == catalogItem)
			{
				return false;
			}

			if (string.IsNullOrEmpty(catalogItem.Id))
			{
				return false;
			}

			var predecessorSlot = currentSlot.GetPredecessorSlot(solutionGraph);

			if (null == predecessorSlot)
			{
				return false;
			}

			var modules = CatalogFilterHelper.GetModuleArticleGroups(predecessorSlot, solutionGraph,
				productService).ToList();

			// An F-switch may not directly follow a disconnection module, a repair switch or
			// another F-switch.
			if (modules.Contains("DisconnectionModule") || modules.Contains(RepairSwitch) || modules.Contains("Fswitch"))
			{
				catalogItem.IsEnabled = false;
				catalogItem.IsEnabledTextIds = new[] {CatalogDisabledTextIdFSwitchNotWithDisconnectionModuleRepairSwitchAndFSwitch};
				return true;
			}

			// The cast yields null for any non-string Failsafe value, which is handled the same as
			// a missing or empty one: the item is disabled.
			var failsafe = device["Failsafe"] as string;
			if (string.IsNullOrEmpty(failsafe))
			{
				catalogItem.IsEnabled = false;
				catalogItem.IsEnabledTextIds = new[] {CatalogDisabledTextIdFSwitchOnlyWithFailsafe};

				return true;
			}

			if (failsafe.IsFalsy())
			{
				catalogItem.IsEnabled = false;
				catalogItem.IsEnabledTextIds = new[] {CatalogDisabledTextIdFSwitchOnlyWithFailsafe};

				return true;
			}

			var preModule = predecessorSlot.PluggedModule(solutionGraph);


			// After an electronic power module the F-switch is allowed without looking at
			// disconnection groups.
			if (productService.IsMemberOfArticleGroup(preModule.Mlfb, "PowermoduleElectronic"))
			{
				return true;
			}

			var disconnectingGroups =
				CalculationServiceEt200Pro.GetDisconnectionGroups(device, solutionGraph, productService).ToList();

			// With no disconnection groups, or none containing the predecessor, the item stays
			// enabled.
			if (!disconnectingGroups.Any())
			{
				return true;
			}

			var relevantDisconnectingGroup =
				disconnectingGroups
					.FirstOrDefault(group => group.Modules.Contains(preModule));

			if (relevantDisconnectingGroup == null)
			{
				return true;
			}

			// Only one F-switch per disconnection group: if the predecessor's group already holds
			// one, the item is disabled.
			if (relevantDisconnectingGroup.Modules.Any(module => productService.IsMemberOfArticleGroup(module.Mlfb, "Fswitch")))
			{
				catalogItem.IsEnabled = false;
				catalogItem.IsEnabledTextIds =
					new[] { CatalogDisabledTextIdFSwitchNotWithDisconnectionModuleRepairSwitchAndFSwitch };
			}

			return true;
		}

		/// <summary>
		/// Applies only to interface-module articles on a device with a truthy Failsafe value.
		/// Non-failsafe ones are disabled with the shared standard text id, not removed.
		/// </summary>
		private static void DisableNonFailsafeModules(CatalogItem catalogItem, Device device, IProductService productService,
			IFailsafeService failsafeService)
		{
			if (null == device)
			{
				throw new System.Exception("device from slot is null");
			}

			if (string.IsNullOrEmpty(catalogItem.Mlfb) ||
			    !productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "Interfacemodule"))
			{
				return;
			}

			if (!device["Failsafe"].IsTruthy())
			{
				return;
			}

			if (!failsafeService.IsFailsafe(catalogItem.Mlfb))
			{
				CatalogFilterHelper.DisableCatalogItem(catalogItem, CatalogDisabledTextIdNonFailSafe);
			}
		}

		private static bool CheckCatalogItemsForMotorStarter(CatalogItem catalogItem, Slot currentSlot, Device device,
			ISolutionGraph solutionGraph,
			IProductService productService)
		{
			if (null == catalogItem)
			{
				return false;
			}

			if (string.IsNullOrEmpty(catalogItem.Id))
			{
				return false;
			}

			var predecessorSlot = currentSlot.GetPredecessorSlot(solutionGraph);


			if (null == predecessorSlot)
			{
				return false;
			}

			// A motor starter may not follow a module in the RepairSwitchSaftyLocal group.
			if (CatalogFilterHelper.GetModuleArticleGroups(predecessorSlot, solutionGraph, productService)
				.Contains("RepairSwitchSaftyLocal"))
			{
				return false;
			}

			if (NonFrailModuleAndDisconnectingGroup(device, predecessorSlot, solutionGraph, productService))
			{
				return false;
			}

			// The remaining rules apply only to electronic motor starters. Other motor starter
			// articles and folders pass here.
			if (productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "ElectronicMotorStarter"))
			{
				var preModule = predecessorSlot.PluggedModule(solutionGraph);
				if (null == preModule)
				{
					return true;
				}

				// Directly after an F-switch or a safety-local repair switch an electronic motor
				// starter is hidden, while directly after a disconnection module it is allowed.
				if (productService.IsMemberOfArticleGroup(preModule.Mlfb, "Fswitch") ||
				    productService.IsMemberOfArticleGroup(preModule.Mlfb, "RepairSwitchSaftyLocal"))
				{
					return false;
				}

				if (productService.IsMemberOfArticleGroup(preModule.Mlfb, "DisconnectionModule"))
				{
					return true;
				}

				var disconnectingGroups =
					CalculationServiceEt200Pro.GetDisconnectionGroups(device, solutionGraph, productService);

				var relevantDisconnectingGroup =
					disconnectingGroups.FirstOrDefault(g => g.Modules.Contains(preModule));

				if (relevantDisconnectingGroup == null)
				{
					return true;
				}

				// The predecessor's group must contain a disconnection module placed before the
				// predecessor. For example, a disconnection module at 2 and a predecessor at 4
				// passes, but one only at 5 hides the item. A predecessor outside every group
				// passes.
				if (!relevantDisconnectingGroup.Modules.Any(m =>
						productService.IsMemberOfArticleGroup(m.Mlfb, "DisconnectionModule") &&
						m.GetSlotIncoming(solutionGraph).SlotPositionInRack <
						preModule.GetSlotIncoming(solutionGraph).SlotPositionInRack))
				{
					return false;
				}
			}

			return true;
		}


		/// <summary>
		/// Power modules may not directly follow a disconnection module or a repair switch. Unlike
		/// the other checks, this one needs no device.
		/// </summary>
		private static bool CheckCatalogItemsForPowerModules(CatalogItem catalogItem, Slot currentSlot,
			ISolutionGraph solutionGraph,
			IProductService productService)
		{
			if (null == catalogItem)
			{
				return false;
			}

			if (string.IsNullOrEmpty(catalogItem.Id))
			{
				return false;
			}

			var predecessorSlot = currentSlot.GetPredecessorSlot(solutionGraph);

			if (null == predecessorSlot)
			{
				return false;
			}

			var moduleArticleGroups = CatalogFilterHelper.GetModuleArticleGroups(predecessorSlot, solutionGraph, productService)
				.ToList();

			if (moduleArticleGroups.Contains("DisconnectionModule") || moduleArticleGroups.Contains(RepairSwitch))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Hides the repair switch directly after another repair switch, after a non-400 V,
		/// non-F-switch module inside a disconnection group, and after a disconnection module that
		/// itself follows a repair switch.
		/// </summary>
		private bool CheckCatalogItemsForRepairSwitch(CatalogItem catalogItem, Slot currentSlot, Device device,
			ISolutionGraph solutionGraph, IProductService productService)
		{
			if (null == catalogItem)
			{
				return false;
			}

			if (string.IsNullOrEmpty(catalogItem.Id))
			{
				return false;
			}

			var predecessorSlot = currentSlot.GetPredecessorSlot(solutionGraph);

			if (null == predecessorSlot)
			{
				return false;
			}

			if (CatalogFilterHelper.GetModuleArticleGroups(predecessorSlot, solutionGraph, productService)
				.Any(articleGroup => articleGroup == RepairSwitch))
			{
				return false;
			}

			if (NonFrailModuleAndDisconnectingGroup(device, predecessorSlot, solutionGraph, productService))
			{
				return false;
			}

			var slotBeforePredecessor =
				predecessorSlot.GetPredecessorSlot(solutionGraph);

			if (null != slotBeforePredecessor)
			{
				// This looks two slots back: predecessor is a disconnection module and the slot
				// before it holds a repair switch.
				if (CatalogFilterHelper.GetModuleArticleGroups(predecessorSlot, solutionGraph, productService)
					.Any(articleGroup => articleGroup == "DisconnectionModule"))
				{
					var pluggedModule = slotBeforePredecessor.PluggedModule(solutionGraph);

					if (null != pluggedModule &&
					    CatalogFilterHelper.GetModuleArticleGroups(slotBeforePredecessor, solutionGraph, productService)
						    .Contains(RepairSwitch))
					{
						return false;
					}
				}
			}

			// Articles in the RepairSwitchSaftyLocal group are always hidden in this folder.
			if (!string.IsNullOrEmpty(catalogItem.Mlfb) &&
			    productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "RepairSwitchSaftyLocal"))
			{
				return false;
			}

			return true;
		}


		/// <summary>
		/// True only when the predecessor module is in a disconnection group whose StartModule is
		/// an F-switch. With no groups, or no group holding the predecessor, it returns false.
		/// </summary>
		private static bool FswitchDisconnectingGroup(Device device, Slot preSlot, ISolutionGraph solutionGraph,
			IProductService productService)
		{
			var preModule = preSlot.PluggedModule(solutionGraph);

			var disconnectingGroups =
				CalculationServiceEt200Pro.GetDisconnectionGroups(device, solutionGraph, productService).ToList();

			if (!disconnectingGroups.Any())
			{
				return false;
			}

			var relevantDisconnectingGroup =
				disconnectingGroups
					.FirstOrDefault(group => group.Modules.Contains(preModule));

			if (relevantDisconnectingGroup != null)
			{
				if (productService.IsMemberOfArticleGroup(relevantDisconnectingGroup.StartModule.Mlfb, "Fswitch"))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// A null slot returns an empty list before the motion filter runs. Otherwise items keep
		/// their catalog order, and the motion filter gets the final say.
		/// </summary>
		public IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device,
			ISolutionGraph solutionGraph, CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList,
			IProductService productService)
		{
			var items = new List<CatalogItem>();

			if (null == slot)
			{
				return items;
			}

			// Materialized once because the list is enumerated in the loop and may be lazily
			// built.
			catalogList = catalogList.ToList();
			foreach (var catalogItem in catalogList)
			{
				// Accessories bypass every rule, including the EthernetIp check and the
				// motion-filter-independent checks below.
				if (CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem, Accessories))
				{
					items.Add(catalogItem);
					continue;
				}

				// Outside slot 1, an empty predecessor slot ends the loop at the first
				// non-accessory item. Accessories listed before that point are kept, while
				// everything after it, accessories included, is dropped.
				if (slot.SlotPositionInRack != InterfaceModuleSlotPositionInRack &&
				    CatalogFilterHelper.PredecessorSlotIsEmpty(slot, solutionGraph))
				{
					break;
				}

				// Used both for the dispatch below and for checking a folder's children, so
				// children are judged by the same top folder.
				var topCatalogItem = CatalogFilterHelper.GetTopParentWithoutDevice(catalogItem, null);

				// Runs for articles at every position before the position rules, so an article may
				// be disabled here and still be skipped below.
				if (catalogItem.IsArticle)
				{
					DisableInvalidDeviceNetEthernetIp(device, catalogItem, solutionGraph, productService);
				}

				switch (slot.SlotPositionInRack)
				{
					case PowerSupplySlotPositionInRack:
						// At the power supply slot, folders outside the power supply folder are
						// skipped. Articles all pass this step.
						if (!(catalogItem.IsArticle ||
						      HasPowerSupplyAncestor(catalogItem)))
						{
							continue;
						}

						break;
					case InterfaceModuleSlotPositionInRack:
						// At the interface slot, only items under the interface module or CPU
						// folders are considered, and only these get the failsafe interface check.
						if (!HasCpuOrInterfaceAncestor(catalogItem))
						{
							continue;
						}

						if (catalogItem.IsArticle && !string.IsNullOrEmpty(catalogItem.Id))
						{
							DisableNonFailsafeModules(catalogItem, device, productService, _failsafeService);
						}

						break;
					default:
						// Elsewhere, power supply and CPU/interface folders are skipped, and every
						// item must pass the top-folder check. Articles under those folders are
						// judged only by that check.
						if ((!catalogItem.IsArticle &&
						     (HasPowerSupplyAncestor(catalogItem) || HasCpuOrInterfaceAncestor(catalogItem))) ||
						    !CheckCatalogItemByTopParent(topCatalogItem, catalogItem, slot, device, solutionGraph, productService))
						{
							continue;
						}


						break;
				}


				// Articles that reached this point are added. Folders are added only when at least
				// one child passes the same top-folder check.
				if (catalogItem.IsArticle ||
				    CatalogFilterHelper.HasCatalogFolderValidChildren(catalogItem, device, solutionGraph, slot, productService,
					    item => CheckCatalogItemByTopParent(topCatalogItem, item, slot, device, solutionGraph, productService)))
				{
					items.Add(catalogItem);
				}
			}

			items = _motionFilter.ApplyMotionFilter(items, productService, solutionGraph, device);
			return items;
		}

		private static bool HasCpuOrInterfaceAncestor(CatalogItem catalogItem)
		{
			return CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem, InterfaceModule) ||
			       CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem, CpuModules);
		}

		private static bool HasPowerSupplyAncestor(CatalogItem catalogItem)
		{
			return CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem, PowerSupply);
		}

		/// <summary>
		/// True when the predecessor module belongs to a disconnection group and is in neither the
		/// Module400V nor the Fswitch group. Callers treat this as a reason to hide the item.
		/// </summary>
		private static bool NonFrailModuleAndDisconnectingGroup(Device device, Slot preSlot, ISolutionGraph solutionGraph,
			IProductService productService)
		{
			var preModule = preSlot.PluggedModule(solutionGraph);

			var disconnectingGroups =
				CalculationServiceEt200Pro.GetDisconnectionGroups(device, solutionGraph, productService).ToList();

			if (!disconnectingGroups.Any())
			{
				return false;
			}

			var relevantDisconnectingGroup =
				disconnectingGroups
					.FirstOrDefault(group => group.Modules.Contains(preModule));

			if (relevantDisconnectingGroup != null)
			{
				if (!productService.IsMemberOfArticleGroup(preModule.Mlfb, "Module400V") &&
				    !productService.IsMemberOfArticleGroup(preModule.Mlfb, "Fswitch"))
				{
					return true;
				}
			}

			return false;
		}
	}
}
