using Cyravex.SelectionTool.Platform.Logging;
using Cyravex.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Devices
{
    /// <summary>
    /// The ET200AL device is special in how it describes the designation numbers in AutomationMl.
    /// Every device besides the CPU is counted separately, although they have no division between each other as slots.
    /// </summary>
    [WithLogging(ClassNameAndTimingLoggingEnabled = true)]
    [UsedImplicitly]
    internal class Et200AlDeviceImportConverter : DeviceImportConverterBase
    {
        public Et200AlDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService,  IAutomationProject automationProject, string deviceTypeId) :
            base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService,  automationProject, deviceTypeId)
        {
        }

        protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
        {
            //no device nesting in ET200AL

            var racks = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).ToList();
            if (!racks.Any()) return; //nothing to do
            // Only device items at this level are searched for the head module; their children are
            // what gets grouped into racks below.
            var deviceItems = automationDevice.Elements.OfType<IDeviceItem>().ToList();
            // First adding interface module with its items
            Article ifModuleArticle = null;
            var ifDeviceItem = GetInterfaceModuleItemFromRacks(deviceItems);
            if (ifDeviceItem != null)
            {
                // The head module always goes into the first rack, before any grouping, so its
                // article exists when the per-rack connections are made below.
                ifModuleArticle = CreateAndPlugDeviceItems(Cyravex.Collections.EnumerableExtensions.Yield(ifDeviceItem), tstDevice, racks[0]).FirstOrDefault();
            }

            //group all items (e.g. racks in a rack) by rack number for easy iteration
            var itemsPerRack =
                deviceItems.SelectMany(x => x.Elements.OfType<IDeviceItem>()
                                            .Where(y => y.PositionNumber != 0
                                                        && !y.TypeIdentifier.Contains('#')))
                            .OrderBy(x => x.PositionNumber)
                            .GroupBy(it => it.PositionNumber / 18); //this is not at all conventional. All places use slot/18 to calculate the rack, but actually they should use (slot-1)/18.
                                                                    // However if you fully mount the et200al (fully to 64), and then use "split after position 5", Step7 writes "18 slots per rack", but allocates 64 slots divided up after 18 in a rack.
            foreach (var rackItems in itemsPerRack)
            {
                // The group key is position/18, so it must not exceed the number of racks on the
                // device; a higher key indexes past the list and throws.
                var rack = racks[rackItems.Key];
                var deviceItemsWithArticle = CreateAndPlugDeviceItems(rackItems, tstDevice, rack);
                if(deviceItemsWithArticle.Any()
                   && ifModuleArticle != null)
                {
                    // One connection per rack that produced at least one article, named by the
                    // rack index; it runs from the head module to the first article plugged in
                    // that rack.
                    var networkConnection = SolutionFactory.CreateEt200AlConnection(rackItems.Key.ToString(), "0");
                    GraphPropertiesHelper.SetBooleanProperty(networkConnection, "AutoGenerate", true);
                    ConnectionHelper.Add(LocalSolutionGraph, networkConnection, ifModuleArticle, deviceItemsWithArticle.First());
                }
            }
        }

        /// <summary>
        /// Returns the created articles in input order; items without a catalogue article are left
        /// out, so the list may be shorter than the input or empty.
        /// </summary>
        private List<Article> CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
        {
            var mainModules = new List<Article>();
            foreach (var deviceItem in deviceItems)
            {
                var article = deviceItem.GetDeviceItemArticle();
                if (null == article) //article is not in siemens database - skipping
                    continue;
                var slotName = deviceItem.PositionNumber;
                // The slot is named by the raw position number, without zero padding.
                var newArticle = CreateArticle(rack, slotName.ToString(), deviceItem, article.Mlfb);

                var interfaces = deviceItem.GetDeviceItemInterfaces();
                BuildNetworkInterfacesAndPorts(device, interfaces, newArticle);
                mainModules.Add(newArticle);
            }

            return mainModules;
        }

        /// <summary>
        /// Returns the first head module found among the children of the given items, or null when
        /// there is none.
        /// </summary>
        private static IDeviceItem GetInterfaceModuleItemFromRacks(IList<IDeviceItem> rackItems)
        {
            return
                rackItems.SelectMany(it => it.Elements.OfType<IDeviceItem>())
                         .FirstOrDefault(IsHeadModule);
        }

        private static bool IsHeadModule(IDeviceItem item)
        {
            return item.DeviceItemType == "HeadModule";
        }
    }
}
