/*
 * Converts a modular device: the base flow creates the main article, and then the imported
 * structure is plugged into the first unplugged rack. The first element of the first structure
 * stands for the rack. Its child items are plugged into it recursively by PlugArticleInArticle.
 * The elements that follow it are modules: each goes into a free rack slot named after its
 * position and is then filled recursively. Three article numbers change how child slots are named
 * and numbered, through GetSlotNameOption and SetPositionNumber.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices
{
    /// <summary>
    /// Converter class, which converts a modular scalance <see cref="IDevice"/> into <see cref="Device"/>.
    /// </summary>
    class ScalanceModularDeviceImportConverter(
        ISolutionGraph localSolutionGraph,
        IProductService productService,
        IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService,
        IAutomationProject automationProject,
        string deviceTypeId) : ScalanceDeviceImportConverter(
            localSolutionGraph,
            productService,
            failsafeService,
            accessoryTypeService,
            deviceFactoryService,
            automationProject,
            deviceTypeId)
    {

        #region private methods

        /// <summary>
        /// Add modules to rack together with their corresponding description and element structure.
        /// </summary>
        private void AddModulesToRack(IDevice automationDevice, Device device)
        {
            var rack = device.GetArticlesUnplugged<Rack>(LocalSolutionGraph).FirstOrDefault();
            if (null == rack)
            {
                return;
            }

            // The first element of the first structure is the rack itself, and all elements after
            // it are the modules. Nothing is plugged if there is no structure or it is empty.
            var firstStructure = automationDevice.Elements.FirstOrDefault();
            if (null == firstStructure || !firstStructure.Elements.Any())
            {
                return;
            }

            // Everything after the first element is a module, and the first element is handled
            // separately below.
            var deviceItems = automationDevice.Elements.First().Elements.Skip(1).ToList();

            //rack
            var deviceItem = automationDevice.Elements.First().Elements.First() as IDeviceItem;

            this.PlugArticleInArticle(deviceItem, rack, device);

            if (!deviceItems.Any())
            {
                return;
            }

            // Calls this class's own overload, which takes the device and checks that the slot is
            // free. It does not call the base class's private method of the same name.
            this.CreateAndPlugDeviceItems(deviceItems.OfType<IDeviceItem>(), device, rack);
        }

        protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
        {
            // Replaces the base flow entirely: no rack check is done, and modules always go into
            // the first unplugged rack.
            this.AddRackToDevice(automationDevice, tstDevice);

            this.AddModulesToRack(automationDevice, tstDevice);
        }

        private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
        {
            foreach (var deviceItem in deviceItems)
            {
                var article = deviceItem.GetDeviceItemArticle();

                if (null == article)
                {
                    continue;
                }

                var positionNumber = deviceItem.PositionNumber;
                // The slot name must equal the position written as a decimal number, so position 2
                // needs a slot named exactly "2".
                var matchingSlot = rack.GetSlots(this.LocalSolutionGraph).FirstOrDefault(r => r.Name == positionNumber.ToString());
                if (matchingSlot is null)
                {
                    continue;
                }

                // An occupied slot is skipped, so when two items have the same position, only the
                // first is plugged.
                if (!matchingSlot.IsEmpty())
                {
                    continue;
                }

                var articleOfRackCreated = this.CreateArticle(rack, positionNumber.ToString(), deviceItem, article.Mlfb);

                var communicationInterfaces = deviceItem.GetDeviceItemInterfaces();

                this.BuildNetworkInterfacesAndPorts(device, communicationInterfaces, articleOfRackCreated);

                // Recurses into the module's own children so that sub-modules are plugged into the
                // article just created.
                this.PlugArticleInArticle(deviceItem, articleOfRackCreated, device);
            }
        }

        private string MapSlotName(int positionNumber)
        {
            // Position 3 becomes slot name "0.P3".
            return $"0.P{positionNumber}";
        }

        private void PlugArticleInArticle(IDeviceItem deviceItem, Article article, Device device)
        {
            // Recursive: each child item with an article is created in the current article's slot.
            // A child without an article creates nothing, but its own children are still walked
            // and plugged into the current article. So grandchildren land in the nearest ancestor
            // that has an article.
            var children = deviceItem.Elements.ToList().OfType<IDeviceItem>();

            foreach (var element in children)
            {
                var article2 = element.GetDeviceItemArticle();

                Article articleObj = article;

                if (null != article2)
                {
                    // This can change the imported element's PositionNumber, so it must run before
                    // the position is read for the slot name on the next line.
                    this.SetPositionNumber(article, element);
                    var positionNumber = GetSlotNameOption(article) ? MapSlotName(element.PositionNumber) : element.PositionNumber.ToString();
                    articleObj = this.CreateArticle(article, positionNumber, element, article2.Mlfb);

                    // The interfaces are read from the child element itself.
                    var communicationInterfaces = element.GetDeviceItemInterfaces();

                    this.BuildNetworkInterfacesAndPorts(device, communicationInterfaces, articleObj);
                }

                PlugArticleInArticle(element, articleObj, device);
            }
        }


        private bool GetSlotNameOption(IArticle article)
        {
            // Returns true for every article except the three listed numbers. True means child
            // slots are named "0.P{n}", and false means they are named by the plain number.
            return
                !string.Equals(article.Mlfb, "6GK5204-2AA00-2YF2") &&
                !string.Equals(article.Mlfb, "6GK5204-0BA00-2GF2") &&
                !string.Equals(article.Mlfb, "6GK5204-2AA00-2BD2");
        }

        private void SetPositionNumber(IArticle article, IDeviceItem element)
        {
            // Only this article number is shifted; for all others the position is left unchanged.
            // The new value is written back onto the imported element.
            if (string.Equals(article.Mlfb, "6GK5204-2AA00-2BD2"))
            {
                // For this article, positions are shifted so that 127 becomes 1, 128 becomes 2,
                // and so on.
                element.PositionNumber = (element.PositionNumber - 127) + 1;
            }
        }


        #endregion
    }
}
