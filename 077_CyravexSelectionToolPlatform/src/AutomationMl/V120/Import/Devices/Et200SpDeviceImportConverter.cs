/*
 * Builds the modules of a device from an AutomationML device by placing them into the first
 * unplugged rack of the target device. AddRackWithItems picks one of two paths based on the device
 * type mapping. The normal path plugs the child items of every top-level element. The
 * open-controller path first handles the CPU item alone, then its children, and sets a flag that
 * changes slot numbering. Per item, CreateAndPlugDeviceItems handles redundancy and skips server
 * modules. It maps bundle order numbers, creates the article and adds bus adapters or a base unit.
 * It then builds the interfaces, and PlugDpDeviceItem adds the DP master/slave interface as its
 * own article.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.Model;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Details;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Devices
{
	internal class Et200SpDeviceImportConverter : DeviceImportConverterBase
	{
		/// <summary>
		/// Marker position written onto an open controller's CPU item in AddRackWithItems;
		/// CreateAndPlugDeviceItems skips any item at this position when the open-controller flag
		/// is set.
		/// </summary>
		private const int WrongOpenControllerCpuPosition = 1;

		public Et200SpDeviceImportConverter(
			ISolutionGraph localSolutionGraph,
			IProductService productService,
			IFailsafeService failsafeService,
			IAccessoryTypeService accessoryTypeService,
			IDeviceFactoryService deviceFactoryService,
			IAutomationProject automationProject,
			string deviceTypeId)
			: base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
		{
		}

		private void AddBusAdapterArticle(IDeviceItem headModuleDeviceItem, Article imModule)
		{
			// When the head module's order number is known to the product service, adapters go
			// through the device factory. Otherwise each one is added as a bare accessory on the
			// graph.
			var busAdapters = Et200SpBusAdapterParser.GetBusAdapter(headModuleDeviceItem).ToList();
			if (!busAdapters.Any())
			{
				return;
			}
			foreach (var busAdapter in busAdapters)
			{
				if (ProductService.CheckMlfbExists(imModule.Mlfb, EditionsFilterMode.None))
				{
					DeviceFactory.AddAccessories(imModule, busAdapter.Mlfb.Yield());
				}
				else
				{
					var accessory = SolutionFactory.CreateAccessory(busAdapter.Mlfb);
					imModule.Add(accessory, LocalSolutionGraph);
				}
			}
		}

		protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
		{
			var deviceItems = automationDevice.Elements.ToList();

			var originRack = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).FirstOrDefault();
			if (null == originRack)
			{
				return;
			}
			// Each top-level element is plugged as its own group, so the CPU test and slot shift
			// are decided per group.
			if (!IsOpenController(automationDevice, tstDevice))
			{
				foreach (var deviceItem in deviceItems)
				{
					var createdDeviceItems = deviceItem.Elements.OfType<IDeviceItem>();
					CreateAndPlugDeviceItems(createdDeviceItems, tstDevice, originRack);
				}

				return;
			}
			else
			{
				var cpu = deviceItems.OfType<IDeviceItem>().FirstOrDefault();
				if (cpu == null)
				{
					return;
				}
				// This writes to the imported model. A CPU item gets the marker position, so its
				// own article is skipped in the next call. A non-CPU item gets position 0, which
				// GetSlotPosition maps to slot 0.
				cpu.PositionNumber = cpu.DeviceItemType == "CPU" ? WrongOpenControllerCpuPosition : 0;
				CreateAndPlugDeviceItems(cpu.Yield(), tstDevice, originRack, true);
				// The CPU item is processed before its children, so its redundancy and DP handling
				// run first; the children form a separate set with its own CPU test.
				CreateAndPlugDeviceItems(cpu.Elements.OfType<IDeviceItem>(), tstDevice, originRack, true);
			}
		}

		private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
		{
			CreateAndPlugDeviceItems(deviceItems, device, rack, false);
		}

		private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack, bool forOpenController)
		{
			// Materialized once because SetRedundancy indexes into the list.
			var deviceItemsList = deviceItems as IList<IDeviceItem> ?? deviceItems.ToList();

			var containsCpu = IncludesCpu(deviceItemsList);

			foreach (var deviceItem in deviceItemsList)
			{
				var article = TstStructureHelper.GetDeviceItemArticle(deviceItem);

				if (null == article)
				{
					continue;
				}

				if (IsRedundancyModule(article))
				{
					// Runs before the server-module and marker skips, so a skipped item can still
					// mark the device redundant.
					SetRedundancy(device, deviceItem, deviceItemsList);
				}

				if (Et200SpHelper.IsServerModule(article.Mlfb))
				{
					continue;
				}

				var mappedMlfb = BundleDefinition.MapTiaPortalToTst(article.Mlfb);
				// If the mapping changes the order number (compared ignoring case), the article
				// takes the mapped number. GetInterfaces then yields only the item itself, if it
				// is a communication interface.
				var isSpecialBundle = !mappedMlfb.Equals(article.Mlfb, StringComparison.InvariantCultureIgnoreCase);
				if (isSpecialBundle)
				{
					article.Mlfb = mappedMlfb;
				}

				if (forOpenController && deviceItem.PositionNumber == WrongOpenControllerCpuPosition)
				{
					continue;
				}
				var correctSlotPosition = GetSlotPosition(deviceItem, containsCpu, forOpenController);

				var createdArticle = CreateArticle(rack, correctSlotPosition.ToString(), deviceItem, article.Mlfb);

				SetEquipmentIdentifierFromDeviceItem(createdArticle, deviceItem);

				if (IsHeadModule(deviceItem))
				{
					AddBusAdapterArticle(deviceItem, createdArticle);
				}
				else
				{
					AddBaseUnitToArticle(createdArticle as Module, deviceItem);
				}

				var interfaces = GetInterfaces(deviceItem, isSpecialBundle);
				// "CM DP Master/Slave" interfaces are excluded here because PlugDpDeviceItem
				// creates them as separate articles.
				BuildNetworkInterfacesAndPorts(device, interfaces.Where(commInterface => commInterface.TypeName != "CM DP Master/Slave"),
					createdArticle);
				PlugDpDeviceItem(device, rack, deviceItem, containsCpu, forOpenController);
			}
		}

		private void AddBaseUnitToArticle(Module module, IModelBase deviceItem)
		{
			// The base unit is taken as the first child item that has a type identifier. It is
			// added only if its order number exists and belongs to the "BaseUnit" article group.
			var baseUnitDeviceItem = deviceItem.Elements.OfType<IDeviceItem>().FirstOrDefault(di => !string.IsNullOrEmpty(di.TypeIdentifier));
			if (baseUnitDeviceItem == null)
			{
				return;
			}

			var baseUnitAccessory = TstStructureHelper.GetDeviceItemAccessory(baseUnitDeviceItem);
			if (ProductService.CheckMlfbExists(baseUnitAccessory.Mlfb, EditionsFilterMode.None) && ProductService.IsMemberOfArticleGroup(baseUnitAccessory.Mlfb, "BaseUnit"))
			{
				LocalSolutionGraph.AddAccessory(module, baseUnitAccessory);
			}
		}

		/// <summary>
		/// Treats the item's position number as a list index. For a redundancy module at position
		/// 2, the item at index 3 is checked. If that item is a built-in fallback, it is made
		/// non-built-in and given the module's type identifier, so the later loop pass treats it
		/// like the module.
		/// </summary>
		private static void SetRedundancy(Device device, IDeviceItem deviceItem, IList<IDeviceItem> deviceItemsList)
		{
			device.Properties["Redundancy"] = "True";

			if (deviceItem.PositionNumber + 1 >= deviceItemsList.Count)
			{
				return;
			}

			var potentialDeviceItem = deviceItemsList[deviceItem.PositionNumber + 1];

			if (IsRedundancyFallbackModule(potentialDeviceItem))
			{
				potentialDeviceItem.BuiltIn = false;
				potentialDeviceItem.TypeIdentifier = deviceItem.TypeIdentifier;
			}
		}

		private static bool IsRedundancyFallbackModule(IDeviceItem deviceItem)
		{
			return deviceItem.BuiltIn && string.IsNullOrEmpty(deviceItem.TypeName) && string.IsNullOrEmpty(deviceItem.TypeIdentifier);
		}

		private bool IsRedundancyModule(Article article)
		{
			return ProductService.IsMemberOfArticleGroup(article.Mlfb, "Redundant");
		}

		private IEnumerable<ICommunicationInterface> GetInterfaces(IDeviceItem deviceItem, bool isSpecialBundle)
		{
			if (!isSpecialBundle)
			{
				foreach (var commInterface in TstStructureHelper.GetDeviceItemInterfaces(deviceItem))
				{
					yield return commInterface;
				}
			}
			else if (deviceItem is ICommunicationInterface)
			{
				yield return deviceItem as ICommunicationInterface;
			}
		}

		/// <summary>
		/// A "CM DP Master/Slave" item always goes to slot 1. With a CPU or in open-controller
		/// mode, one is subtracted: position 3 gives 2. In open-controller mode 1000 is removed
		/// from results of 1000 or more: 1005 gives 1004 then 4. Negative results are clamped, so
		/// position 0 gives 0.
		/// </summary>
		private static int GetSlotPosition(IDeviceItem deviceItem, bool containsCpu, bool forOpenController)
		{
			if (deviceItem.TypeName == "CM DP Master/Slave")
			{
				return 1;
			}

			var positionNumber = System.Convert.ToInt32(deviceItem.PositionNumber);
			positionNumber = (containsCpu || forOpenController) ? positionNumber - 1 : positionNumber;

			if (forOpenController && positionNumber >= 1000)
			{
				positionNumber -= 1000;
			}

			if (positionNumber < 0)
			{
				positionNumber = 0;
			}

			return positionNumber;
		}

		private static bool IncludesCpu(IEnumerable<IDeviceItem> deviceItems)
		{
			return deviceItems.Any(IsCpuDeviceItem);
		}

		private static bool IsHeadModule(IDeviceItem deviceItem)
		{
			var isCpu = IsCpuDeviceItem(deviceItem);
			var isIm = IsImDeviceItem(deviceItem);

			return isCpu || isIm;
		}

		private static bool IsImDeviceItem(IDeviceItem deviceItem)
		{
			return string.IsNullOrEmpty(deviceItem.DeviceItemType) ?
				false : deviceItem.DeviceItemType == "HeadModule";
		}

		private bool IsOpenController(IDevice automationDevice, Device tstDevice)
		{
			// Takes the last mapping entry whose key equals the device type id (Last throws
			// InvalidOperationException if none matches). The device counts as an open controller
			// if its type identifier contains that entry's value.
			return automationDevice.TypeIdentifier.Contains(AutomationMlMappings.DeviceTypes.Last(type => type.Key == tstDevice.DeviceTypeId).Value);
		}

		private void PlugDpDeviceItem(Device device, Rack rack, IDeviceItem deviceItem, bool containsCpu, bool isOpenController)
		{
			// In open-controller mode every item is checked for a DP interface, not only CPU
			// items.
			if (!isOpenController && !IsCpuDeviceItem(deviceItem))
			{
				return;
			}

			var headDeviceItem = deviceItem.Elements.OfType<ICommunicationInterface>().FirstOrDefault(p => p.TypeName == "CM DP Master/Slave");
			if (null == headDeviceItem)
			{
				return;
			}

			var article = TstStructureHelper.GetDeviceItemArticle(headDeviceItem);
			if (null == article)
			{
				return;
			}

			// The filter above guarantees the "CM DP Master/Slave" type name, so this always
			// yields slot 1.
			var correctSlotPosition = GetSlotPosition(headDeviceItem, containsCpu, false);

			var createdArticle = CreateArticle(rack, correctSlotPosition.ToString(), headDeviceItem, article.Mlfb);

			var interfaces = TstStructureHelper.GetDeviceItemInterfaces(headDeviceItem);
			BuildNetworkInterfacesAndPorts(device, interfaces, createdArticle);
		}
	}
}
