/*
 * Imports device items for two kinds of target devices: those that have racks of their own and
 * those that are a single item. AddRackWithItems asks TstStructureHelper whether the target has
 * racks. If it does, AddRackDeviceItems pairs the imported racks with the target's unplugged racks
 * and plugs each item into the slot named after its position number. Otherwise, AddRackToDevice
 * takes the first device item of the first imported rack, copies its location and plant
 * identifiers onto the device, and creates its article without a rack. AddRackToDevice is internal
 * and is also called by ScalanceModularDeviceImportConverter.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V100.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V100.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V100.Import.Devices
{
	/// <inheritdoc />
	internal class ScalanceDeviceImportConverter : DeviceImportConverterBase
	{
		/// <inheritdoc />
		public ScalanceDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService,
			IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService,
			IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) :
			base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService,
				automationProject, deviceTypeId)
		{
		}

		private void AddRackDeviceItems(IDevice automationDevice, Device device)
		{
			// The imported racks are materialized once so they can be indexed alongside the target
			// racks.
			var structureRacks = automationDevice.Elements.ToList();
			var deviceRackCount = structureRacks.Count;

			var tstRacks = device.GetArticlesUnplugged<Rack>(LocalSolutionGraph).ToList();
			// A device with no unplugged target racks receives no items.
			if (!tstRacks.Any())
			{
				return;
			}

			// Imported racks are paired with target racks by index; racks beyond the target's
			// rack count are skipped.
			for (var i = 0; i < deviceRackCount && i < tstRacks.Count; i++)
			{
				var modules = structureRacks[i].Elements.OfType<IDeviceItem>();
				CreateAndPlugDeviceItems(modules, device, tstRacks[i]);
			}
		}

		internal void AddRackToDevice(IDevice automationDevice, Device device)
		{
			// Null when the device has no elements or its first rack holds no device item. In
			// either case no identifiers are set and no article is created.
			var deviceItem = automationDevice.Elements.FirstOrDefault()?.Elements.OfType<IDeviceItem>().FirstOrDefault();
			if (null == deviceItem)
			{
				return;
			}

			// The location identifier is stored as the Location equipment type and the plant
			// designation as the Unit type.
			AutomationMlStructureHelper.SetEquipmentIdentifierProperty(device, deviceItem.LocationIdentifierIec,
				EquipmentTypeEnum.Location);
			AutomationMlStructureHelper.SetEquipmentIdentifierProperty(device, deviceItem.PlantDesignationIec,
				EquipmentTypeEnum.Unit);

			CreateAndPlugSingleDeviceItem(deviceItem, device);
		}

		/// <inheritdoc />
		protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
		{
			if (TstStructureHelper.HasDeviceRacks(LocalSolutionGraph, tstDevice))
			{
				AddRackDeviceItems(automationDevice, tstDevice);
				return;
			}

			AddRackToDevice(automationDevice, tstDevice);
		}

		private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
		{
			foreach (var deviceItem in deviceItems)
			{
				var deviceItemArticle = deviceItem.GetDeviceItemArticle();
				if (null == deviceItemArticle)
				{
					continue;
				}

				// The slot name is the position number as text, so position 3 is plugged into slot
				// "3".
				var slotProperty = deviceItem.PositionNumber;
				var module = CreateArticle(rack, slotProperty.ToString(), deviceItem, deviceItemArticle.Mlfb);

				var communicationInterfaces = deviceItem.GetDeviceItemInterfaces();
				BuildNetworkInterfacesAndPorts(device, communicationInterfaces, module);
			}
		}

		private void CreateAndPlugSingleDeviceItem(IDeviceItem deviceItem, Device device)
		{
			var deviceItemArticle = deviceItem.GetDeviceItemArticle();
			if (null == deviceItemArticle)
			{
				return;
			}

			// This overload takes no rack or slot, because the item is created as the device's own
			// article rather than plugged into a rack.
			var module = CreateArticle(deviceItem, deviceItemArticle.Mlfb);

			var communicationInterfaces = deviceItem.GetDeviceItemInterfaces();
			BuildNetworkInterfacesAndPorts(device, communicationInterfaces, module);
		}
	}
}
