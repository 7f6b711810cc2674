/*
 * Converts one AutomationML device tree into articles plugged into a device in the local solution
 * graph. AddRackWithItems is the entry point. It first calls AddRackToDevice, which creates an
 * article for each usable item under the device's first element and builds that article's
 * interfaces, ports and port modules. Only when the device then has racks does it call
 * AddRackDeviceItems, which plugs each element's items into the matching unplugged rack. Items go
 * into a slot chosen by their port label or by the digits in the slot name. That order matters,
 * because AddRackDeviceItems reads racks that AddRackToDevice creates.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices;

internal class ScalanceDeviceImportConverter : DeviceImportConverterBase
{
	/// <summary>
	/// Put in front of a port's position number to form a slot name, so position 3 gives "P3".
	/// </summary>
	private const string SlotPrefix = "P";

	public ScalanceDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, Cyravex.Aml.Apc.Common.Interface.IAutomationProject automationProject, string deviceTypeId) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
	{
	}

	private void AddRackDeviceItems(IDevice automationDevice, Device device)
	{
		var tmpList = automationDevice.Elements.ToList();
		int count = tmpList.Count;
		// Racks are read back from the graph, so they must already exist here.
		var tstRacks = device.GetArticlesUnplugged<Rack>(LocalSolutionGraph).ToList();
		if (!tstRacks.Any())
		{
			return;
		}
		// Elements and racks are paired by index, so element i corresponds to rack i; elements
		// beyond the rack count are skipped.
		for (int i = 0; i < count && i < tstRacks.Count; i++)
		{
			// Only the first child of each element is searched for device items.
			var deviceItems = tmpList[i].Elements.FirstOrDefault()?.Elements.OfType<Cyravex.Aml.Apc.V140.Interface.IDeviceItem>().ToList();
			if (deviceItems != null)
			{
				CreateAndPlugDeviceItems(deviceItems, tstRacks[i]);
			}
		}
	}

	internal void AddRackToDevice(IDevice automationDevice, Device device)
	{
		var deviceItems = automationDevice.Elements.FirstOrDefault()?.Elements.OfType<Cyravex.Aml.Apc.V140.Interface.IDeviceItem>().ToList();
		if (deviceItems == null)
		{
			return;
		}
		foreach (var automationDeviceItem in deviceItems)
		{
			// Items without an article or whose article is in the "BusAdapter" group are skipped here;
			// every other item sets the location and plant designation before it is plugged.
			var tstArticle = TstStructureHelper.GetDeviceItemArticle(automationDeviceItem);
			if (tstArticle != null && !ProductService.IsMemberOfArticleGroup(tstArticle.Mlfb, "BusAdapter"))
			{
				AutomationMlStructureHelper.SetEquipmentIdentifierProperty(device, automationDeviceItem.LocationIdentifierIec, EquipmentTypeEnum.Location);
				AutomationMlStructureHelper.SetEquipmentIdentifierProperty(device, automationDeviceItem.PlantDesignationIec, EquipmentTypeEnum.Unit);
				CreateAndPlugSingleDeviceItem(automationDeviceItem, device);
			}
		}
	}

	protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
	{
		AddRackToDevice(automationDevice, tstDevice);
		// Racks may have been created by AddRackToDevice just above.
		if (TstStructureHelper.HasDeviceRacks(LocalSolutionGraph, tstDevice))
		{
			AddRackDeviceItems(automationDevice, tstDevice);
		}
	}

	private void CreateAndPlugDeviceItems(IEnumerable<Cyravex.Aml.Apc.V140.Interface.IDeviceItem> deviceItems, Rack rack)
	{
		foreach (var deviceItem in deviceItems)
		{
			var tstArticle = TstStructureHelper.GetDeviceItemArticle(deviceItem);
			if (null == tstArticle)
			{
				continue;
			}
			if (deviceItem is ICommunicationPort communicationPort)
			{
				// The first two label characters become the slot name, so a label "P1 R" maps to
				// "P1". Labels shorter than two characters make Substring throw.
				string slotName = communicationPort.Label.Substring(0, 2);
				CreateArticle(rack, slotName, deviceItem, tstArticle.Mlfb);
				continue;
			}
			// A slot matches when the first digit run in its name equals the item's position
			// number, so slot "X2" matches position 2. If no slot matches, a null slot name is
			// passed on.
			var slotOutgoing = rack.GetSlotsOutgoing(LocalSolutionGraph).FirstOrDefault((Slot slot) => ParsePositionNumber(slot.Name) == deviceItem.PositionNumber);
			CreateArticle(rack, slotOutgoing?.Name, deviceItem, tstArticle.Mlfb);
		}
	}

	private void CreateAndPlugSingleDeviceItem(IDeviceItem deviceItem, Device device)
	{
		Article tstArticle = TstStructureHelper.GetDeviceItemArticle(deviceItem);
		if (null == tstArticle)
		{
			return;
		}
		// The article is created without a parent slot. Its interfaces and ports are built on it,
		// and port modules follow only if it turns out to be a Rack.
		var tstModuleArticle = CreateArticle(deviceItem, tstArticle.Mlfb);
		var communicationInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem).ToList();
		BuildNetworkInterfacesAndPorts(device, communicationInterfaces, tstModuleArticle);
		CreatePortModules(tstModuleArticle, communicationInterfaces);
	}

	private void CreatePortModules(IBusinessObject article, IEnumerable<ICommunicationInterface> communicationInterfaces)
	{
		// Port modules are built only for a Rack that has exactly one communication interface.
		if (!(article is Rack rack) || communicationInterfaces.Count() != 1)
		{
			return;
		}
		var communicationPorts = communicationInterfaces.First().Elements.OfType<ICommunicationPort>();
		foreach (var communicationPort in communicationPorts)
		{
			// Ports without a TypeIdentifier attribute are skipped, so only typed ports become
			// plugged articles.
			if (!Enumerable.Any(communicationPort.Attributes, (IAttribute a) => a.Name == "TypeIdentifier"))
			{
				continue;
			}
			var tstArticle = TstStructureHelper.GetDeviceItemArticle(communicationPort);
			if (null == tstArticle)
			{
				continue;
			}
			var positionName = SlotPrefix + communicationPort.PositionNumber;
			CreateArticle(rack, positionName, communicationPort, tstArticle.Mlfb);
		}
	}

	private int ParsePositionNumber(string value)
	{
		// Returns the first run of digits as a number, so "P12 R" gives 12. A name with no digits
		// gives -1.
		var r = new Regex(@"\d+");
		var rMatch = r.Match(value);
		if (rMatch.Success && int.TryParse(rMatch.Value, out int result))
		{
			return result;
		}
		return -1;
	}
}
