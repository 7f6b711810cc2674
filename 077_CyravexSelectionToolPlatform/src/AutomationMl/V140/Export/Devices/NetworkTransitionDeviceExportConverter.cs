/*
 * Exports a network transition device. The device and each of its racks get their attributes from
 * helper methods that read product data and the solution graph, and the base class builds a rack's
 * module items without connection receivers.
 */
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

internal class NetworkTransitionDeviceExportConverter : ExportConverterBase
{
    public NetworkTransitionDeviceExportConverter(ISolutionGraph solutionGraph, IProductService productService,
        IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {}

    public override IDevice CreateDevice(Device device)
    {
        if (null == device)
        {
            // A null device raises an AutomationMlException before any factory call.
            throw new AutomationMlException("Device is not set.");
        }

        var amlDevice = AutomationMlFactory.CreateDevice(device);

        AutomationMlAttributesHelper.AddNetworkTransitionPropertyValues(ProductService, SolutionGraph, amlDevice, device);

        return amlDevice;
    }

    protected override IDeviceItem GetRackWithModules(Device device, Rack rack, int rackNumber)
    {
        var rackItem = AutomationMlFactory.CreateDeviceItem(rack.Name);

        AutomationMlAttributesHelper.AddNetworkTransitionRackPropertyValues(ProductService, SolutionGraph, device, rack, rackNumber, rackItem);

        // Called after the attribute helper has filled the rack item, so it works on those values.
        ChangeRackTypeIdentifier(device, rackItem);

        var modules = CreateRackModuleItems(device, rack, false);
        // Replaces any existing child elements of the rack item with the module items.
        rackItem.ReplaceElements(modules);

        return rackItem;
    }
}
