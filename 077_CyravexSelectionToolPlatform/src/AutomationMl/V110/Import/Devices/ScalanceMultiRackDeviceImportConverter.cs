/*
 * Imports a SCALANCE multi-rack AML device into the TST device model. AddRackWithItems takes the
 * device's first element and hands its device items to CreateAndPlugDeviceItems with no rack, so
 * each becomes a top-level article placed by its own position number. Network interfaces and ports
 * are built for every created article. When a created article is a Rack, CreateSfpModules recurses
 * into its communication interfaces and plugs their typed ports into that rack, mapping AML
 * positions to TST slot names.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Import.Devices;

/// <summary>
/// Shouldn't use reduced logic <see cref="DeviceImportConverterBase"/>
/// </summary>
internal class ScalanceMultiRackDeviceImportConverter : DeviceImportConverterBase
{
    /// <summary>
    /// Default constructor
    /// </summary>
    /// <param name="localSolutionGraph"><inheritdoc/> </param>
    /// <param name="productService"><inheritdoc/></param>
    /// <param name="failsafeService"><inheritdoc/></param>
    /// <param name="accessoryTypeService"><inheritdoc/></param>
    /// <param name="deviceFactoryService"><inheritdoc/></param>
    /// <param name="automationProject"><inheritdoc/></param>
    /// <param name="deviceTypeId"><inheritdoc/></param>
    public ScalanceMultiRackDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) : base(localSolutionGraph,
        productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        var bodyItem = automationDevice.Elements.FirstOrDefault();

        // A device without elements yields no articles at all.
        if (bodyItem == null)
        {
            return;
        }

        // in SCALANCE MultiRack case the first deviceItem is not a DeviceItemHead -> ok as it is
        var orderedDeviceItems = bodyItem.Elements.OfType<IDeviceItem>();

        // A null rack selects the top-level branch in CreateAndPlugDeviceItems; the articles
        // created there later serve as racks for the SFP modules.
        CreateAndPlugDeviceItems(orderedDeviceItems, tstDevice, null); //must be null
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        foreach(var deviceItem in deviceItems)
        {
            var deviceItemArticle = TstStructureHelper.GetDeviceItemArticle(deviceItem);

            // Items without a resolvable article are skipped, along with any SFP modules beneath
            // them.
            if (deviceItemArticle == null)
            {
                continue;
            }

            // With a rack the position becomes a slot name; without one it is the raw number as
            // text, e.g. 3 gives "3".
            var position = rack == null ? deviceItem.PositionNumber.ToString() : MapSlotPosition(deviceItem.PositionNumber, rack);

            var article = rack == null ? CreateArticle(deviceItem: deviceItem, mlfb: deviceItemArticle.Mlfb)
                                         : CreateArticle(rack, position, deviceItem, deviceItemArticle.Mlfb);

            var networkInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);
            BuildNetworkInterfacesAndPorts(device, networkInterfaces, article);

            // Only articles created as Rack get SFP modules; for any other article `as` yields
            // null and CreateSfpModules returns at once.
            CreateSfpModules(deviceItem, device, article as Rack);
        }
    }

    /// <summary>
    /// Example: position 2 matches the slot whose SlotPositionInRack is 1; if no slot matches, "2"
    /// is returned unchanged.
    /// </summary>
    private string MapSlotPosition(int positionNumber, Article article)
    {
        // AML export uses 1-based position numbers, but TST slots are 0-based
        return LocalSolutionGraph.GetSlots(article).FirstOrDefault(x => x.SlotPositionInRack == positionNumber - 1)?.Name ?? positionNumber.ToString();
    }

    private void CreateSfpModules(IDeviceItem moduleItem, Device device, Rack rack)
    {
        if (rack == null)
        {
            return;
        }

        foreach(var slot in moduleItem.Elements.OfType<ICommunicationInterface>())
        {
            // Ports without a type identifier are empty buckets and are not plugged.
            var sfpModuleBucketInterfaces = slot.Elements.OfType<ICommunicationPort>().Where(p => !string.IsNullOrEmpty(p.TypeIdentifier));

            CreateAndPlugDeviceItems(sfpModuleBucketInterfaces, device, rack);
        }
    }
}
