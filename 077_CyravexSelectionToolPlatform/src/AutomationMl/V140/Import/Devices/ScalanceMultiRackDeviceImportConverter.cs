/*
 * Imports devices whose first element lists modules that may themselves be racks. AddRackWithItems
 * passes those modules to CreateAndPlugDeviceItems with no rack, so each becomes a top-level
 * article named by its position number. Every created article that is a Rack goes to
 * CreateSfpModules. That method gathers the module's port items per interface and calls
 * CreateAndPlugDeviceItems again with the rack. There, slot names are resolved by MapSlotPosition,
 * and the recursion continues while created articles are racks.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices;

internal class ScalanceMultiRackDeviceImportConverter : DeviceImportConverterBase
{
	public ScalanceMultiRackDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
	{
	}

	protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
	{
		var deviceItem = automationDevice.Elements.FirstOrDefault();
		if (deviceItem == null)
		{
			return;
		}
		var deviceItems = deviceItem.Elements.OfType<Cyravex.Aml.Apc.V140.Interface.IDeviceItem>();
		CreateAndPlugDeviceItems(deviceItems, tstDevice, null);
	}

	private void CreateAndPlugDeviceItems(IEnumerable<Cyravex.Aml.Apc.V140.Interface.IDeviceItem> deviceItems, Device device, Rack rack)
	{
		foreach (var deviceItem in deviceItems)
		{
			var tstArticle = TstStructureHelper.GetDeviceItemArticle(deviceItem);
			if (null != tstArticle)
			{
				// Without a rack the position number text is used directly. With a rack, the name
				// comes from the rack's actual slots.
				string slotPosition = (null == rack) ? deviceItem.PositionNumber.ToString() : MapSlotPosition(deviceItem.PositionNumber, rack);
				var tstModuleArticle = (null == rack) ? CreateArticle(deviceItem, tstArticle.Mlfb) : CreateArticle(rack, slotPosition, deviceItem, tstArticle.Mlfb);
				var communicationInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);
				BuildNetworkInterfacesAndPorts(device, communicationInterfaces, tstModuleArticle);
				// Only rack articles can hold SFP modules, which gives the recursion its end.
				if (tstModuleArticle is Rack moduleItem)
				{
					CreateSfpModules(deviceItem, device, moduleItem);
				}
			}
		}
	}

	private string MapSlotPosition(int positionNumber, Article article)
	{
		// Position 2 takes the first slot named "P2 R" or "P2" in graph order. If none exists, it
		// falls back to "2".
		return LocalSolutionGraph.GetSlots(article).FirstOrDefault(x => x.Name == $"P{positionNumber} R" || x.Name == $"P{positionNumber}")?.Name ?? positionNumber.ToString();
	}

	private void CreateSfpModules(IDeviceItem moduleItem, Device device, Rack rack)
	{
		var communicationInterfaces = moduleItem.Elements.OfType<ICommunicationInterface>();
		var deviceItems = moduleItem.Elements.OfType<Cyravex.Aml.Apc.V140.Interface.IDeviceItem>().ToList();
		foreach (var automationCommunicationInterface in communicationInterfaces)
		{
			var communicationPorts = automationCommunicationInterface.Elements.OfType<ICommunicationPort>().ToList();
			var portNames = communicationPorts.Select(x => x.Name).ToList();
			// Ports carrying a non-empty TypeIdentifier are used as the items to plug.
			var items = communicationPorts.Where(p => !string.IsNullOrEmpty(p.TypeIdentifier)).Cast<Cyravex.Aml.Apc.V140.Interface.IDeviceItem>().ToList();
			if (!items.Any())
			{
				// When no port is typed, the module's own device items whose names match a port
				// name are used instead.
				items = deviceItems.Where(x => portNames.Contains(x.Name)).ToList();
			}
			CreateAndPlugDeviceItems(items, device, rack);
		}
	}
}
