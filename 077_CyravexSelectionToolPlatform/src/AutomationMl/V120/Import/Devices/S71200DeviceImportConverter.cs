/*
 * Rebuilds an S7-1200 station from AutomationML by plugging each device item under the source
 * device's first element into the first rack that GetArticlesUnplugged returns for the tool
 * device. Each item with a resolvable article becomes a module at a slot named from its position
 * number and gets its network interfaces and ports. It can also receive one signal, battery or
 * communication board taken from its child items. The rack is not created here: if the graph holds
 * no such rack, nothing is imported.
 */
namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Devices
{
    using System.Collections.Generic;
    using System.Linq;
    using Base.Services;
    using Cyravex.Business.SelectionTool.Helper;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Business.SelectionTool.Services;
    using Aml.Apc.V120.Interface;
    using Aml.Apc.Common.Interface;
    using Helpers;

    internal class S71200DeviceImportConverter : DeviceImportConverterBase
    {
        /// <summary>
        /// Slot names used for position numbers 0, 1000 and 2000.
        /// </summary>
        private const string PositionA = "0-A";
        private const string PositionB = "0-B";

        public S71200DeviceImportConverter(
            ISolutionGraph localSolutionGraph,
            IProductService productService,
            IFailsafeService failsafeService,
            IAccessoryTypeService accessoryTypeService,
            IDeviceFactoryService deviceFactoryService,
            IAutomationProject automationProject,
            string deviceTypeId)
            : base(
                localSolutionGraph,
                productService,
                failsafeService,
                accessoryTypeService,
                deviceFactoryService,
                automationProject,
                deviceTypeId)
        {
        }

        protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
        {
            // The first element is taken without filtering to IDeviceItem, and its device items
            // are the modules to plug.
            var rackElement = automationDevice.Elements.FirstOrDefault();

            if (rackElement == null)
            {
                return;
            }

            var rack = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).FirstOrDefault();

            if (null == rack)
            {
                return;
            }

            var items = rackElement.Elements.OfType<IDeviceItem>();

            CreateAndPlugDeviceItems(items, tstDevice, rack);
        }

        private void CreateAndPlugDeviceItems(
            IEnumerable<IDeviceItem> deviceItems,
            Device device,
            Rack rack)
        {
            foreach (var deviceItem in deviceItems)
            {
                var article = deviceItem.GetDeviceItemArticle();

                // An item whose article cannot be resolved is skipped, and so are its child
                // boards.
                if (null == article)
                {
                    continue;
                }

                // Position 0 goes to "0-A" unless a module is already plugged there, in which case
                // it goes to "0-B". For example, two items at position 0 fill 0-A and then 0-B.
                // 1000 and 2000 select A and B directly, and any other number becomes the slot
                // name, e.g. 3 gives "3".
                var positionNumber = deviceItem.PositionNumber switch
                {
                    0 => rack.GetSlots(LocalSolutionGraph)
                        .First(slot => slot.Name == PositionA).PluggedModule(LocalSolutionGraph) != null
                        ? PositionB
                        : PositionA,
                    1000 => PositionA,
                    2000 => PositionB,
                    _ => deviceItem.PositionNumber.ToString(),
                };

                // The returned module article is the one that receives the interfaces and any
                // board below.
                var moduleArticle = CreateArticle(rack, positionNumber, deviceItem, article.Mlfb);

                var interfaces = deviceItem.GetDeviceItemInterfaces();

                BuildNetworkInterfacesAndPorts(device, interfaces, moduleArticle);

                var childItems = deviceItem.Elements.OfType<IDeviceItem>().ToList();

                // At most one board is plugged per module, namely the first child article found in
                // one of the three board groups.
                if (childItems.Any())
                {
                    var signalBoardArticle = GetSignalBoardArticle(childItems);

                    if (null != signalBoardArticle)
                    {
                        PlugSignalBoard(moduleArticle, signalBoardArticle);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when no child resolves to an article in these groups, in which case nothing
        /// is plugged.
        /// </summary>
        private Article? GetSignalBoardArticle(IEnumerable<IDeviceItem> deviceItems)
            => ProductService.GetDeviceItemArticles(deviceItems)
                .Where(art => ProductService.IsMemberOfArticleGroup(art.Mlfb, "Signalboard")
                    || ProductService.IsMemberOfArticleGroup(art.Mlfb, "BatteryBoard")
                    || ProductService.IsMemberOfArticleGroup(art.Mlfb, "Communicationboard"))
                .FirstOrDefault();

        private void PlugSignalBoard(Article module, Article signalBoard)
        {
            // The board goes into the module's first outgoing slot, and it is left unplugged when
            // the module has no such slot.
            var slot = (module as Module).GetSlotsOutgoing(LocalSolutionGraph).FirstOrDefault();

            if (null == slot)
            {
                return;
            }

            slot.Add(signalBoard, LocalSolutionGraph);

            // Once plugged, the board gets its own network interfaces and ports set from the
            // product service.
            SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(
                        signalBoard,
                        LocalSolutionGraph,
                        ProductService);
        }
    }
}
