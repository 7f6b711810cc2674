using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Aml.Common.Schema;
using Cyravex.Business;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.Model;
using AmlInterface = Cyravex.Aml.Apc.Common.Interface;
using IArticle = Cyravex.Business.Model.IArticle;
using IGraphElement = Cyravex.Graph.IGraphElement;
using INode = Cyravex.Graph.INode;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers
{
    /// <summary>
    /// Provides Helper methods to work with the AutomationML structure.
    /// </summary>
    internal static class AutomationMlStructureHelper
    {
        /// <summary>
        /// Defines a blank string.
        /// </summary>
        public const string BlankString = " ";

        /// <summary>
        /// Defines blank insert position for MLFB.
        /// </summary>
        private const int MlfbBlankInsertPosition = 4;

        /// <summary>
        /// Defines the GSD device type identifier in graph.
        /// </summary>
        private const string GsdDeviceTypeIdentifier = "GSD:";

        /// <summary>
        /// Defines the starting article number (MLFB) for devices with extended ASi bus addressing.
        /// </summary>
        private const string StartMlfbForExtendedAsiAddressRange = "3RK2";

        /// <summary>
        /// Adds the articles of the given device items and their sub device items recursively.
        /// </summary>
        /// <param name="articles">The articles.</param>
        /// <param name="deviceItems">The device items.</param>
        /// <param name="productService">The product service.</param>
        private static void AddDeviceItemArticlesRecursive(ICollection<Article> articles,
                                                           IEnumerable<IDeviceItem> deviceItems,
                                                           IProductService productService)
        {
            // The sequence is materialised once, so a lazily evaluated OfType query is not
            // enumerated more than once during recursion.
            var deviceItemEnumerable = deviceItems.ToList();

            foreach (var deviceItem in deviceItemEnumerable)
            {
                var article = CreateArticleFromDeviceItem(deviceItem);
                // An article is kept only if its order number exists in the allowed editions.
                // Child items are still searched either way.
                if (null != article && productService.CheckMlfbExists(article.Mlfb, EditionsFilterMode.Use))
                {
                    articles.Add(article);
                }

                var subElements = deviceItem.Elements.OfType<IDeviceItem>();
                // The recursion depth equals the nesting depth of device items. An item with no
                // child items ends that branch.
                AddDeviceItemArticlesRecursive(articles, subElements, productService);
            }
        }

        /// <summary>
        /// Creates a single <see cref="Article"/> from the given <see cref="IDeviceItem"/>.
        /// </summary>
        /// <param name="deviceItem">The <see cref="IDeviceItem"/> to be considered for article creation.</param>
        /// <returns>An <see cref="Article"/> representing the given <see cref="IDeviceItem"/>.</returns>
        private static Article CreateArticleFromDeviceItem(IDeviceItem deviceItem)
        {
            var typeIdentifier = deviceItem.TypeIdentifier;
            if (string.IsNullOrEmpty(typeIdentifier))
            {
                return null;
            }

            // The type identifier goes through the order number formatting, so only identifiers
            // carrying the order number prefix become articles.
            var article = GetTstFormattedMlfb(typeIdentifier);
            if (string.IsNullOrEmpty(article))
            {
                return null;
            }

            var solutionArticle = SolutionFactory.CreateArticle(article);
            // Throws if the device item has no ID, because the AutomationML ID is required on
            // every created article.
            SetAutomationMlIdProperty(solutionArticle, deviceItem.ID);
            // Empty or whitespace-only location and plant designations are ignored by
            // SetEquipmentIdentifierProperty, so those properties stay unset.
            SetEquipmentIdentifierProperty(solutionArticle, deviceItem.LocationIdentifierIec, EquipmentTypeEnum.Location);
            SetEquipmentIdentifierProperty(solutionArticle, deviceItem.PlantDesignationIec, EquipmentTypeEnum.Unit);
            return solutionArticle;
        }

        /// <summary>
        /// Gets the type of the device from a given article.
        /// </summary>
        /// <param name="article">The article to retrieve the device type for.</param>
        /// <param name="productService">The product service to access the device type provider.</param>
        /// <returns>
        /// The device type.
        /// </returns>
        public static string GetAmlArticleTypeIdentifier(Article article, IProductService productService)
        {
            if (null == article)
            {
                throw new ArgumentException("article");
            }

            return productService.GetArticlePropertyValue(article.Mlfb, "AmlTypeIdentifier").AsString();
        }

        /// <summary>
        /// Gets the type of the device from a given article.
        /// </summary>
        /// <param name="id">The id to retrieve the device type for.</param>
        /// <param name="productService">The product service to access the device type provider.</param>
        /// <returns>
        /// The device type.
        /// </returns>
        public static string GetAmlDeviceTypeIdentifier(string id, IProductService productService)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException("id");
            }

            return productService.GetArticlePropertyValue(id, "AmlDeviceTypeIdentifier").AsString();
        }

        /// <summary>
        /// Gets the type of the device from a given article.
        /// </summary>
        /// <param name="id">The id to retrieve the device type for.</param>
        /// <param name="productService">The product service to access the device type provider.</param>
        /// <returns>
        /// The rack type.
        /// </returns>
        public static string GetAmlRackTypeIdentifier(string id, IProductService productService)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException("id");
            }

            return productService.GetArticlePropertyValue(id, "AmlRackTypeIdentifier").AsString();
        }

        /// <summary>
        /// Gets the count of analog input channels.
        /// </summary>
        /// <param name="productService">The product service to get standard resource information.</param>
        /// <param name="article">The article to get the count from.</param>
        /// <returns>The count of analog input channels.</returns>
        public static int GetAnalogInputChannelCount(IProductService productService, Module article)
        {
            return GetPropertyValueInt(productService, article, "AnalogInputCount");
        }

        /// <summary>
        /// Gets the count of analog output channels.
        /// </summary>
        /// <param name="productService">The product service to get standard resource information.</param>
        /// <param name="article">The article to get the count from.</param>
        /// <returns>The count of analog output channels.</returns>
        public static int GetAnalogOutputChannelCount(IProductService productService, Module article)
        {
            return GetPropertyValueInt(productService, article, "AnalogOutputCount");
        }

        /// <summary>
        /// Gets the slave's network address when attached to an AS-N network.
        /// </summary>
        /// <param name="slaveMlfb">The slave's Mlfb.</param>
        /// <param name="networkAddress">The model's network address.</param>
        /// <returns>The slave's network address.</returns>
        public static string GetAsiSlaveNetworkAddress(string slaveMlfb, string networkAddress)
        {
            // A missing network address or order number yields null rather than an exception, so
            // callers must handle a null slave address.
            if (string.IsNullOrEmpty(networkAddress))
            {
                return null;
            }

            if (string.IsNullOrEmpty(slaveMlfb))
            {
                return null;
            }

            // slaves supporting the extended address range keep the full address, all others have their last character stripped off (e.g. address 3A results in slave address 3)
            if (slaveMlfb.StartsWith(StartMlfbForExtendedAsiAddressRange))
            {
                return networkAddress;
            }

            // Strips exactly one trailing character from the address, e.g. "3A" gives "3" and
            // "12B" gives "12". A one-character address gives an empty string.
            return networkAddress.Remove(networkAddress.Length - 1);
        }

        /// <summary>
        /// Gets the type of the device.
        /// </summary>
        /// <param name="automationDevice">The device to get the type for.</param>
        /// <param name="productService">The product service to get standard resource information.</param>
        /// <returns>The device type.</returns>
        /// <exception cref="AutomationMlException">
        /// Device is not set for getting device type.
        /// </exception>
        public static string GetAutomationDeviceType(IDevice automationDevice, IProductService productService)
        {
            if (null == automationDevice)
            {
                throw new AutomationMlException("Device is not set for getting device type.");
            }

            var deviceTypeIdentifier = automationDevice.TypeIdentifier;
            if (string.IsNullOrEmpty(deviceTypeIdentifier))
            {
                return null;
            }

            // This identifier is resolved from the device's articles or name before the general
            // mapping is tried.
            if (deviceTypeIdentifier == "System:Device.DSStarter3RW5")
            {
                // Only the first collected article is used. GetDeviceItemArticles puts the nested
                // articles of a device item before the item's own article, so list order decides
                // which one this is.
                var article = GetDeviceItemArticles(productService, automationDevice).FirstOrDefault();
                if (null != article)
                {
                    // The device type of this starter family is taken from the first five
                    // characters of the first device item article's order number. An order number
                    // shorter than five characters throws here.
                    return article.Mlfb.Substring(0, 5);
                }

                // Used only when no device item produced an article. Then the device name is
                // accepted as the type if it is one of the known soft starter types.
                if (DeviceTypes.Dalrilin.SoftStarters3RW5.Contains(automationDevice.Name))
                {
                    return automationDevice.Name;
                }
            }

            // Reached for every other identifier, and for this starter family when neither the
            // article nor the name gives a type.
            return GetTstFormattedDeviceType(deviceTypeIdentifier);
        }

        /// <summary>
        /// Gets the value of the AutomationMlCommunicationInterfaceId property from the given <see cref="IGraphElement"/>.
        /// </summary>
        /// <param name="element">The <see cref="IGraphElement"/> to get the AutomationMlCommunicationInterfaceId for.</param>
        /// <returns>The value of the AutomationMlCommunicationInterfaceId property from the given <see cref="IGraphElement"/>.</returns>
        public static string GetAutomationMlCommunicationInterfaceProperty(IGraphElement element)
        {
            ArgumentNullException.ThrowIfNull(element);

            // Read through the indexer rather than GetProperty. Non-string values give null.
            return element["AutomationMlCommunicationInterfaceId"] as string;
        }

        /// <summary>
        /// Gets the value of the AutomationMlGsdDeviceTypeIdentifier property from the given <see cref="IGraphElement"/>.
        /// </summary>
        /// <param name="element">The <see cref="IGraphElement"/> to get the AutomationMlGsdDeviceTypeIdentifier for.</param>
        /// <returns>The value of the AutomationMlGsdDeviceTypeIdentifier property from the given <see cref="IGraphElement"/>.</returns>
        public static string GetAutomationMlGsdDeviceTypeIdentifierProperty(IGraphElement element)
        {
            ArgumentNullException.ThrowIfNull(element);

            // Falls back to the general AutomationML ID when no GSD device type identifier was
            // stored, so a value is returned for any imported element that has an ID.
            var deviceTypeIdentifier = element.GetProperty("AutomationMlGsdDeviceTypeIdentifier") as string
                                       ?? element.GetProperty("AutomationMlId") as string;

            return deviceTypeIdentifier;
        }

        /// <summary>
        /// Gets the value of the AutomationMlGsdHeadModuleIdentifier property from the given <see cref="IGraphElement"/>.
        /// </summary>
        /// <param name="element">The <see cref="IGraphElement"/> to get the AutomationMlGsdHeadModuleIdentifier for.</param>
        /// <returns>The value of the AutomationMlGsdHeadModuleIdentifier property from the given <see cref="IGraphElement"/>.</returns>
        public static string GetAutomationMlGsdHeadModuleIdentifierProperty(IGraphElement element)
        {
            ArgumentNullException.ThrowIfNull(element);

            var deviceTypeIdentifier = element.GetProperty("AutomationMlGsdHeadModuleIdentifier") as string;
            return deviceTypeIdentifier;
        }

        /// <summary>
        /// Gets the value of the AutomationMlGsdRackTypeIdentifier property from the given <see cref="IGraphElement"/>.
        /// </summary>
        /// <param name="element">The <see cref="IGraphElement"/> to get the AutomationMlGsdRackTypeIdentifier for.</param>
        /// <returns>The value of the AutomationMlGsdRackTypeIdentifier property from the given <see cref="IGraphElement"/>.</returns>
        public static string GetAutomationMlGsdRackTypeIdentifierProperty(IGraphElement element)
        {
            ArgumentNullException.ThrowIfNull(element);

            var deviceTypeIdentifier = element.GetProperty("AutomationMlGsdRackTypeIdentifier") as string;
            return deviceTypeIdentifier;
        }

        /// <summary>
        /// Gets the value of the AutomationMlId property from the given <see cref="IGraphElement"/>.
        /// </summary>
        /// <param name="element">The <see cref="IGraphElement"/> to get the AutomationMlId for.</param>
        /// <returns>The value of the AutomationMlId property from the given <see cref="IGraphElement"/>.</returns>
        public static string GetAutomationMlIdProperty(this IGraphElement element)
        {
            ArgumentNullException.ThrowIfNull(element);

            var guid = element.GetProperty("AutomationMlId") as string;
            return guid;
        }

        /// <summary>
        /// Gets the value of the AutomationMlIoSystemId property from the given <see cref="IGraphElement"/>.
        /// </summary>
        /// <param name="element">The <see cref="IGraphElement"/> to get the AutomationMlIoSystemId for.</param>
        /// <returns>The value of the AutomationMlIoSystemId property from the given <see cref="IGraphElement"/>.</returns>
        public static string GetAutomationMlIoSystemIdProperty(this IGraphElement element)
        {
            ArgumentNullException.ThrowIfNull(element);

            var guid = element.GetProperty("AutomationMlIoSystemId") as string;
            return guid;
        }

        /// <summary>
        /// Gets the value of the AutomationMlNodeId property from the given <see cref="IGraphElement"/>.
        /// </summary>
        /// <param name="element">The <see cref="IGraphElement"/> to get the AutomationMlNodeId for.</param>
        /// <returns>The value of the AutomationMlNodeId property from the given <see cref="IGraphElement"/>.</returns>
        public static string GetAutomationMlNodeIdProperty(IGraphElement element)
        {
            ArgumentNullException.ThrowIfNull(element);

            var guid = element.GetProperty("AutomationMlNodeId") as string;
            return guid;
        }

        /// <summary>
        /// Gets the value of the AutomationMlPortId property from the given <see cref="IGraphElement"/>.
        /// </summary>
        /// <param name="element">The <see cref="IGraphElement"/> to get the AutomationMlPortId for.</param>
        /// <returns>The value of the AutomationMlPortId property from the given <see cref="IGraphElement"/>.</returns>
        public static string GetAutomationMlPortIdProperty(IGraphElement element)
        {
            ArgumentNullException.ThrowIfNull(element);

            var guid = element.GetProperty("AutomationMlPortId") as string;
            return guid;
        }

        /// <summary>
        /// Gets the TST formatted device type of a device that is marked with the '/HR' suffix in the device type identifier.
        /// </summary>
        /// <param name="automationDevice">The AutomationML device to get the type for.</param>
        /// <returns>The TST formatted device type of the device</returns>
        /// <exception cref="AutomationMlException">
        /// Device is not set for getting device type.
        /// or
        /// Device has no valid identifier.
        /// </exception>
        public static string GetBaseDeviceTypeOfHrDevice(IDevice automationDevice)
        {
            if (null == automationDevice)
            {
                throw new AutomationMlException("Device is not set for getting device type.");
            }

            // The "/HR" marker is removed everywhere in the identifier before lookup. A null
            // TypeIdentifier throws here before the empty check can run.
            var typeIdentifier = automationDevice.TypeIdentifier.Replace("/HR", "");
            if (string.IsNullOrEmpty(typeIdentifier))
            {
                throw new AutomationMlException("Device has no valid identifier.");
            }

            return GetTstFormattedDeviceType(typeIdentifier);
        }

        /// <summary>
        /// Gets the correct S7-1500 device type by device item article group.
        /// </summary>
        /// <param name="productService">The product service.</param>
        /// <param name="automationDevice">The automation device.</param>
        /// <returns>The name of the S7-1500 device type.</returns>
        public static string GetCorrectS71500DeviceTypeByArticles(IProductService productService, IDevice automationDevice)
        {
            // The device counts as a distributed ET200 system as soon as any of its articles is an
            // interface module. Otherwise it is a central rack.
            if (!GetDeviceItemArticles(productService, automationDevice)
                    .Any(a => productService.IsMemberOfArticleGroup(a.Mlfb, "Interfacemodule")))
            {
                return "S7_1500";
            }

            return "ET200_MP";
        }

        /// <summary>
        /// Gets the correct S7-300 device type by device item article group.
        /// </summary>
        /// <param name="productService">The product service.</param>
        /// <param name="automationDevice">The automation device.</param>
        /// <returns>The name of the S7-300 device type.</returns>
        public static string GetCorrectS7300DeviceTypeByArticles(IProductService productService, IDevice automationDevice)
        {
            // The same interface module rule as for S7-1500 decides between central and
            // distributed S7-300.
            if (!GetDeviceItemArticles(productService, automationDevice)
                    .Any(a => productService.IsMemberOfArticleGroup(a.Mlfb, "Interfacemodule")))
            {
                return "S7_300";
            }

            return "ET200_M";
        }

        /// <summary>
        /// Gets the correct ScalanceX200 device type by device item article group.
        /// </summary>
        /// <param name="productService">The product service.</param>
        /// <param name="automationDevice">The automation device.</param>
        /// <returns>The name of the ScalanceX200 device type.</returns>
        public static string GetCorrectScalanceX200DeviceTypeByArticles(IProductService productService, IDevice automationDevice)
        {
            // Only the first device item article decides the type. With no article the type stays
            // null.
            var article = GetDeviceItemArticles(productService, automationDevice).FirstOrDefault();
            if (null == article)
            {
                return null;
            }

            // These two types are preferred when the article maps to several device types.
            var expectedValues = new[] { "ScalanceX200", "ScalanceXF200" };
            return GetFirstDeviceTypeForArticle(productService, article, expectedValues);
        }

        /// <summary>
        /// Gets the article nodes from an automation device.
        /// </summary>
        /// <param name="productService">The product service.</param>
        /// <param name="automationDevice">The automation device.</param>
        /// <returns>The article nodes of the given device.</returns>
        public static IEnumerable<Article> GetDeviceItemArticles(IProductService productService, IDevice automationDevice)
        {
            var deviceItems = automationDevice.Elements.OfType<IDeviceItem>();
            return GetDeviceItemArticles(productService, deviceItems);
        }

        /// <summary>
        /// Gets the article nodes from a list of device items.
        /// </summary>
        /// <param name="productService">The product service.</param>
        /// <param name="deviceItems">The device items.</param>
        /// <returns>The article nodes of the given list of device items.</returns>
        public static IEnumerable<Article> GetDeviceItemArticles(IProductService productService, IEnumerable<IDeviceItem> deviceItems)
        {
            var articles = new List<Article>();
            foreach (var deviceItem in deviceItems)
            {
                // Nested items are collected before the item's own article is added, so each
                // parent article follows its children in the result.
                var deviceItemEnumerable = deviceItem.Elements.OfType<IDeviceItem>();
                if (deviceItemEnumerable.Any())
                {
                    var subElements = deviceItem.Elements.OfType<IDeviceItem>();
                    // Articles found during recursion are added only if the product service knows
                    // the order number. Top-level articles below are added without that check.
                    AddDeviceItemArticlesRecursive(articles, subElements, productService);
                }

                var article = CreateArticleFromDeviceItem(deviceItem);
                // Items without a type identifier, or whose identifier lacks the order number
                // prefix, yield no article and are skipped.
                if (null != article)
                {
                    articles.Add(article);
                }
            }

            return articles;
        }

        /// <summary>
        /// Gets the device items of an automation device.
        /// </summary>
        /// <param name="automationDevice">The automation device.</param>
        /// <returns>All device items.</returns>
        public static IEnumerable<IDeviceItem> GetDeviceItems(this IDevice automationDevice)
        {
            var deviceItems = new List<IDeviceItem>();
            // Only the top level is copied before the walk. Each item is listed before its
            // descendants, depth first.
            foreach (var deviceItem in automationDevice.Elements.OfType<IDeviceItem>().ToList())
            {
                deviceItems.Add(deviceItem);
                if (deviceItem.Elements.OfType<IDeviceItem>().Any())
                {
                    deviceItems.AddRange(GetDeviceItemsRecursive(deviceItem));
                }
            }

            return deviceItems;
        }

        /// <summary>
        /// Gets the recursive device items.
        /// </summary>
        /// <param name="deviceItem">The device item.</param>
        /// <returns>All sub device items.</returns>
        private static IEnumerable<IDeviceItem> GetDeviceItemsRecursive(IDeviceItem deviceItem)
        {
            var deviceItems = new List<IDeviceItem>();
            foreach (var item in deviceItem.Elements.OfType<IDeviceItem>().ToList())
            {
                deviceItems.Add(item);
                if (item.Elements.OfType<IDeviceItem>().Any())
                {
                    deviceItems.AddRange(GetDeviceItemsRecursive(item));
                }
            }

            return deviceItems;
        }

        /// <summary>
        /// Gets the devices from a CAEXFile.
        /// </summary>
        /// <param name="caexFile">The <see cref="CAEXFile"/> object.</param>
        /// <returns>The automation devices.</returns>
        public static IEnumerable<IDevice> GetDevices(CAEXFile caexFile)
        {
            var automationDevices = new List<IDevice>();
            foreach (var instance in caexFile.InstanceHierarchy)
            {
                // Each instance hierarchy is searched in turn, so devices from all hierarchies end
                // up in one list in file order.
                GetDevicesRecursive(instance.InternalElement.OfType<IModelBase>(), automationDevices);
            }

            return automationDevices;
        }

        /// <summary>
        /// Gets the devices from an automation project.
        /// </summary>
        /// <param name="automationProject">The <see cref="IAutomationProject"/> object.</param>
        /// <returns>The automation devices.</returns>
        public static IEnumerable<IDevice> GetDevices(IAutomationProject automationProject)
        {
            return automationProject.Elements.OfType<IDevice>();
        }

        /// <summary>
        /// Gets the devices from a device user folder.
        /// </summary>
        /// <param name="deviceUserFolder">The <see cref="IDeviceUserFolder"/> object.</param>
        /// <returns>The internal devices.</returns>
        public static IEnumerable<IDevice> GetDevices(IDeviceUserFolder deviceUserFolder)
        {
            return deviceUserFolder.Elements.OfType<IDevice>();
        }

        /// <summary>
        /// Recursive function to walk through the complete structure of the given internal element list to get all devices from the structure tree.
        /// </summary>
        /// <param name="internalElementList">The internal element list.</param>
        /// <param name="deviceList">The device List.</param>
        private static void GetDevicesRecursive(IEnumerable<IModelBase> internalElementList,
                                                List<IDevice> deviceList)
        {
            // check if current internal element is a device, add it to the device list if so
            // otherwise go down the tree to check embedded internal elements of the current internal element
            var internalElementListAsList = internalElementList.ToList();
            // Devices are collected and not descended into, so devices nested inside another
            // device are never returned.
            var devices = internalElementListAsList.OfType<IDevice>().ToList();
            deviceList.AddRange(devices);
            // Only non-device elements are searched further for devices.
            var internalElementsEnumerable = internalElementListAsList.Except(devices);
            foreach (var element in internalElementsEnumerable)
            {
                if (element.Elements.Any())
                {
                    GetDevicesRecursive(element.Elements, deviceList);
                }
            }
        }

        /// <summary>
        /// Gets the type of the CPU or interfacemodule.
        /// </summary>
        /// <param name="productService">The product service.</param>
        /// <param name="articles">The articles.</param>
        /// <returns>The device type of the CPU or interfacemodule.</returns>
        public static string GetDeviceTypeOfCpuOrInterfacemodule(IProductService productService, IEnumerable<Article> articles)
        {
            // The first article in CPU or interface module group wins, so article order decides
            // the type when a device has several.
            var cpuOrInterfaceModule = articles.FirstOrDefault(article => productService.IsMemberOfArticleGroup(article.Mlfb, "Cpu") || productService.IsMemberOfArticleGroup(article.Mlfb, "Interfacemodule"));
            if (null != cpuOrInterfaceModule)
            {
                // First() throws if the product service returns no device type for the chosen CPU
                // or interface module.
                return productService.GetDeviceTypeIdsForArticle(cpuOrInterfaceModule.Mlfb).First();
            }

            return null;
        }

        /// <summary>
        /// Gets the device user folders from an automation project.
        /// </summary>
        /// <param name="automationProject">The <see cref="IAutomationProject"/> object.</param>
        /// <returns>The device user folders.</returns>
        public static IEnumerable<IDeviceUserFolder> GetDeviceUserFolders(IAutomationProject automationProject)
        {
            return automationProject.Elements.OfType<IDeviceUserFolder>();
        }

        /// <summary>
        /// Gets the count of digital input channels.
        /// </summary>
        /// <param name="productService">The product service to get standard resource information.</param>
        /// <param name="article">The article to get the count from.</param>
        /// <returns>The count of digital input channels.</returns>
        public static int GetDigitalInputChannelCount(IProductService productService, Module article)
        {
            return GetPropertyValueInt(productService, article, "DigitalInputCount");
        }

        /// <summary>
        /// Gets the count of digital output channels.
        /// </summary>
        /// <param name="productService">The product service to get standard resource information.</param>
        /// <param name="article">The article to get the count from.</param>
        /// <returns>The count of digital output channels.</returns>
        public static int GetDigitalOutputChannelCount(IProductService productService, Module article)
        {
            return GetPropertyValueInt(productService, article, "DigitalOutputCount");
        }

        /// <summary>
        /// Gets the first device type for article.
        /// </summary>
        /// <param name="productService">The product service.</param>
        /// <param name="article">The article.</param>
        /// <param name="expectedDeviceTypes">The expected device types.</param>
        /// <returns>The first device type to the given article.</returns>
        private static string GetFirstDeviceTypeForArticle(IProductService productService, Article article, IEnumerable<string> expectedDeviceTypes)
        {
            var deviceTypeIds = productService.GetDeviceTypeIdsForArticle(article.Mlfb).ToList();
            // Intersect keeps the order of deviceTypeIds, so the first expected type in the
            // product service's order is picked, not the first in expectedDeviceTypes.
            var expectedDeviceType = deviceTypeIds.Intersect(expectedDeviceTypes).FirstOrDefault();

            if (null != expectedDeviceType)
            {
                return expectedDeviceType;
            }

            // With no expected match, the first type from the product service is used. Throws if
            // the article has no device types at all.
            return deviceTypeIds.First();
        }

        /// <summary>
        /// Gets the networks from the automation project's subnets.
        /// </summary>
        /// <param name="subnets">The collection of one or more subnets the project contains.</param>
        /// <returns>All created networks of this project.</returns>
        public static IEnumerable<Network> GetNetworks(IEnumerable<ISubnet> subnets)
        {
            foreach (var subnet in subnets)
            {
                // AS-i subnets become AsInterface networks and MPI subnets are treated as
                // Profibus. Every other type name is passed on unchanged.
                var type = subnet.Type switch
                {
                    "Asi" => "AsInterface",
                    "Mpi" => "Profibus",
                    _ => subnet.Type
                };

                var entity = SolutionFactory.CreateNetwork(type);
                entity.Name = subnet.Name;
                // Imported networks are always made visible for networking.
                entity.NetworkingVisibility = true;

                SetAutomationMlIdProperty(entity, subnet.ID);

                // Networks are created lazily, so each enumeration of the result creates new
                // network objects.
                yield return entity;
            }
        }

        /// <summary>
        /// Gets the order number for using at TST.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <returns>The order number.</returns>
        /// <exception cref="AutomationMlException">Ordernumber is empty or is not set.</exception>
        public static string GetOrderNumber(string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new AutomationMlException("Ordernumber is empty or is not set.");
            }

            return GetOrderNumberFormattedMlfb(mlfb);
        }

        /// <summary>
        /// Formats the MLFB as an order number by inserting a blank.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <returns>The returned MLFB.</returns>
        private static string GetOrderNumberFormattedMlfb(string mlfb)
        {
            // Inserts one blank after the fourth character, the reverse of GetTstFormattedMlfb,
            // e.g. "6ES7155-6BA01-0CN0" gives "6ES7 155-6BA01-0CN0". Input shorter than four
            // characters throws ArgumentOutOfRangeException.
            return mlfb.Insert(MlfbBlankInsertPosition, BlankString);
        }

        /// <summary>
        /// Gets the value of a property and returns it as an integer.
        /// </summary>
        /// <param name="productService">The product service to get the property.</param>
        /// <param name="article">The article to get the value for.</param>
        /// <param name="propertyKey">The property key to get the value for.</param>
        /// <returns>The value as an integer value.</returns>
        private static int GetPropertyValueInt(IProductService productService, Module article, string propertyKey)
        {
            var value = productService.GetPropertyValueById(article.Mlfb, propertyKey);
            // A missing property counts as zero channels instead of failing.
            if (!value.IsNull)
            {
                return value.AsInt();
            }

            return 0;
        }

        /// <summary>
        /// Gets the solution from an automation project.
        /// </summary>
        /// <param name="automationProject">The <see cref="IAutomationProject"/> object.</param>
        /// <returns>The solution.</returns>
        public static Solution GetSolution(IAutomationProject automationProject)
        {
            var engineerSolution = SolutionFactory.CreateSolution(automationProject.Name);
            SetAutomationMlIdProperty(engineerSolution, automationProject.ID);

            return engineerSolution;
        }

        /// <summary>
        /// Gets the sub-<see cref="IDeviceUserFolder"/> objects from an <see cref="IDeviceUserFolder"/> object.
        /// </summary>
        /// <param name="deviceUserFolder">The device folder to get the sub device folders for.</param>
        /// <returns>The sub device user folders.</returns>
        public static IEnumerable<IDeviceUserFolder> GetSubDeviceUserFolders(IDeviceUserFolder deviceUserFolder)
        {
            return deviceUserFolder.Elements.OfType<IDeviceUserFolder>();
        }

        /// <summary>
        /// Gets the subnets from an automation project.
        /// </summary>
        /// <param name="automationProject">The <see cref="IAutomationProject"/> object.</param>
        /// <returns>The subnets.</returns>
        public static IEnumerable<ISubnet> GetSubnets(this IAutomationProject automationProject)
        {
            return automationProject.Elements.OfType<ISubnet>();
        }

        /// <summary>
        /// Gets the Subnet Type from Node Attributes.
        /// </summary>
        /// <param name="node">The node to check.</param>
        /// <returns>The Subnet Type.</returns>
        public static string GetSubnetTypeFromNodeAttributes(this AmlInterface.INode node)
        {
            // Returns null if there is no Type attribute or its value is not a string.
            return node.Attributes.FirstOrDefault(attr => attr.Name == "Type")?.Value as string;
        }

        /// <summary>
        /// Gets the TST formatted device type.
        /// </summary>
        /// <param name="value">The value to get the device type for.</param>
        /// <returns>the TST formatted device type.</returns>
        private static string GetTstFormattedDeviceType(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new AutomationMlException("Mlfb is empty or is not set.");
            }

            // Two identifier shapes are accepted. "System:Device." prefixes are matched exactly
            // against the device type mappings, and identifiers containing "//Device" are matched
            // by substring against the IPC mappings.
            var isDevice = value.StartsWith("System:Device.");
            var isIpc = value.Contains("//Device");

            if (!isDevice && !isIpc)
            {
                return null;
            }

            // Only the device form has its prefix removed. IPC identifiers are searched as given.
            var shortDeviceType = isDevice ? value.Replace("System:Device.", string.Empty) : value;

            // No matching mapping gives a default entry, so the Key is the key type's default,
            // null for a string key.
            return (isDevice
                        ? AutomationMlMappings.DeviceTypes.FirstOrDefault(dev => dev.Value == shortDeviceType)
                        : AutomationMlMappings.IpcImportTypes.FirstOrDefault(ipc => shortDeviceType.Contains(ipc.Value)))
                   .Key;
        }

        /// <summary>
        /// Gets the TST formatted MLFB from an order number.
        /// </summary>
        /// <param name="orderNumber">The order number to get the MLFB for.</param>
        /// <returns>The TST formatted MLFB.</returns>
        /// <exception cref="AutomationMlException">Mlfb is empty or is not set.</exception>
        public static string GetTstFormattedMlfb(string orderNumber)
        {
            if (string.IsNullOrEmpty(orderNumber))
            {
                throw new AutomationMlException("Mlfb is empty or is not set.");
            }

            // A non-empty identifier without this prefix is not an order number, so null is
            // returned instead of throwing.
            if (!orderNumber.StartsWith("OrderNumber:"))
            {
                return null;
            }

            // Removes the prefix and every blank, e.g. "OrderNumber:6ES7 155-6BA01-0CN0" gives
            // "6ES7155-6BA01-0CN0". The Replace calls remove every occurrence, not only the
            // leading one.
            return orderNumber.Replace("OrderNumber:", "").Replace(BlankString, "");
        }

        /// <summary>
        /// Checks the module article for supporting analog addresses.
        /// </summary>
        /// <param name="productService">The product service to retrieve support information.</param>
        /// <param name="article">The article to check for.</param>
        /// <returns>Flag if the given article supports analog addresses.</returns>
        public static bool HasModuleAnalogAddresses(IProductService productService, Article article)
        {
            var analogGroups = new[] { "AnalogInput", "AnalogOutput", "AnalogInputOutput" };
            // Membership in any one of the analog groups is enough.
            return analogGroups.Any(group => productService.IsMemberOfArticleGroup(article.Mlfb, group));
        }

        /// <summary>
        /// Checks the module article for supporting digital addresses.
        /// </summary>
        /// <param name="productService">The product service to retrieve support information.</param>
        /// <param name="article">The article to check for.</param>
        /// <returns>Flag if the given article supports digital addresses.</returns>
        public static bool HasModuleDigitalAddresses(IProductService productService, Article article)
        {
            var digitalGroups = new[] { "DigitalInput", "DigitalOutput", "DigitalInputOutput", "FunctionModule" };
            // Function modules count as having digital addresses.
            return digitalGroups.Any(group => productService.IsMemberOfArticleGroup(article.Mlfb, group));
        }

        /// <summary>
        /// Determines whether the given article is a CPU.
        /// </summary>
        /// <param name="productService">The product service.</param>
        /// <param name="article">The article.</param>
        /// <returns>
        ///   <c>true</c> if the given article is a CPU; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsCpuModule(IProductService productService, Article article)
        {
            return SolutionProductHelper.GetArticlesByArticleGroup(productService, new[] { article }, "Cpu").Any();
        }

        /// <summary>
        /// Determines whether the given device is an GSD device.
        /// </summary>
        /// <param name="automationDevice">The device.</param>
        /// <returns>
        ///   <c>True</c> if the given device is an GSD device; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsGsdDevice(IDevice automationDevice)
        {
            var typeIdentifier = automationDevice.TypeIdentifier;
            if (string.IsNullOrEmpty(typeIdentifier))
            {
                return false;
            }

            // Only devices whose type identifier begins with the GSD prefix count. A missing
            // identifier counts as non-GSD.
            return typeIdentifier.StartsWith(GsdDeviceTypeIdentifier);
        }

        /// <summary>
        /// Determines whether the given article is a head module.
        /// </summary>
        /// <param name="productService">The product service.</param>
        /// <param name="article">The article.</param>
        /// <returns>
        /// <c>true</c> if the given article is a head module; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsHeadModule(this IProductService productService, Article article)
        {
            // This flag is true for any interface module. The PROFIBUS exclusion happens only in
            // ShouldHaveBusAdapters.
            var isNotProfibusInterfaceModule = IsImModule(productService, article);
            var isCpuModule = IsCpuModule(productService, article);

            return isNotProfibusInterfaceModule || isCpuModule;
        }

        /// <summary>
        /// Determines whether <c>automationDevice</c> is an HR-device.
        /// </summary>
        /// <param name="automationDevice">The device to get the type for.</param>
        /// <returns>True if the given device is an HR device, false otherwise.</returns>
        /// <exception cref="AutomationMlException">
        /// Device is not set for getting device type.
        /// </exception>
        public static bool IsHrDevice(this IDevice automationDevice)
        {
            if (null == automationDevice)
            {
                throw new AutomationMlException("Device is not set for getting device type.");
            }

            var typeIdentifier = automationDevice.TypeIdentifier;
            if (string.IsNullOrEmpty(typeIdentifier))
            {
                return false;
            }

            // The marker may appear anywhere in the identifier, not only at the end.
            return typeIdentifier.Contains("/HR");
        }

        /// <summary>
        /// Determines whether the given article is an IM module.
        /// </summary>
        /// <param name="productService">The product service.</param>
        /// <param name="article">The article.</param>
        /// <returns>
        ///   <c>true</c> if the given article is an IM module; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsImModule(IProductService productService, Article article)
        {
            return SolutionProductHelper.GetArticlesByArticleGroup(productService, new[] { article }, "Interfacemodule").Any();
        }

        /// <summary>
        /// Determines whether the given module is an input module.
        /// </summary>
        /// <param name="productService">The product service.</param>
        /// <param name="article">The article.</param>
        /// <returns>
        ///   <c>true</c> if the given module article is an input module; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsInputModule(IProductService productService, Module article)
        {
            // Combined input/output modules count as input modules too.
            var validGroups = new[] { "DigitalInput", "AnalogInput", "DigitalInputOutput", "AnalogInputOutput" };
            return validGroups.Any(group => productService.IsMemberOfArticleGroup(article.Mlfb, group));
        }

        /// <summary>
        /// Sets the value of the AutomationMlCommunicationInterfaceId property of the given <see cref="NetworkInterface"/>.
        /// </summary>
        /// <param name="networkInterface">NetworkInterface to set the AutomationMlCommunicationInterfaceId for.</param>
        /// <param name="guid">GUID to set.</param>
        public static void SetAutomationMlCommunicationInterfaceIdProperty(this NetworkInterface networkInterface, string guid)
        {
            networkInterface.SetProperty("AutomationMlCommunicationInterfaceId", guid);
        }

        /// <summary>
        /// Sets the value of the AutomationMlGsdDeviceTypeIdentifier property of the given <see cref="Device"/>.
        /// </summary>
        /// <param name="device">Device to set the AutomationMlGsdDeviceTypeIdentifier for.</param>
        /// <param name="guid">GUID to set.</param>
        public static void SetAutomationMlGsdDeviceTypeIdentifierProperty(Device device, string guid)
        {
            device.SetProperty("AutomationMlGsdDeviceTypeIdentifier", guid);
        }

        /// <summary>
        /// Sets the value of the AutomationMlGsdHeadModuleIdentifier property of the given <see cref="Identifiable"/>.
        /// </summary>
        /// <param name="identifiable">Identifiable to set the AutomationMlGsdHeadModuleIdentifier for.</param>
        /// <param name="guid">GUID to set.</param>
        public static void SetAutomationMlGsdHeadModuleIdentifierProperty(Identifiable identifiable, string guid)
        {
            identifiable.SetProperty("AutomationMlGsdHeadModuleIdentifier", guid);
        }

        /// <summary>
        /// Sets the value of the AutomationMlGsdRackTypeIdentifier property of the given <see cref="Identifiable"/>.
        /// </summary>
        /// <param name="identifiable">Identifiable to set the AutomationMlGsdRackTypeIdentifier for.</param>
        /// <param name="guid">GUID to set.</param>
        public static void SetAutomationMlGsdRackTypeIdentifierProperty(Identifiable identifiable, string guid)
        {
            identifiable.SetProperty("AutomationMlGsdRackTypeIdentifier", guid);
        }

        /// <summary>
        /// Sets the value of the AutomationMlId property of the given <see cref="INode"/>.
        /// </summary>
        /// <param name="node">Node to set the AutomationMlId for.</param>
        /// <param name="guid">GUID to set.</param>
        public static void SetAutomationMlIdProperty(this INode node, string guid)
        {
            ArgumentNullException.ThrowIfNull(node);

            // An empty ID is rejected as well as null, so every node that gets this property has a
            // non-empty value.
            if (string.IsNullOrEmpty(guid))
            {
                throw new ArgumentNullException("guid");
            }

            node["AutomationMlId"] = guid;
        }

        /// <summary>
        /// Sets the value of the AutomationMlPortId property of the given <see cref="Port"/>.
        /// </summary>
        /// <param name="port">Port to set the AutomationMlPortId for.</param>
        /// <param name="guid">GUID to set.</param>
        public static void SetAutomationMlPortIdProperty(this Port port, string guid)
        {
            port.SetProperty("AutomationMlPortId", guid);
        }

        /// <summary>
        /// Sets the value of an equipment identifier property of a given node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="value">The value.</param>
        /// <param name="type">The equipment type.</param>
        public static void SetEquipmentIdentifierProperty(this INode node, string value, EquipmentTypeEnum type)
        {
            // A null node or a blank value leaves the node unchanged instead of throwing.
            if (null == node || string.IsNullOrWhiteSpace(value))
            {
                return;
            }

            switch (type)
            {
                case EquipmentTypeEnum.Location:
                    node["EquipmentLocation"] = value;
                    break;
                case EquipmentTypeEnum.Unit:
                    node["EquipmentUnit"] = value;
                    break;
                case EquipmentTypeEnum.Label:
                    node["EquipmentLabel"] = value;
                    break;
                default:
                    // Only the three equipment types above are stored. Any other value throws.
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Should the head module have bus adapters.
        /// </summary>
        /// <param name="productService">The product service.</param>
        /// <param name="module">The module.</param>
        /// <returns>True if head module has bus adapters, false otherwise.</returns>
        public static bool ShouldHaveBusAdapters(IProductService productService, Module module)
        {
            // The module must be a head module, then an interface module in particular, and not
            // the one PROFIBUS interface module, to get bus adapters.
            if (!IsHeadModule(productService, module))
            {
                return false;
            }

            if (!IsImModule(productService, module))
            {
                return false;
            }

            // The one interface module matched here is excluded from bus adapters.
            if (IsProfibusInterfaceModule(module))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Recognised by exact comparison of its order number, without blanks.
        /// </summary>
        private static bool IsProfibusInterfaceModule(IArticle article)
            => article.Mlfb == "6ES7155-6BA01-0CN0";
    }
}
