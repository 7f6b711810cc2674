using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices;
using Cyravex.Aml.Apc.Common.Interface;
using System.ComponentModel.Composition;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices;

/// <summary>
/// Converts a S7-1200 device from AutomationML to a SELTOOL object.
/// </summary>
[DeviceConverter(DeviceTypes.Controller.S1200)]
[PartCreationPolicy(CreationPolicy.NonShared)]
internal class S71200DeviceImportConverter : DeviceImportConverterBase
{
    /// <summary>
    /// The position A
    /// </summary>
    private const string PositionA = "0-A";
    /// <summary>
    /// The position B
    /// </summary>
    private const string PositionB = "0-B";

    /// <summary>
    /// Initializes a new instance of the <see cref="S71200DeviceImportConverter" /> class.
    /// </summary>
    /// <param name="localSolutionGraph">The local solution graph.</param>
    /// <param name="productService">The product service.</param>
    /// <param name="failsafeService">The failsafe service.</param>
    /// <param name="accessoryTypeService">The accessory service.</param>
    /// <param name="deviceFactoryService">The device factory service.</param>
    /// <param name="automationProject">The automation project.</param>
    /// <param name="deviceTypeId">The device type ID.</param>
    public S71200DeviceImportConverter(
        ISolutionGraph localSolutionGraph,
        IProductService productService,
        IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService,
        Aml.Apc.Common.Interface.IAutomationProject automationProject,
        string deviceTypeId) :
        base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    { }

    /// <summary>
    /// Adds racks with items.
    /// </summary>
    /// <param name="automationDevice">The automation device.</param>
    /// <param name="tstDevice">The TST device.</param>
    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // Only the first element of the device is treated as the rack; further elements are not
        // imported.
        IModelBase? deviceItem = automationDevice.Elements.FirstOrDefault();
        if (deviceItem is null)
            return;

        // The rack must already exist unplugged on the device; without one no items are plugged.
        Rack? rack = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).FirstOrDefault();
        if (null == rack)
        {
            return;
        }

        // Only device items under the rack are taken; other element kinds are skipped.
        IEnumerable<IDeviceItem> deviceItemElements = deviceItem.Elements.OfType<IDeviceItem>();

        CreateAndPlugDeviceItems(deviceItemElements, tstDevice, rack);
    }

    /// <summary>
    /// Creates and plugs the device items.
    /// </summary>
    /// <param name="deviceItems">The device items.</param>
    /// <param name="device">The device.</param>
    /// <param name="rack">The rack.</param>
    private void CreateAndPlugDeviceItems(
        IEnumerable<IDeviceItem> deviceItems,
        Device device,
        Rack rack)
    {
        // Items are handled in source order, which matters for position 0 below.
        foreach (IDeviceItem deviceItemElement in deviceItems)
        {
            Article? item = TstStructureHelper.GetDeviceItemArticle(deviceItemElement);

            // Items with no matching article are skipped along with their interfaces and
            // sub-items.
            if (null == item)
            {
                continue;
            }

            string positionNumber;

            // Positions 0, 1000 and 2000 map to the two named rack slots; every other position is
            // used as its number text, e.g. 3 becomes "3".
            switch (deviceItemElement.PositionNumber)
            {
                case 0:
                    // Position 0 fills slot A first and falls back to slot B once A holds a
                    // module, so two items at position 0 end up in A and then B. First throws if
                    // the rack has no slot named "0-A".
                    positionNumber = rack.GetSlots(LocalSolutionGraph).First(slot => slot.Name == PositionA).PluggedModule(LocalSolutionGraph) is null ? PositionA : PositionB;
                    break;

                case 1000:
                    positionNumber = PositionA;
                    break;

                case 2000:
                    positionNumber = PositionB;
                    break;

                default:
                    positionNumber = deviceItemElement.PositionNumber.ToString();
                    break;
            }

            // The module is plugged before its interfaces are built so that the interfaces attach
            // to the plugged article.
            Article module = CreateArticle(rack, positionNumber, deviceItemElement, item.Mlfb);

            IEnumerable<ICommunicationInterface> interfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItemElement);

            BuildNetworkInterfacesAndPorts(device, interfaces, module);

            List<IDeviceItem> deviceItemsSubItems = deviceItemElement.Elements.OfType<IDeviceItem>().ToList();
            if (deviceItemsSubItems.Any())
            {
                // Of all sub-items only the first signal, battery or communication board is
                // plugged; other sub-items are dropped.
                Article? signalBoard = GetSignalBoardArticle(deviceItemsSubItems);

                if (null == signalBoard)
                {
                    // Moving on here only skips the board; the module itself has already been
                    // created.
                    continue;
                }

                PlugSignalBoard(module, signalBoard);
            }
        }
    }

    /// <summary>
    /// Gets the article of a signal board from the given device items.
    /// </summary>
    /// <param name="deviceItems">The device items.</param>
    private Article? GetSignalBoardArticle(IEnumerable<IDeviceItem> deviceItems)
    {
        // A board counts if its order number belongs to any one of the three article groups.
        return AutomationMlStructureHelper.GetDeviceItemArticles(
            ProductService,
            deviceItems)
            .Where(art => ProductService.IsMemberOfArticleGroup(art.Mlfb, "Signalboard") ||
                          ProductService.IsMemberOfArticleGroup(art.Mlfb, "BatteryBoard") ||
                          ProductService.IsMemberOfArticleGroup(art.Mlfb, "Communicationboard"))
            .FirstOrDefault();
    }

    /// <summary>
    /// Plugs the signal board into the module.
    /// </summary>
    /// <param name="module">The module.</param>
    /// <param name="signalBoard">The signal board.</param>
    private void PlugSignalBoard(Article module, Article signalBoard)
    {
        // The board goes into the first outgoing slot of the module; the cast assumes the created
        // article is a Module.
        Slot? signalBoardSlot = (module as Module).GetSlotsOutgoing(LocalSolutionGraph).FirstOrDefault();
        if (null == signalBoardSlot)
        {
            // slot not found, don't bother
            return;
        }

        // Interfaces and ports are set after plugging so they belong to the board in its slot.
        signalBoardSlot.Add(signalBoard, LocalSolutionGraph);
        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(signalBoard, LocalSolutionGraph, ProductService);
    }
}
