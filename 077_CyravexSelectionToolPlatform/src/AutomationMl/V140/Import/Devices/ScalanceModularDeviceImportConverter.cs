/*
 * Imports modular devices whose rack holds a base module plus optional extra modules. It inherits
 * AddRackToDevice but replaces AddRackWithItems, so the index-paired rack filling of the base
 * class is not used here. AddModulesToRack uses the first unplugged rack. The first child of the
 * first automation element is treated as the base module, and its nested items are plugged into
 * the rack recursively. The remaining children become modules in empty slots named after their
 * position number. PlugArticleInArticle walks nested items at any depth, and the article number of
 * the parent decides both slot naming and position shifting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices;

internal class ScalanceModularDeviceImportConverter : ScalanceDeviceImportConverter
{
	public ScalanceModularDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId)
		: base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
	{
	}

	/// <summary>
	/// This method build a single module with CPU and ports or a modular rack with single modules with one or more ports,
	/// the hard thing to do is to differentiate between single module with ports and normal rack.
	/// i.e a rack with one module with the 8*RJ45 and CPU.
	/// </summary>
	private void AddModulesToRack(IDevice automationDevice, Device device)
	{
		// This rack is created earlier by AddRackToDevice, and without it nothing is plugged.
		var tstRack = device.GetArticlesUnplugged<Rack>(LocalSolutionGraph).FirstOrDefault();
		if (null == tstRack)
		{
			return;
		}
		var firstRack = automationDevice.Elements.FirstOrDefault();
		if (null == firstRack || !firstRack.Elements.Any())
		{
			return;
		}
		// The first child is handled separately as the base module, so only later children count
		// as extra modules.
		var modulesList = automationDevice.Elements.First().Elements.Skip(1).ToList();
		PlugArticleInArticle(automationDevice.Elements.First().Elements.First() as IDeviceItem, tstRack, device);
		if (!modulesList.Any())
		{
			return;
		}
		CreateAndPlugDeviceItems(modulesList.OfType<Cyravex.Aml.Apc.V140.Interface.IDeviceItem>(), device, tstRack);
	}

	protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
	{
		AddRackToDevice(automationDevice, tstDevice);
		AddModulesToRack(automationDevice, tstDevice);
	}

	private void CreateAndPlugDeviceItems(IEnumerable<Cyravex.Aml.Apc.V140.Interface.IDeviceItem> deviceItems, Device device, Rack rack)
	{
		foreach (var deviceItem in deviceItems)
		{
			var tstArticle = TstStructureHelper.GetDeviceItemArticle(deviceItem);
			if (null == tstArticle)
			{
				continue;
			}
			var slotPosition = deviceItem.PositionNumber;
			// The slot name must equal the position number as text, so position 3 needs slot "3".
			// A missing or occupied slot means the item is skipped.
			var slot = rack.GetSlots(LocalSolutionGraph, false).FirstOrDefault((Slot r) => r.Name == slotPosition.ToString());
			if (slot != null && slot.IsEmpty())
			{
				var tstModuleArticle = CreateArticle(rack, slotPosition.ToString(), deviceItem, tstArticle.Mlfb);
				var communicationInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);
				BuildNetworkInterfacesAndPorts(device, communicationInterfaces, tstModuleArticle);
				// The new module's own nested items are then plugged into it.
				PlugArticleInArticle(deviceItem, tstModuleArticle, device);
			}
		}
	}

	private string MapSlotName(int positionNumber)
	{
		// Position 5 gives "0.P5".
		return $"0.P{positionNumber}";
	}

	private void PlugArticleInArticle(IDeviceItem deviceItem, Article article, Device device)
	{
		var moduleItems = deviceItem.Elements.ToList().OfType<Cyravex.Aml.Apc.V140.Interface.IDeviceItem>().ToList();
		foreach (var automationModuleItem in moduleItems)
		{
			var tstModuleArticle = TstStructureHelper.GetDeviceItemArticle(automationModuleItem);
			// When a child has no article, its own children are plugged into the same parent, so
			// unmapped levels are flattened.
			Article tstParentArticle = article;
			if (null != tstModuleArticle)
			{
				// This may change the automation item's position number before the slot name is
				// built from it.
				SetPositionNumber(article, automationModuleItem);
				string slotName = (GetSlotNameOption(article) ? this.MapSlotName(automationModuleItem.PositionNumber) : automationModuleItem.PositionNumber.ToString());
				tstParentArticle = CreateArticle(article, slotName, automationModuleItem, tstModuleArticle.Mlfb);
				// Interfaces are read from the child being created.
				var communicationInterfaces = TstStructureHelper.GetDeviceItemInterfaces(automationModuleItem);
				BuildNetworkInterfacesAndPorts(device, communicationInterfaces, tstParentArticle);
			}
			PlugArticleInArticle(automationModuleItem, tstParentArticle, device);
		}
	}

	private bool GetSlotNameOption(IArticle article)
	{
		// For these two article numbers the plain position number is used as the slot name. Any
		// other article number except the one tested next gets the mapped name.
		if (string.Equals(article.Mlfb, "6GK5204-2AA00-2YF2") || string.Equals(article.Mlfb, "6GK5204-0BA00-2GF2"))
		{
			return false;
		}
		return !string.Equals(article.Mlfb, "6GK5204-2AA00-2BD2");
	}

	private void SetPositionNumber(IArticle article, IDeviceItem element)
	{
		if (string.Equals(article.Mlfb, "6GK5204-2AA00-2BD2"))
		{
			// Position 128 becomes 2 and 129 becomes 3. The item itself is changed, so later reads
			// see the shifted value.
			element.PositionNumber = element.PositionNumber - 127 + 1;
		}
	}
}
