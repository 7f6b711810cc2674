/*
 * Exports a software controller as a single CPU device item. The item is built from the device's
 * first module, and its type name, item type, fixed position and order-number identifier are set
 * from that module's MLFB. If the device has no such module, no item is produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

internal class S71500SoftwareControllerExportConverter : ExportConverterBase
{
	public S71500SoftwareControllerExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
		: base(solutionGraph, productService, equipmentIdentifierService, state)
	{
	}
	/// <summary>
	/// Returns null when the device has no module, because the rack sequence is then empty.
	/// </summary>
	public IDeviceItem CreateSoftwareControllerDeviceItem(Device tstDevice)
	{
		return GetRackDeviceItems(tstDevice).FirstOrDefault();
	}
	protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
	{
		var cpu = device.GetArticlesAllWithOrderOnly<Module>(SolutionGraph, false).FirstOrDefault();
		if (cpu == null)
		{
			// An empty sequence tells callers there is nothing to export instead of producing an
			// item with no CPU data.
			return Array.Empty<IDeviceItem>();
		}
		// The item is named after the device, while every other property is taken from the CPU
		// module.
		IDeviceItem item = AutomationMlFactory.CreateDeviceItem(device.Name);
		SetPropertiesToDeviceItem(cpu, item);
		return item.Yield();
	}
	private static void SetPropertiesToDeviceItem(IArticle deviceModule, IDeviceItem item)
	{
		string mlfb = deviceModule.Mlfb;
		// Only this exact MLFB string maps to the F variant; any other value, including one that
		// differs only in spacing, is typed as the standard CPU.
		item.TypeName = ((mlfb == "6ES7 672-7FC01-0YA0") ? "CPU 1507S F" : "CPU 1507S");
		item.DeviceItemType = "Module, CPU";
		item.PositionNumber = 1;
		// The identifier is the fixed prefix followed by the order number that the helper derives
		// from the MLFB.
		item.TypeIdentifier = "OrderNumber:" + AutomationMlStructureHelper.GetOrderNumber(mlfb);
	}
}
