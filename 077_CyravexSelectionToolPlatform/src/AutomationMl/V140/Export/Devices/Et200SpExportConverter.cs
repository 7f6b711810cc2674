/*
 * Builds the AutomationML rack and module items for Et200Sp devices on top of the shared export
 * converter. Racks are walked in order, and extension racks are folded into the preceding rack
 * item. With an open controller, the rack's first element is lifted to stand for the rack. Each
 * module item is renumbered for open controllers, may receive the single connection receiver, gets
 * bus adapter sub-items, the SplitSpecialImBundle mapping and its order number type identifier,
 * and then its accessories.
 */
#region Used namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.Helpers;
using Cyravex.Aml.Apc.V140.Extensions;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

#endregion

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices
{
    internal class Et200SpExportConverter : ExportConverterBase
    {
        /// <summary>
        /// Base position for the bus adapter items of the module being exported; AddBusAdapters
        /// resets it to 127 before CreateBusAdapter adds each offset, so adapters get 127, 128 and
        /// so on.
        /// </summary>
        private int _busAdapterPositionNumber;

        #region CTORs

        public Et200SpExportConverter(
            ISolutionGraph solutionGraph,
            IProductService productService,
            IEquipmentIdentifierService equipmentIdentifierService,
            ExportState state)
            : base(solutionGraph, productService, equipmentIdentifierService, state)
        {
        }

        #endregion

        protected override bool StoreChannelsInContainerObject => true;

        /// <summary>
        /// Appends one item per bus adapter sub-article to the module item, after its existing
        /// elements, and gives each adapter its own IO system; on ImBasic modules the adapters are
        /// flagged as built in.
        /// </summary>
        private void AddBusAdapters(Device device, IDeviceItem moduleItem, Module module)
        {
            _busAdapterPositionNumber = 127;
            var elements = moduleItem.Elements.ToList();
            var busAdapters = GetSourceBusAdapters(module).ToList();
            int positionOffset = 0;

            foreach (var busAdapterAccessory in busAdapters)
            {
                var busAdapterItem = CreateBusAdapter(busAdapterAccessory, positionOffset++);

                if (ProductService.IsMemberOfArticleGroup(module.Mlfb, "ImBasic"))
                {
                    busAdapterItem.BuiltIn = true;
                }

                AddModuleIoSystem(device, busAdapterItem, busAdapterAccessory);

                elements.Add(busAdapterItem);
            }

            moduleItem.ReplaceElements(elements);
        }

        private IDeviceItem CreateBusAdapter(Article busAdapterAccessory, int positionOffset = 0)
        {
            var busAdapterItem = AutomationMlFactory.CreateDeviceItem(busAdapterAccessory.Name);
            AutomationMlAttributesHelper.AddBusAdapterPropertyValues(ProductService, busAdapterItem, busAdapterAccessory,
                EquipmentIdentifierService, _busAdapterPositionNumber + positionOffset);
            return busAdapterItem;
        }

        /// <summary>
        /// Racks come in order, with their index passed to GetRackWithModules; an extension rack
        /// adds its elements to the last rack item instead of getting its own. Example: Main,
        /// Extension, Extension yield one item with all three racks' elements, while an extension
        /// rack that comes first still gets its own item.
        /// </summary>
        protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
        {
            var racks = device.GetArticlesAllWithOrderOnly<Rack>(SolutionGraph)
                .ToList();
            var rackDeviceItems = new List<IDeviceItem>();

            for (int i = 0, n = racks.Count; i < n; i++)
            {
                var rackWithModulesItems = GetRackWithModules(device, racks[i], i);
                var rackDeviceItem = SetRackElementForEt200SpOpenController(device, rackWithModulesItems);
                if (IsExtensionRack(racks[i]) && rackDeviceItems.Count > 0)
                {
                    rackDeviceItems.Last().AddElements(rackDeviceItem.Elements);
                }
                else
                {
                    rackDeviceItems.Add(rackDeviceItem);
                }
            }

            return rackDeviceItems;
        }

        /// <summary>
        /// With an open controller among the device's modules and a device item as the first
        /// element, that first element becomes the result and receives the remaining elements.
        /// Example: elements A, M1, M2 return A with M1 and M2 added; otherwise the rack item is
        /// returned unchanged.
        /// </summary>
        private IDeviceItem SetRackElementForEt200SpOpenController(Device device, IDeviceItem rackWithModulesItems)
        {
            if (rackWithModulesItems.Elements.FirstOrDefault() is IDeviceItem maximumStationTypeItem
                && AutomationMlStructureHelper.IsOpenController(device.GetArticlesAllWithOrderOnly<Module>(SolutionGraph)
                    .ToList(), ProductService))
            {
                maximumStationTypeItem.AddElements(rackWithModulesItems.Elements.Skip(1));
                return maximumStationTypeItem;
            }

            return rackWithModulesItems;
        }

        private static bool IsExtensionRack(Rack rack)
        {
            return rack.RackType == "Extension";
        }

        protected override IEnumerable<IDeviceItem> CreateRackModuleItems(Device device, Rack rack, bool withConnectionReceiver)
        {
            if (null == rack)
                return Array.Empty<IDeviceItem>();

            var slots = rack.GetSlots(SolutionGraph).Where((Func<Slot, bool>)(s => s.Visible));
            var moduleItems = new List<IDeviceItem>();
            // Checked over all modules plugged in this rack, so one open controller renumbers
            // every module in it.
            bool isOpenControllerPresent =
                AutomationMlStructureHelper.IsOpenController(rack.GetArticlesPlugged<Module>(SolutionGraph).ToList(),
                    ProductService);
            // Cleared once the connection receiver is added, so a rack gets at most one.
            bool firstProfiModule = true;

            foreach (var slot in slots)
            {
                var module = slot.PluggedModule(SolutionGraph);

                if (null == module)
                    continue;

                var moduleItem = CreateModuleItem(device, module);
                SetOpenControllerPositionNumbers(isOpenControllerPresent, moduleItem, module);

                // The receiver goes to the first module that is not an IM module, placed one past
                // the highest position among its device item children, or at 1 when it has none.
                // Example: children at 1, 2 and 5 put it at 6.
                if (firstProfiModule && !AutomationMlStructureHelper.IsImModule(ProductService, module) &&
                    withConnectionReceiver)
                {
                    var elements = moduleItem.Elements.OfType<IDeviceItem>().ToList();
                    var maxPosition = elements.Any() ? elements.Max((Func<IDeviceItem, int>)(e => e.PositionNumber)) : 0;
                    var networkProcessorItem = AutomationMlFactory.CreateDeviceItem("ET-Connection Receiver");
                    networkProcessorItem.BuiltIn = true;
                    networkProcessorItem.PositionNumber = maxPosition + 1;

                    moduleItem.AddElement(networkProcessorItem);

                    firstProfiModule = false;
                }

                if (AutomationMlStructureHelper.ShouldHaveBusAdapters(ProductService, module))
                {
                    AddBusAdapters(device, moduleItem, module);
                }

                // SplitSpecialImBundle can rewrite the module's Mlfb, so the order number is taken
                // from its result.
                var mlfb = SplitSpecialImBundle(module, moduleItem).Mlfb;

                if (IsIntelligentLinkModule(mlfb))
                {
                    mlfb = ModifyIlmMlfb(mlfb);
                }

                moduleItem.TypeIdentifier = "OrderNumber:" + AutomationMlStructureHelper.GetOrderNumber(mlfb);

                var accessories = GetAccessories(device, module);
                moduleItem.AddElements(accessories);

                moduleItems.Add(moduleItem);
            }

            return moduleItems;
        }

        /// <summary>
        /// Members of TechnologyModuleFlowTransmitter are exported without accessories; all other
        /// articles use the base behaviour.
        /// </summary>
        protected override IEnumerable<IDeviceItem> GetAccessories(Device device, Article article)
        {
            if (ProductService.IsMemberOfArticleGroup(article.Mlfb, "TechnologyModuleFlowTransmitter"))
                return Array.Empty<IDeviceItem>();
            return base.GetAccessories(device, article);
        }

        /// <summary>
        /// Only applies when the rack holds an open controller: the controller itself goes to
        /// position 0 and every other module is shifted by 1000, so position 3 becomes 1003.
        /// </summary>
        private void SetOpenControllerPositionNumbers(bool hasOpenController, IDeviceItem moduleItem, Article module)
        {
            if (!hasOpenController)
            {
                return;
            }

            if (AutomationMlStructureHelper.IsOpenController(new[] {module}, ProductService))
            {
                moduleItem.PositionNumber = 0;
            }
            else
            {
                moduleItem.PositionNumber += 1000;
            }
        }

        /// <summary>
        /// Bus adapters are removed from the accessories because AddBusAdapters exports them as
        /// separate items.
        /// </summary>
        protected override IEnumerable<Article> FilterAccessories(IEnumerable<Article> accessories)
            => accessories.Where(x => !IsBusAdapter(x));

        private IEnumerable<Article> GetSourceBusAdapters(Article article)
            => article.GetSubArticlesDirect<Article>(SolutionGraph).Where(IsBusAdapter).ToList();

        private bool IsBusAdapter(Article article) => ProductService.IsMemberOfArticleGroup(article.Mlfb, "BusAdapter");

        private bool IsIntelligentLinkModule(string mlfb)
        {
            return ProductService.IsMemberOfArticleGroup(mlfb, "IntelligentLinkModule");
        }

        /// <summary>
        /// Replaces the third character from the end with an asterisk, e.g. ABCDEFG becomes
        /// ABCD*FG; the Mlfb must have at least three characters or the range slicing throws.
        /// </summary>
        private static string ModifyIlmMlfb(string mlfb)
        {
            return mlfb[..^3] + '*' + mlfb[^2..];
        }

        /// <summary>
        /// The filter returns true for bus adapters whatever the interface; every other article
        /// goes through the base rule.
        /// </summary>
        protected override bool ModuleNetworkInterfaceFilter(NetworkInterface fi, Identifiable article)
        {
            if (article is Article adapter && IsBusAdapter(adapter))
            {
                return true;
            }

            return base.ModuleNetworkInterfaceFilter(fi, article);
        }

        /// <summary>
        /// Maps the module's Mlfb through BundleDefinition and returns early when it is unchanged,
        /// compared without case. Otherwise the new Mlfb is written onto the module itself. When
        /// the module has a network interface, the first one gets a Profibus node whose ID is
        /// stored as its AutomationMlNodeId property. The device item's elements are then replaced
        /// by that node, and the item is used as a communication interface.
        /// </summary>
        private Module SplitSpecialImBundle(Module module, IDeviceItem deviceItem)
        {
            var tiaPortalMlfb = BundleDefinition.MapTstToTiaPortal(module.Mlfb);
            if (tiaPortalMlfb.Equals(module.Mlfb, StringComparison.InvariantCultureIgnoreCase))
            {
                return module;
            }

            module.Mlfb = tiaPortalMlfb;
            var comInterface = module.GetNetworkInterfaces(SolutionGraph).FirstOrDefault();
            if (comInterface == null)
            {
                return module;
            }

            var subCommunicationInterface = AutomationMlFactory.CreateCommunicationInterface(comInterface.Name);
            var subNode = AutomationMlFactory.CreateNode(comInterface.NetworkType, comInterface.NetworkType, comInterface.Address, comInterface.SubnetMask);
            subNode.Type = "Profibus";
            comInterface.SetProperty("AutomationMlNodeId", subNode.ID);
#pragma warning disable CA1869
            var newNetworkElement = new List<IModelBase> { subNode };
#pragma warning restore CA1869

            subCommunicationInterface.AddElement(subNode);

            deviceItem.ReplaceElements(newNetworkElement);
            deviceItem.UseAsCommunicationInterface();

            return module;
        }
    }
}
