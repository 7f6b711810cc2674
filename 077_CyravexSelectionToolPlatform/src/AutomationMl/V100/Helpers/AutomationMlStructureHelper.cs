// Missing from the first commit: V100's AutomationMlStructureHelper (V100's import calls it), written from V110's against the APC 1.0 model, with the members V100 calls.
namespace Cyravex.SelectionTool.Platform.AutomationMl.V100.Helpers
{
    using Cyravex.Aml.Apc.Common.Interface;
    using Cyravex.Aml.Apc.V100.Interface;
    using Cyravex.Business;
    using Cyravex.Business.SelectionTool.Helper;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Network;
    using Cyravex.Business.SelectionTool.Services;
    using Cyravex.Collections;
    using Cyravex.Graph;
    using Cyravex.SelectionTool.Platform.AutomationMl.Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Static helpers that turn the AutomationML project tree (devices, device items, subnets) into
    /// the selection tool's articles, networks and solution, and that map AML type identifiers to
    /// the selection tool's device type ids.
    /// </summary>
    internal static class AutomationMlStructureHelper
    {
        /// <summary>
        /// A single space; GetTstFormattedMlfb removes every occurrence of it from an order number.
        /// </summary>
        public const string BlankString = " ";

        /// <summary>
        /// Prefix that marks a device described by a GSD file rather than by a catalog type.
        /// </summary>
        private const string GsdDeviceTypeIdentifier = "GSD:";

        /// <summary>
        /// Depth-first walk below the top-level items. An article is kept only when the product
        /// service knows its order number, which filters out nested items that carry no catalog
        /// order number.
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

                // Recursion happens whether or not the current item produced an article, so a
                // valid sub item under an unknown parent is still found.
                var subDeviceItems = deviceItem.Elements.OfType<IDeviceItem>();
                AddDeviceItemArticlesRecursive(articles, subDeviceItems, productService);
            }
        }

        /// <summary>
        /// Returns null when the item has no type identifier or the identifier is not an
        /// "OrderNumber:" one; otherwise the article carries the AML id and any location and plant
        /// designation.
        /// </summary>
        private static Article CreateArticleFromDeviceItem(IDeviceItem deviceItem)
        {
            var typeIdentifier = deviceItem.TypeIdentifier;

            if (string.IsNullOrEmpty(typeIdentifier))
            {
                return null;
            }

            // Checked for empty before this call because GetTstFormattedMlfb throws on an empty
            // value instead of returning null.
            var formattedMlfb = GetTstFormattedMlfb(typeIdentifier);

            if (string.IsNullOrEmpty(formattedMlfb))
            {
                return null;
            }

            var article = SolutionFactory.CreateArticle(formattedMlfb);

            // Throws when the device item has no ID, so every article made here is linked back to
            // its AML element.
            SetAutomationMlIdProperty(article, deviceItem.ID);
            // Blank or whitespace designations are skipped by SetEquipmentIdentifierProperty, so
            // these two calls may set nothing.
            SetEquipmentIdentifierProperty(article, deviceItem.LocationIdentifierIec, EquipmentTypeEnum.Location);
            SetEquipmentIdentifierProperty(article, deviceItem.PlantDesignationIec, EquipmentTypeEnum.Unit);

            return article;
        }

        /// <summary>
        /// Throws only for a null device; an empty identifier gives null, as does one that is
        /// neither a "System:Device." nor an IPC "//Device" identifier.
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

        /// <summary>
        /// Strips "/HR" from the identifier before mapping, so for example
        /// "System:Device.S7_1500/HR" maps like "System:Device.S7_1500" to "S7_1500". An identifier
        /// that is exactly "/HR" becomes empty and throws.
        /// </summary>
        public static string GetBaseDeviceTypeOfHrDevice(IDevice automationDevice)
        {
            if (automationDevice is null)
            {
                throw new AutomationMlException("Device is not set for getting device type.");
            }

            var deviceUri = automationDevice.TypeIdentifier;
            var typeIdentifier = deviceUri.Replace("/HR", "");

            if (string.IsNullOrEmpty(typeIdentifier))
            {
                throw new AutomationMlException("Device has no valid identifier.");
            }

            return GetTstFormattedDeviceType(typeIdentifier);
        }

        /// <summary>
        /// A station with any article in the "Interfacemodule" group is a distributed ET 200MP;
        /// without one it is an S7-1500 controller.
        /// </summary>
        public static string GetCorrectS71500DeviceTypeByArticles(IProductService productService, IDevice automationDevice)
        {
            if (!GetDeviceItemArticles(productService, automationDevice).Any(a => productService.IsMemberOfArticleGroup(a.Mlfb, "Interfacemodule")))
            {
                return "S7_1500";
            }

            return "ET200_MP";
        }

        /// <summary>
        /// Same rule as the S7-1500 case: an interface module among the articles means ET 200M,
        /// none means S7-300.
        /// </summary>
        public static string GetCorrectS7300DeviceTypeByArticles(IProductService productService, IDevice automationDevice)
        {
            if (!GetDeviceItemArticles(productService, automationDevice).Any(a => productService.IsMemberOfArticleGroup(a.Mlfb, "Interfacemodule")))
            {
                return "S7_300";
            }

            return "ET200_M";
        }

        /// <summary>
        /// Uses only the first article found. A device without articles gives null; otherwise the
        /// article's device types are narrowed to the two SCALANCE X families where possible.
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
        /// Takes the device's direct items and collects articles from them and everything below
        /// them.
        /// </summary>
        public static IEnumerable<Article> GetDeviceItemArticles(IProductService productService, IDevice automationDevice)
        {
            var deviceItems = automationDevice.Elements.OfType<IDeviceItem>();

            return GetDeviceItemArticles(productService, deviceItems);
        }

        /// <summary>
        /// The top-level items themselves are added whenever they yield an article, without the
        /// product-service check that the nested items get. A nested article comes before the
        /// article of its parent in the result.
        /// </summary>
        public static IEnumerable<Article> GetDeviceItemArticles(IProductService productService, IEnumerable<IDeviceItem> deviceItems)
        {
            var articles = new List<Article>();

            foreach (var deviceItem in deviceItems)
            {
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
        /// Flattens the device tree in pre-order: each item is followed by all of its descendants
        /// before its next sibling, so parent items always precede their children.
        /// </summary>
        public static IEnumerable<IDeviceItem> GetDeviceItems(IDevice automationDevice)
        {
            var deviceItems = new List<IDeviceItem>();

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
        /// Same pre-order flattening as GetDeviceItems, one level further down; the result excludes
        /// the item passed in.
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

        public static IEnumerable<IDevice> GetDevices(IAutomationProject automationProject)
        {
            return automationProject.Elements.OfType<IDevice>();
        }

        public static IEnumerable<IDevice> GetDevices(IDeviceUserFolder deviceUserFolder)
        {
            return deviceUserFolder.Elements.OfType<IDevice>();
        }

        public static IEnumerable<IDeviceUserFolder> GetDeviceUserFolders(IAutomationProject automationProject)
        {
            return automationProject.Elements.OfType<IDeviceUserFolder>();
        }

        /// <summary>
        /// Prefers the first of the article's device types that is among the expected ones, in the
        /// product service's order; otherwise the article's first device type. First throws
        /// InvalidOperationException when the article has no device types at all.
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
        /// Lazy iterator: each enumeration creates new Network objects, so callers that enumerate
        /// twice get two distinct sets.
        /// </summary>
        public static IEnumerable<Network> GetNetworks(IEnumerable<ISubnet> subnets)
        {
            foreach (ISubnet subnet in subnets)
            {
                // AML subnet types that the selection tool names differently: "Asi" becomes
                // "AsInterface" and "Mpi" is treated as "Profibus"; any other type name is used as
                // it is.
                var networkTypeIdentifier = subnet.Type switch
                {
                    "Asi" => "AsInterface",
                    "Mpi" => "Profibus",
                    _ => subnet.Type
                };

                var network = SolutionFactory.CreateNetwork(networkTypeIdentifier);

                network.Name = subnet.Name;
                // Imported networks are always made visible in the networking view.
                network.NetworkingVisibility = true;
                SetAutomationMlIdProperty(network, subnet.ID);

                yield return network;
            }
        }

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
        /// Returns null when the node has no "Type" attribute or its value is not a string.
        /// </summary>
        public static string GetSubnetTypeFromNodeAttributes(Cyravex.Aml.Apc.Common.Interface.INode node)
        {
            const string SubnetTypeAttributeName = "Type";

            var typeAttribute = node.Attributes.FirstOrDefault(attr => attr.Name == SubnetTypeAttributeName);
            var typeAttributeValue = typeAttribute?.Value as string;

            return typeAttributeValue;
        }

        private static string GetTstFormattedDeviceType(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new AutomationMlException("Mlfb is empty or is not set.");
            }

            // Both the prefix check and the Replace below are case sensitive; Replace removes
            // every occurrence of the prefix, not only the leading one.
            var isSiemensDeviceType = value.StartsWith("System:Device.");
            var isIpcDeviceType = value.Contains("//Device");
            if (!isSiemensDeviceType && !isIpcDeviceType)
            {
                return null;
            }

            // IPC identifiers are kept whole because the IPC table matches by substring on the
            // full text.
            string shortDeviceType = isSiemensDeviceType ? value.Replace("System:Device.", string.Empty) : value;

            // Returns the Key of the first pair whose value matches, or null from the default pair
            // when nothing matches. Example: "System:Device.Simocode" becomes "Simocode", whose
            // first pair is ("SimocodeProV", "Simocode"), so "SimocodeProV" is returned.
            // DeviceTypesV20Only is not searched here, and with an empty IpcImportTypes every IPC
            // identifier gives null.
            return (isSiemensDeviceType ?
                AutomationMlMappings.DeviceTypes.FirstOrDefault(dev => dev.Value == shortDeviceType) :
                AutomationMlMappings.IpcImportTypes.FirstOrDefault(ipc => shortDeviceType.Contains(ipc.Value)))
                .Key;
        }

        /// <summary>
        /// Throws on null or empty, but returns null for any text that does not start with
        /// "OrderNumber:".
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

            // Removes the prefix and every blank. Example: "OrderNumber:6ES7 155-6AU01-0BN0"
            // becomes "6ES7155-6AU01-0BN0".
            return orderNumber.Replace("OrderNumber:", "").Replace(BlankString, "");
        }

        /// <summary>
        /// No null guard on the device, unlike the other device methods; the prefix check is case
        /// sensitive.
        /// </summary>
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
        /// Extension method, so it can be called as device.IsHrDevice(); a device without a type
        /// identifier counts as not HR.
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

        /// <summary>
        /// The third argument is passed as true by all four of these property setters.
        /// </summary>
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
        /// Both arguments are required: a null node or an empty id throws, and the id overwrites
        /// any "AutomationMlId" value already on the node.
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

        /// <summary>
        /// Tolerant setter: a null node or a blank value does nothing, while an EquipmentTypeEnum
        /// value outside the three handled cases throws ArgumentOutOfRangeException.
        /// </summary>
        public static void SetEquipmentIdentifierProperty(Cyravex.Graph.INode node, string value, EquipmentTypeEnum type)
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
    }
}
