/*
 * Turns an AutomationML (CAEX) project into selection-tool model objects: it collects devices,
 * device items and subnets, converts their type identifiers into articles, device-type keys and
 * networks, and asks the product service about those articles' groups and properties. Articles,
 * networks and the solution carry the originating AutomationML IDs, and equipment location and
 * unit, as node properties, so later steps can map model objects back to their source elements.
 * The class holds no state beyond constants, so its methods can be called in any order. Recursive
 * walks flatten the nested Elements trees of devices and hierarchies.
 */
namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers
{
    using Cyravex.Aml.Apc.Common.Interface;
    using Cyravex.Aml.Apc.V110.Interface;
    using Cyravex.Aml.Common.Schema;
    using Cyravex.Business;
    using Cyravex.Business.SelectionTool.Helper;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Network;
    using Cyravex.Business.SelectionTool.Services;
    using Cyravex.Collections;
    using Cyravex.Graph;
    using Cyravex.SelectionTool.Platform.AutomationMl.Model;
    using Cyravex.Shared.Units;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal static class AutomationMlStructureHelper
    {
        /// <summary>
        /// Public separator that GetOrderNumber inserts into an order number and
        /// GetTstFormattedMlfb removes from one, so the two formats convert into each other.
        /// </summary>
        public const string BlankString = " ";

        private const int MlfbBlankInsertPosition = 4;
        /// <summary>
        /// Prefix that IsGsdDevice looks for at the start of a device's TypeIdentifier.
        /// </summary>
        private const string GsdDeviceTypeIdentifier = "GSD:";
        /// <summary>
        /// An ASi slave whose order number starts with this prefix keeps its full network address
        /// in GetAsiSlaveNetworkAddress; all other slaves lose the last character.
        /// </summary>
        private const string StartMlfbForExtendedAsiAddressRange = "3RK2";

        /// <summary>
        /// Depth-first walk used for nested device items. Unlike the top-level loop in
        /// GetDeviceItemArticles, an article is added here only if the product service knows its
        /// order number. Children are always visited, even when the parent produced no article.
        /// </summary>
        private static void AddDeviceItemArticlesRecursive(ICollection<Article> articles, IEnumerable<IDeviceItem> deviceItems, IProductService productService)
        {
            foreach (var deviceItem in deviceItems)
            {
                var article = CreateArticleFromDeviceItem(deviceItem);

                if (article is not null && productService.CheckMlfbExists(article.Mlfb, EditionsFilterMode.None))
                {
                    articles.Add(article);
                }

                var subDeviceItems = deviceItem.Elements.OfType<IDeviceItem>();
                AddDeviceItemArticlesRecursive(articles, subDeviceItems, productService);
            }
        }

        /// <summary>
        /// Builds an article only when the item's TypeIdentifier has the "OrderNumber:" form, and
        /// returns null otherwise. The new article keeps the item's ID as its AutomationMlId, plus
        /// any location and plant designation. SetAutomationMlIdProperty throws if the item's ID is
        /// null or empty.
        /// </summary>
        private static Article CreateArticleFromDeviceItem(IDeviceItem deviceItem)
        {
            var typeIdentifier = deviceItem.TypeIdentifier;

            if (string.IsNullOrEmpty(typeIdentifier))
            {
                return null;
            }

            var formattedMlfb = GetTstFormattedMlfb(typeIdentifier);

            if (string.IsNullOrEmpty(formattedMlfb))
            {
                return null;
            }

            var article = SolutionFactory.CreateArticle(formattedMlfb);

            SetAutomationMlIdProperty(article, deviceItem.ID);
            SetEquipmentIdentifierProperty(article, deviceItem.LocationIdentifierIec, EquipmentTypeEnum.Location);
            SetEquipmentIdentifierProperty(article, deviceItem.PlantDesignationIec, EquipmentTypeEnum.Unit);

            return article;
        }

        /// <summary>
        /// Reads the "AmlTypeIdentifier" property of the article's order number from the product
        /// service and returns it as a string.
        /// </summary>
        public static string GetAmlArticleTypeIdentifier(Article article, IProductService productService)
        {
            if (article is null)
            {
                throw new ArgumentException("article");
            }

            return productService.GetArticlePropertyValue(article.Mlfb, "AmlTypeIdentifier").AsString();
        }

        /// <summary>
        /// The id is passed to the product service as the article key, and the
        /// "AmlDeviceTypeIdentifier" property is read. A null or empty id throws before any lookup.
        /// </summary>
        public static string GetAmlDeviceTypeIdentifier(string id, IProductService productService)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException("id");
            }

            return productService.GetArticlePropertyValue(id, "AmlDeviceTypeIdentifier").AsString();
        }

        public static string GetAmlRackTypeIdentifier(string id, IProductService productService)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException("id");
            }

            return productService.GetArticlePropertyValue(id, "AmlRackTypeIdentifier").AsString();
        }

        public static int GetAnalogInputChannelCount(IProductService productService, Module article)
        {
            return GetPropertyValueInt(productService, article, "AnalogInputCount");
        }

        public static int GetAnalogOutputChannelCount(IProductService productService, Module article)
        {
            return GetPropertyValueInt(productService, article, "AnalogOutputCount");
        }

        /// <summary>
        /// Returns null when either input is missing. Otherwise the address is kept unchanged for
        /// slaves whose order number starts with the extended-range prefix, and loses its last
        /// character for all others. For example, "12A" becomes "12".
        /// </summary>
        public static string GetAsiSlaveNetworkAddress(string slaveMlfb, string networkAddress)
        {
            if (string.IsNullOrEmpty(networkAddress))
            {
                return null;
            }

            if (string.IsNullOrEmpty(slaveMlfb))
            {
                return null;
            }

            if (slaveMlfb.StartsWith(StartMlfbForExtendedAsiAddressRange))
            {
                return networkAddress;
            }

            // The range operator drops one trailing character. A one-character address becomes the
            // empty string.
            return networkAddress[..^1];
        }

        /// <summary>
        /// Maps the device's TypeIdentifier to a device-type key through GetTstFormattedDeviceType.
        /// Returns null for a missing identifier or an unrecognised format, and throws only when
        /// the device itself is null.
        /// </summary>
        public static string GetAutomationDeviceType(IDevice automationDevice)
        {
            if (automationDevice is null)
            {
                throw new AutomationMlException("Device is not set for getting device type.");
            }

            var typeIdentifier = automationDevice.TypeIdentifier;

            if (string.IsNullOrEmpty(typeIdentifier))
            {
                return null;
            }

            return GetTstFormattedDeviceType(typeIdentifier);
        }


        public static string GetAutomationMlCommunicationInterfaceProperty(IGraphElement element)
        {
            ArgumentNullException.ThrowIfNull(element);

            // Unlike the sibling getters, this one reads through the indexer instead of
            // GetProperty, and returns null if the value is not a string.
            return element["AutomationMlCommunicationInterfaceId"] as string;
        }

        /// <summary>
        /// Falls back to the generic AutomationMlId when no GSD-specific identifier was stored.
        /// Callers therefore get the element's own ID for non-GSD elements.
        /// </summary>
        public static string GetAutomationMlGsdDeviceTypeIdentifierProperty(IGraphElement element)
        {
            ArgumentNullException.ThrowIfNull(element);

            string propertyValue = element.GetProperty("AutomationMlGsdDeviceTypeIdentifier") as string;

            if (propertyValue is null)
            {
                propertyValue = element.GetProperty("AutomationMlId") as string;
            }

            return propertyValue;
        }

        public static string GetAutomationMlGsdHeadModuleIdentifierProperty(IGraphElement element)
        {
            ArgumentNullException.ThrowIfNull(element);
            return element.GetProperty("AutomationMlGsdHeadModuleIdentifier") as string;
        }

        public static string GetAutomationMlGsdRackTypeIdentifierProperty(IGraphElement element)
        {
            ArgumentNullException.ThrowIfNull(element);

            return element.GetProperty("AutomationMlGsdRackTypeIdentifier") as string;
        }

        public static string GetAutomationMlIdProperty(IGraphElement element)
        {
            ArgumentNullException.ThrowIfNull(element);

            return element.GetProperty("AutomationMlId") as string;
        }

        public static string GetAutomationMlIoSystemIdProperty(IGraphElement element)
        {
            ArgumentNullException.ThrowIfNull(element);

            return element.GetProperty("AutomationMlIoSystemId") as string;
        }

        public static string GetAutomationMlNodeIdProperty(IGraphElement element)
        {
            ArgumentNullException.ThrowIfNull(element);

            return element.GetProperty("AutomationMlNodeId") as string;
        }

        public static string GetAutomationMlPortIdProperty(IGraphElement element)
        {
            ArgumentNullException.ThrowIfNull(element);

            return element.GetProperty("AutomationMlPortId") as string;
        }

        /// <summary>
        /// Removes every "/HR" occurrence from the identifier and resolves the remainder like an
        /// ordinary device type. For example, "System:Device.X/HR" is resolved as
        /// "System:Device.X".
        /// </summary>
        public static string GetBaseDeviceTypeOfHrDevice(IDevice automationDevice)
        {
            if (automationDevice is null)
            {
                throw new AutomationMlException("Device is not set for getting device type.");
            }

            var deviceUri = automationDevice.TypeIdentifier;
            var typeIdentifier = deviceUri.Replace("/HR", "");

            // Only an identifier made up of nothing but "/HR" text can become empty here.
            if (string.IsNullOrEmpty(typeIdentifier))
            {
                throw new AutomationMlException("Device has no valid identifier.");
            }

            return GetTstFormattedDeviceType(typeIdentifier);
        }

        /// <summary>
        /// Chooses between two device-type keys: any article in the "Interfacemodule" group among
        /// the device's items yields "ET200_MP", otherwise "S7_1500". The S7-300 variant below
        /// applies the same rule.
        /// </summary>
        public static string GetCorrectS71500DeviceTypeByArticles(IProductService productService, IDevice automationDevice)
        {
            if (!GetDeviceItemArticles(productService, automationDevice).Any(a => productService.IsMemberOfArticleGroup(a.Mlfb, "Interfacemodule")))
            {
                return "S7_1500";
            }

            return "ET200_MP";
        }

        public static string GetCorrectS7300DeviceTypeByArticles(IProductService productService, IDevice automationDevice)
        {
            if (!GetDeviceItemArticles(productService, automationDevice).Any(a => productService.IsMemberOfArticleGroup(a.Mlfb, "Interfacemodule")))
            {
                return "S7_300";
            }

            return "ET200_M";
        }

        /// <summary>
        /// Uses only the first article found for the device. Among that article's device types it
        /// prefers "ScalanceX200" or "ScalanceXF200", and returns null when the device has no
        /// resolvable items.
        /// </summary>
        public static string GetCorrectScalanceX200DeviceTypeByArticles(IProductService productService, IDevice automationDevice)
        {
            var article = GetDeviceItemArticles(productService, automationDevice).FirstOrDefault();

            if (article is null)
            {
                return null;
            }

            string[] expectedScalances = [
                "ScalanceX200",
                "ScalanceXF200"
            ];
            return GetFirstDeviceTypeForArticle(productService, article, expectedScalances);
        }

        /// <summary>
        /// Considers only the direct IDeviceItem children of the device; deeper levels are handled
        /// by the overload below.
        /// </summary>
        public static IEnumerable<Article> GetDeviceItemArticles(IProductService productService, IDevice automationDevice)
        {
            var deviceItems = automationDevice.Elements.OfType<IDeviceItem>();

            return GetDeviceItemArticles(productService, deviceItems);
        }

        /// <summary>
        /// The result is ordered with each item's nested articles before its own article. Nested
        /// articles are filtered through CheckMlfbExists, while top-level articles are added
        /// whenever CreateArticleFromDeviceItem returns one.
        /// </summary>
        public static IEnumerable<Article> GetDeviceItemArticles(IProductService productService, IEnumerable<IDeviceItem> deviceItems)
        {
            var articles = new List<Article>();

            foreach (var deviceItem in deviceItems)
            {
                // The Any check only avoids an empty recursive call; the recursion would add
                // nothing for a childless item anyway.
                if (deviceItem.Elements.OfType<IDeviceItem>().Any())
                {
                    var subDeviceItems = deviceItem.Elements.OfType<IDeviceItem>();
                    AddDeviceItemArticlesRecursive(articles, subDeviceItems, productService);
                }

                var article = CreateArticleFromDeviceItem(deviceItem);

                if (article is not null)
                {
                    articles.Add(article);
                }
            }

            return articles;
        }

        /// <summary>
        /// Flattens the whole device-item tree in pre-order, with each item followed by all its
        /// descendants. No product-service check is applied, so items without an order number are
        /// included too.
        /// </summary>
        public static IEnumerable<IDeviceItem> GetDeviceItems(IDevice automationDevice)
        {
            var deviceItems = new List<IDeviceItem>();

            // ToList materialises the children once before iterating over them.
            var innerDeviceItems = automationDevice.Elements.OfType<IDeviceItem>().ToList();

            foreach (var deviceItem in innerDeviceItems)
            {
                deviceItems.Add(deviceItem);

                var innerDeviceItemsRecursive = deviceItem.Elements.OfType<IDeviceItem>();

                if (innerDeviceItemsRecursive.Any())
                {
                    deviceItems.AddRange(GetDeviceItemsRecursive(deviceItem));
                }
            }

            return deviceItems;
        }

        /// <summary>
        /// Same pre-order flattening as GetDeviceItems, applied below a single item; the item
        /// itself is not included.
        /// </summary>
        private static IEnumerable<IDeviceItem> GetDeviceItemsRecursive(IDeviceItem deviceItem)
        {
            var subDeviceItems = new List<IDeviceItem>();

            var innerDeviceItems = deviceItem.Elements.OfType<IDeviceItem>().ToList();

            foreach (var subDeviceItem in innerDeviceItems)
            {
                subDeviceItems.Add(subDeviceItem);

                var innerDeviceItemsRecursive = subDeviceItem.Elements.OfType<IDeviceItem>();

                if (innerDeviceItemsRecursive.Any())
                {
                    subDeviceItems.AddRange(GetDeviceItemsRecursive(subDeviceItem));
                }
            }

            return subDeviceItems;
        }

        /// <summary>
        /// Collects devices from every instance hierarchy of the CAEX file, starting at the
        /// top-level internal elements that are IModelBase.
        /// </summary>
        public static IEnumerable<IDevice> GetDevices(CAEXFile caexFile)
        {
            var devices = new List<IDevice>();

            foreach (var instanceHierarchy in caexFile.InstanceHierarchy)
            {
                GetDevicesRecursive(instanceHierarchy.InternalElement.OfType<IModelBase>(), devices);
            }

            return devices;
        }

        public static IEnumerable<IDevice> GetDevices(IAutomationProject automationProject)
        {
            return automationProject.Elements.OfType<IDevice>();
        }

        public static IEnumerable<IDevice> GetDevices(IDeviceUserFolder deviceUserFolder)
        {
            return deviceUserFolder.Elements.OfType<IDevice>();
        }

        /// <summary>
        /// Takes devices at the current level, then descends only into non-device elements. Devices
        /// nested inside another device are therefore not collected.
        /// </summary>
        private static void GetDevicesRecursive(IEnumerable<IModelBase> internalElementList, List<IDevice> deviceList)
        {
            var enumeratedElementList = internalElementList.ToList();
            var devices = enumeratedElementList.OfType<IDevice>().ToList();

            deviceList.AddRange(devices);

            // Except removes the devices found above so that they are not searched again. It
            // compares elements by default equality.
            foreach (var element in enumeratedElementList.Except(devices))
            {
                if (element.Elements.Any())
                {
                    GetDevicesRecursive(element.Elements, deviceList);
                }
            }
        }

        /// <summary>
        /// Picks the first article that is a CPU or an interface module and returns its first
        /// device-type id. Returns null if there is none; First throws if the product service lists
        /// no device types for that article.
        /// </summary>
        public static string GetDeviceTypeOfCpuOrInterfacemodule(IProductService productService, IEnumerable<Article> articles)
        {
            var first = articles.FirstOrDefault(article =>
                productService.IsMemberOfArticleGroup(article.Mlfb, "Cpu") ||
                productService.IsMemberOfArticleGroup(article.Mlfb, "Interfacemodule"));

            if (first is not null)
            {
                return productService.GetDeviceTypeIdsForArticle(first.Mlfb, EditionsFilterMode.None).First();
            }

            return null;
        }

        public static IEnumerable<IDeviceUserFolder> GetDeviceUserFolders(IAutomationProject automationProject)
        {
            return automationProject.Elements.OfType<IDeviceUserFolder>();
        }

        public static int GetDigitalInputChannelCount(IProductService productService, Module article)
        {
            return GetPropertyValueInt(productService, article, "DigitalInputCount");
        }

        public static int GetDigitalOutputChannelCount(IProductService productService, Module article)
        {
            return GetPropertyValueInt(productService, article, "DigitalOutputCount");
        }

        /// <summary>
        /// Intersect keeps the order of the product service's list, so the first expected type in
        /// that order wins. For example, service ids [A, ScalanceXF200, ScalanceX200] give
        /// ScalanceXF200. With no overlap the first id is returned, and an empty list makes First
        /// throw.
        /// </summary>
        private static string GetFirstDeviceTypeForArticle(IProductService productService, Article article, IEnumerable<string> expectedDeviceTypes)
        {
            var deviceTypeIds = productService.GetDeviceTypeIdsForArticle(article.Mlfb, EditionsFilterMode.None).ToList();

            var firstDeviceType = deviceTypeIds.Intersect(expectedDeviceTypes).FirstOrDefault();

            if (firstDeviceType != null)
            {
                return firstDeviceType;
            }

            return deviceTypeIds.First();
        }

        /// <summary>
        /// This is a lazy iterator: networks are created only while the result is enumerated, and
        /// each enumeration creates new Network objects.
        /// </summary>
        public static IEnumerable<Network> GetNetworks(IEnumerable<ISubnet> subnets)
        {
            foreach (ISubnet subnet in subnets)
            {
                // Maps subnet types to network type names: "Asi" becomes "AsInterface" and "Mpi"
                // is treated as "Profibus". Any other type is passed through unchanged.
                var networkTypeIdentifier = subnet.Type switch
                {
                    "Asi" => "AsInterface",
                    "Mpi" => "Profibus",
                    _ => subnet.Type
                };

                var network = SolutionFactory.CreateNetwork(networkTypeIdentifier);

                network.Name = subnet.Name;
                network.NetworkingVisibility = true;
                // Throws if the subnet has no ID, which stops the enumeration at that subnet.
                SetAutomationMlIdProperty(network, subnet.ID);

                yield return network;
            }
        }

        /// <summary>
        /// Reverses GetTstFormattedMlfb's blank removal. For example, "ABCDEFG" becomes "ABCD EFG".
        /// </summary>
        public static string GetOrderNumber(string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new AutomationMlException("Ordernumber is empty or is not set.");
            }

            return GetOrderNumberFormattedMlfb(mlfb);
        }

        private static string GetOrderNumberFormattedMlfb(string mlfb)
        {
            // string.Insert throws ArgumentOutOfRangeException when the value is shorter than four
            // characters.
            return mlfb.Insert(4, BlankString);
        }

        /// <summary>
        /// A missing property value counts as 0 channels instead of raising an error.
        /// </summary>
        private static int GetPropertyValueInt(IProductService productService, Module article, string propertyKey)
        {
            ValueWithUnit value = productService.GetPropertyValueById(article.Mlfb, propertyKey);

            if (!value.IsNull)
            {
                return value.AsInt();
            }

            return 0;
        }

        /// <summary>
        /// Creates the solution named after the project and tags it with the project's ID. The ID
        /// must be non-empty.
        /// </summary>
        public static Solution GetSolution(IAutomationProject automationProject)
        {
            var solution = SolutionFactory.CreateSolution(automationProject.Name);

            SetAutomationMlIdProperty(solution, automationProject.ID);

            return solution;
        }

        public static IEnumerable<IDeviceUserFolder> GetSubDeviceUserFolders(IDeviceUserFolder deviceUserFolder)
        {
            return deviceUserFolder.Elements.OfType<IDeviceUserFolder>();
        }

        public static IEnumerable<ISubnet> GetSubnets(IAutomationProject automationProject)
        {
            return automationProject.Elements.OfType<ISubnet>();
        }

        /// <summary>
        /// Returns the value of the node's first attribute named "Type", or null if there is no
        /// such attribute or its value is not a string.
        /// </summary>
        public static string GetSubnetTypeFromNodeAttributes(Cyravex.Aml.Apc.Common.Interface.INode node)
        {
            const string SubnetTypeAttributeName = "Type";

            var typeAttribute = node.Attributes.FirstOrDefault(attr => attr.Name == SubnetTypeAttributeName);
            var typeAttributeValue = typeAttribute?.Value as string;

            return typeAttributeValue;
        }

        /// <summary>
        /// Two identifier formats are recognised. A "System:Device." prefix is stripped, and the
        /// rest must match a DeviceTypes value exactly. An identifier containing "//Device" is
        /// matched against IpcImportTypes by substring. The key of the matching entry is returned;
        /// any other format gives null.
        /// </summary>
        private static string GetTstFormattedDeviceType(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new AutomationMlException("Mlfb is empty or is not set.");
            }

            var isSiemensDeviceType = value.StartsWith("System:Device.");
            var isIpcDeviceType = value.Contains("//Device");
            if (!isSiemensDeviceType && !isIpcDeviceType)
            {
                return null;
            }

            string shortDeviceType = isSiemensDeviceType ? value.Replace("System:Device.", string.Empty) : value;

            // Only the first matching entry is used, so when several IPC values occur in the
            // identifier, the order of IpcImportTypes decides which one wins.
            return (isSiemensDeviceType ?
                AutomationMlMappings.DeviceTypes.FirstOrDefault(dev => dev.Value == shortDeviceType) :
                AutomationMlMappings.IpcImportTypes.FirstOrDefault(ipc => shortDeviceType.Contains(ipc.Value)))
                .Key;
        }

        /// <summary>
        /// Strips the "OrderNumber:" prefix and all blanks. For example, "OrderNumber:ABCD EFG"
        /// becomes "ABCDEFG". Identifiers without the prefix return null, while null or empty input
        /// throws.
        /// </summary>
        public static string GetTstFormattedMlfb(string orderNumber)
        {
            if (string.IsNullOrEmpty(orderNumber))
            {
                throw new AutomationMlException("Mlfb is empty or is not set.");
            }

            if (!orderNumber.StartsWith("OrderNumber:"))
            {
                return null;
            }

            return orderNumber.Replace("OrderNumber:", "").Replace(BlankString, "");
        }

        /// <summary>
        /// True when the article belongs to any of the three analog groups. Any stops at the first
        /// group that matches.
        /// </summary>
        public static bool HasModuleAnalogAddresses(IProductService productService, Article article)
        {
            string[] relevantArticleGroups =
            [
                "AnalogInput",
                "AnalogOutput",
                "AnalogInputOutput",
            ];

            return relevantArticleGroups.Any(group => productService.IsMemberOfArticleGroup(article.Mlfb, group));
        }

        /// <summary>
        /// Function modules count as having digital addresses here, along with the three digital
        /// groups.
        /// </summary>
        public static bool HasModuleDigitalAddresses(IProductService productService, Article article)
        {
            string[] relevantArticleGroups =
            [
                "DigitalInput",
                "DigitalOutput",
                "DigitalInputOutput",
                "FunctionModule",
            ];

            return relevantArticleGroups.Any(group => productService.IsMemberOfArticleGroup(article.Mlfb, group));
        }

        /// <summary>
        /// Wraps the single article in a sequence and asks whether the group filter keeps it, so
        /// each call performs a product-service lookup.
        /// </summary>
        public static bool IsCpuModule(IProductService productService, Article article)
        {
            return SolutionProductHelper.GetArticlesByArticleGroup(productService, article.Yield(), "Cpu").Any();
        }

        public static bool IsGsdDevice(IDevice automationDevice)
        {
            var identifier = automationDevice.TypeIdentifier;

            if (string.IsNullOrEmpty(identifier))
            {
                return false;
            }

            return identifier.StartsWith(GsdDeviceTypeIdentifier);
        }

        /// <summary>
        /// True for CPUs and interface modules. Both checks always run, since each is evaluated
        /// before the OR.
        /// </summary>
        public static bool IsHeadModule(IProductService productService, Article article)
        {
            var isImModule = IsImModule(productService, article);
            var isCpuModule = IsCpuModule(productService, article);

            return isImModule || isCpuModule;
        }

        /// <summary>
        /// Extension method that detects "/HR" anywhere in the TypeIdentifier. A null device
        /// throws, but a missing identifier only returns false.
        /// </summary>
        public static bool IsHrDevice(this IDevice automationDevice)
        {
            if (automationDevice is null)
            {
                throw new AutomationMlException("Device is not set for getting device type.");
            }
            var identifier = automationDevice.TypeIdentifier;

            if (string.IsNullOrEmpty(identifier))
            {
                return false;
            }

            return identifier.Contains("/HR");
        }

        public static bool IsImModule(IProductService productService, Article article)
        {
            return SolutionProductHelper.GetArticlesByArticleGroup(productService, article.Yield(), "Interfacemodule").Any();
        }

        /// <summary>
        /// Mixed input/output groups count as input modules.
        /// </summary>
        public static bool IsInputModule(IProductService productService, Module article)
        {
            string[] relevantArticleGroups =
            [
                "DigitalInput",
                "AnalogInput",
                "DigitalInputOutput",
                "AnalogInputOutput"
            ];

            return relevantArticleGroups.Any(group => productService.IsMemberOfArticleGroup(article.Mlfb, group));
        }

        public static void SetAutomationMlCommunicationInterfaceIdProperty(NetworkInterface networkInterface, string guid)
        {
            networkInterface.SetProperty("AutomationMlCommunicationInterfaceId", guid, true);
        }

        public static void SetAutomationMlGsdDeviceTypeIdentifierProperty(Device device, string guid)
        {
            device.SetProperty("AutomationMlGsdDeviceTypeIdentifier", guid, true);
        }

        public static void SetAutomationMlGsdHeadModuleIdentifierProperty(Identifiable identifiable, string guid)
        {
            identifiable.SetProperty("AutomationMlGsdHeadModuleIdentifier", guid, true);
        }

        public static void SetAutomationMlGsdRackTypeIdentifierProperty(Identifiable identifiable, string guid)
        {
            identifiable.SetProperty("AutomationMlGsdRackTypeIdentifier", guid, true);
        }

        /// <summary>
        /// Unlike the other setters, this one writes through the indexer and rejects a null or
        /// empty guid with ArgumentNullException.
        /// </summary>
        public static void SetAutomationMlIdProperty(Cyravex.Graph.INode node, string guid)
        {
            ArgumentNullException.ThrowIfNull(node);

            if (string.IsNullOrEmpty(guid))
            {
                throw new ArgumentNullException(nameof(guid));
            }

            node["AutomationMlId"] = guid;
        }

        public static void SetAutomationMlPortIdProperty(Port port, string guid)
        {
            port.SetProperty("AutomationMlPortId", guid, true);
        }

        /// <summary>
        /// Null nodes and blank values are ignored silently, so optional IEC designations can be
        /// passed through unchecked. Any enum value other than the three handled here throws.
        /// </summary>
        public static void SetEquipmentIdentifierProperty(this Cyravex.Graph.INode node, string value, EquipmentTypeEnum type)
        {
            if (node is null || string.IsNullOrWhiteSpace(value))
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
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Requires the module to be an interface module, since the head-module check also accepts
        /// CPUs, and excludes one specific article. For example, a CPU passes the first check but
        /// fails the second.
        /// </summary>
        public static bool ShouldHaveBusAdapters(IProductService productService, Module module)
        {
            if (!IsHeadModule(productService, module))
            {
                return false;
            }

            if (!IsImModule(productService, module))
            {
                return false;
            }

            if (IsProfibusInterfaceModule(module))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the order number exactly, with dashes, against a single fixed article.
        /// </summary>
        private static bool IsProfibusInterfaceModule(Cyravex.Business.Model.IArticle article)
        {
            return article.Mlfb == "6ES7155-6BA01-0CN0";
        }
    }
}
