/*
 * Exports a network transition device. CreateDevice builds the AutomationML device and fills its
 * attributes from the product service and the solution graph. GetRackWithModules overrides the
 * base per-rack step: it creates an item named after the rack, adds its rack attributes, adjusts
 * its type identifier, and then sets the rack's module items as its children.
 */
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;

internal class NetworkTransitionDeviceExportConverter : ExportConverterBase
{
    #region Construction and destruction

    public NetworkTransitionDeviceExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
    }

    #endregion

    #region Methods

    public override IDevice CreateDevice(Cyravex.Business.SelectionTool.Model.Device device)
    {
        if (null == device)
        {
            throw new AutomationMlException("Device is not set.");
        }

        var result = AutomationMlFactory.CreateDevice(device);

        AutomationMlAttributesHelper.AddNetworkTransitionPropertyValues(ProductService, SolutionGraph, result, device);

        return result;
    }

    /// <summary>
    /// rackNumber only reaches the attribute helper, and module items are built without connection
    /// receivers.
    /// </summary>
    protected override IDeviceItem GetRackWithModules(Cyravex.Business.SelectionTool.Model.Device device, Rack rack, int rackNumber)
    {
        var newRack = AutomationMlFactory.CreateDeviceItem(rack.Name);

        AutomationMlAttributesHelper.AddNetworkTransitionRackPropertyValues(ProductService, SolutionGraph, device, rack, rackNumber, newRack);

        // Runs after the attribute helper, so the identifier it sets is not overwritten by that
        // helper.
        ChangeRackTypeIdentifier(device, newRack);

        IEnumerable<IDeviceItem> modules = CreateRackModuleItems(device, rack, false);
        // ReplaceElements sets the rack's children to exactly these modules instead of appending
        // to them.
        newRack.ReplaceElements(modules);

        return newRack;
    }

    #endregion
}
