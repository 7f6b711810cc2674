using Cyravex.SelectionTool.Platform.Logging;
using Cyravex.Annotations;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Devices
{
    /// <summary>
    /// The ET200M device is special in nesting it's slot-modules in the AutomationMl Data, which means that:
    /// - the second module has an interface, not a rack
    /// <para>
    /// Additionally the designation numbers get written in different ways:
    /// - slot 0 is SM-item
    /// - slot 1 is IM-Item
    /// - IM-destination-modules don't get a designation, but are both sometimes at slot 2 and 3, sometimes all are at slot 3. Not sure why. One could be an Input and one an output
    /// </para>
    /// </summary>
    [WithLogging(ClassNameAndTimingLoggingEnabled = true)]
    [UsedImplicitly]
    internal class Et200MDeviceImportConverter : DefaultDeviceImportConverter
    {
        public Et200MDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) :
            base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
        {
        }

        protected override void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
        {
            // Stays 0 until a head module is seen; items before the first head module, or when it
            // sits at position 0, are shifted by GetSlotPostion.
            var headModuleSlotNumber = 0;
            foreach (var deviceItem in deviceItems)
            {
                var article = deviceItem.GetDeviceItemArticle();
                if (null == article) //article is not in siemens database - skipping
                    continue;

                var isHeadModule = deviceItem.IsHeadModule();
                if (isHeadModule)
                {
                    headModuleSlotNumber = deviceItem.PositionNumber;
                }

                // This relies on the head module coming before the modules it governs in the item
                // order; a later head module changes the offset only for the items after it.
                var slot = GetSlotPostion(deviceItem, isHeadModule, headModuleSlotNumber);
                var newArticle = CreateArticle(rack, slot.ToString(), deviceItem, article.Mlfb);

                var interfaces = deviceItem.GetDeviceItemInterfaces();
                BuildNetworkInterfacesAndPorts(device, interfaces, newArticle);

                var accessories = deviceItem.Elements.OfType<IDeviceItem>().ToList();
                // Child items of a module are imported as its accessories, not as separate slot
                // modules.
                if (accessories.Any())
                {
                    CreateAndPlugAccessoryItems(accessories, newArticle);
                }
            }
        }

        /// <summary>
        /// The numbers on the ET200M device items are not very wellstructured.
        /// For DI DQ-Modules the head module has the position number 0 and the head module module 1. The actual DI and DQ modules have positions 4 and 5. (Intermediate Modules do not have a position number when written by Step7)
        /// For Modules only DI or only DQ the head module has the position number 0 and the actual modules have positions 3 or 5.
        /// </summary>
        private int GetSlotPostion(IDeviceItem deviceItem, bool isImArticle, int imStart)
        {
            // With the head module at position 0, it moves by 2 and the other modules by 3, e.g.
            // head 0 becomes 2 and a module at position 1 becomes 4. With any other head position
            // the numbers are used unchanged.
            if (imStart == 0)
            {
                return isImArticle
                           ? deviceItem.PositionNumber + 2
                           : deviceItem.PositionNumber + 3;
            }
            return deviceItem.PositionNumber;
        }

    }
}
