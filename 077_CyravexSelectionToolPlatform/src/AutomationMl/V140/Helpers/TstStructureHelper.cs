/*
 * Helpers that read device items, nodes and attributes from an AutomationML tree and turn them
 * into the selection model. GetTstFormattedMlfb is the shared step that strips the "OrderNumber:"
 * prefix from type identifiers; the getters for article, accessory and string values build on it.
 * Other methods pick connections of one network kind out of a solution graph, map node and address
 * formats, and copy IEC designation attributes onto identifiables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers
{
    internal static class TstStructureHelper
    {
        /// <summary>
        /// GetNetworkTypeFromNodeAttributes only returns values that appear in this list.
        /// </summary>
        public static IEnumerable<string> SupportedNetworkTypes = new List<string> { "Ethernet", "Profinet", "Profibus", "AsInterface" };
        private const string BlankString = " ";

        /// <summary>
        /// Returns the available entries that start with the given string. When none do, the last
        /// character is dropped and the search repeats until something matches or the string is
        /// empty. Example: "AB1" against ["AB2X", "AC"] finds nothing, retries with "AB" and
        /// returns ["AB2X"].
        /// </summary>
        public static IEnumerable<string> FilterMlfbs(this string mlfb, IEnumerable<string> availableMlfbs)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                return Enumerable.Empty<string>();
            }

            var availableMlfbsList = availableMlfbs.ToList();
            if (!availableMlfbsList.Any())
            {
                return Enumerable.Empty<string>();
            }

            var filteredMlfbs = availableMlfbsList
                .Where(allMlfb => allMlfb.StartsWith(mlfb))
                .Select(item => item).ToList();

            if (!filteredMlfbs.Any())
            {
                filteredMlfbs.AddRange(FilterMlfbs(mlfb[..^1], availableMlfbsList));
            }

            return filteredMlfbs;
        }

        /// <summary>
        /// A missing type identifier gives an empty string. An identifier without the
        /// "OrderNumber:" prefix gives null through GetTstFormattedMlfb, so callers must handle
        /// both results.
        /// </summary>
        public static string GetArticleMlfb(this IDeviceItem deviceItem)
        {
            if (string.IsNullOrEmpty(deviceItem.TypeIdentifier))
            {
                return string.Empty;
            }

            return GetTstFormattedMlfb(deviceItem.TypeIdentifier);
        }

        /// <summary>
        /// The AS-i, Ethernet and Profibus getters all filter the graph's logical connections by
        /// the network's NetworkType string.
        /// </summary>
        public static IEnumerable<LogicalConnection> GetAsiConnections(ISolutionGraph solutionGraph)
        {
            return GetLogicalConnections(solutionGraph).Where(conn => conn.Network.NetworkType == "AsInterface");
        }

        private static IEnumerable<Connection> GetConnections(ISolutionGraph solutionGraph)
        {
            return solutionGraph.GetIdentifiableAssociations<Connection>();
        }

        /// <summary>
        /// No article is created when GetDeviceItemMlfb yields null or empty, for example for
        /// built-in items or identifiers without the prefix.
        /// </summary>
        public static Article GetDeviceItemArticle(this IDeviceItem deviceItem)
        {
            var mlfb = GetDeviceItemMlfb(deviceItem);
            if (!string.IsNullOrEmpty(mlfb))
            {
                return SolutionFactory.CreateArticle(mlfb);
            }

            return null;
        }

        public static Accessory GetDeviceItemAccessory(this IDeviceItem deviceItem)
        {
            var mlfb = GetDeviceItemMlfb(deviceItem);
            if (!string.IsNullOrEmpty(mlfb))
            {
                return SolutionFactory.CreateAccessory(mlfb);
            }

            return null;
        }

        public static string GetDeviceItemMlfb(this IDeviceItem deviceItem)
        {
            if (deviceItem == null || deviceItem.BuiltIn || string.IsNullOrEmpty(deviceItem.TypeIdentifier))
            {
                return null;
            }

            return GetTstFormattedMlfb(deviceItem.TypeIdentifier);
        }

        /// <summary>
        /// Each of the three IEC attributes is copied into the identifiable under its own name and
        /// registered as a Location, Unit or Label equipment identifier. Absent attributes,
        /// non-string values and blank strings are skipped, each independently of the others.
        /// </summary>
        public static void AddEquipmentIdentifiers(IEnumerable<IAttribute> attributes, Identifiable identifiable)
        {
            string identifier = attributes.FirstOrDefault(x => x.Name.Equals("LocationIdentifier IEC"))?.Value as string;
            if (!string.IsNullOrWhiteSpace(identifier))
            {
                identifiable["LocationIdentifier IEC"] = identifier;
                AutomationMlStructureHelper.SetEquipmentIdentifierProperty(identifiable, identifier, EquipmentTypeEnum.Location);
            }

            identifier = attributes.FirstOrDefault(x => x.Name.Equals("PlantDesignation IEC"))?.Value as string;
            if (!string.IsNullOrWhiteSpace(identifier))
            {
                identifiable["PlantDesignation IEC"] = identifier;
                AutomationMlStructureHelper.SetEquipmentIdentifierProperty(identifiable, identifier, EquipmentTypeEnum.Unit);
            }

            identifier = attributes.FirstOrDefault(x => x.Name.Equals("ProductDesignation IEC"))?.Value as string;
            if (!string.IsNullOrWhiteSpace(identifier))
            {
                identifiable["ProductDesignation IEC"] = identifier;
                AutomationMlStructureHelper.SetEquipmentIdentifierProperty(identifiable, identifier, EquipmentTypeEnum.Label);
            }
        }

        /// <summary>
        /// Walks the tree depth-first and lazily. Interfaces directly under the item come first,
        /// then those found at any depth under nested device items.
        /// </summary>
        public static IEnumerable<ICommunicationInterface> GetDeviceItemInterfaces(this IDeviceItem deviceItem)
        {
            var interfaces = deviceItem.Elements.OfType<ICommunicationInterface>();
            var subInterfaces = deviceItem.Elements.OfType<IDeviceItem>()
                .SelectMany(GetDeviceItemInterfaces);

            return interfaces.Concat(subInterfaces);
        }

        public static IEnumerable<INode> GetDeviceItemNodes(this IDeviceItem deviceItem)
        {
            return deviceItem.Elements.OfType<INode>();
        }

        /// <summary>
        /// Picks the first article in the "Cpu" or "Interfacemodule" group and returns its first
        /// device type id. The result is null when no article qualifies; an article with no ids
        /// makes First throw.
        /// </summary>
        public static string GetDeviceTypeOfCpuOrInterfacemodule(IProductService productService, IEnumerable<Article> articles)
        {
            var targetArticle = articles.FirstOrDefault(article => productService.IsMemberOfArticleGroup(article.Mlfb, "Cpu") || productService.IsMemberOfArticleGroup(article.Mlfb, "Interfacemodule"));
            if (null != targetArticle)
            {
                return productService.GetDeviceTypeIdsForArticle(targetArticle.Mlfb).First();
            }

            return null;
        }

        public static IEnumerable<LogicalConnection> GetEthernetConnections(ISolutionGraph solutionGraph)
        {
            return GetLogicalConnections(solutionGraph).Where(conn => conn.Network.NetworkType == "Ethernet");
        }

        private static IEnumerable<LogicalConnection> GetLogicalConnections(ISolutionGraph solutionGraph)
        {
            return solutionGraph.GetIdentifiableAssociations<LogicalConnection>();
        }

        /// <summary>
        /// Only "Asi" addresses change: an address containing neither "A" nor "B" gets "A"
        /// appended, so "5" becomes "5A" while "12B" stays as it is. Null, empty and other types
        /// pass through.
        /// </summary>
        public static string GetNetworkAddress(string networkAddress, string type)
        {
            if (string.IsNullOrEmpty(networkAddress))
            {
                return networkAddress;
            }

            if (type != "Asi")
            {
                return networkAddress;
            }

            if (networkAddress.Contains("A") || networkAddress.Contains("B"))
            {
                // Address is already in right format. Nothing to do.
                return networkAddress;
            }

            // Add "A" to the address
            return networkAddress + "A";
        }

        public static string GetNetworkTypeFromNodeAttributes(this INode node)
        {
            var netType = node?.Type;
            if (string.IsNullOrEmpty(netType))
            {
                return null;
            }

            // Profinet is folded into Ethernet and Mpi into Profibus. A null node, or an empty or
            // unknown type, gives null.
            return netType switch
            {
                "Ethernet" or "Profinet" => "Ethernet",
                "Profibus" => "Profibus",
                "Mpi" => "Profibus",
                "Asi" => "AsInterface",
                _ => null
            };
        }

        /// <summary>
        /// Pads a one-character result with a leading zero: 3 gives "03", while 12 stays "12".
        /// </summary>
        public static string GetPreZeroFilledSlotName(this int postion)
        {
            string text = postion.ToString();
            if (text.Length == 1)
            {
                return $"0{text}";
            }

            return text;
        }

        public static IEnumerable<LogicalConnection> GetProfibusConnections(ISolutionGraph solutionGraph)
        {
            return GetLogicalConnections(solutionGraph).Where(conn => conn.Network.NetworkType == "Profibus");
        }

        public static IEnumerable<Connection> GetProfinetConnections(ISolutionGraph solutionGraph)
        {
            // Unlike the other connection getters, this filters plain connections rather than
            // logical ones, and selects by ConnectionType "IoDevice" instead of network type.
            return GetConnections(solutionGraph).Where(conn => conn.ConnectionType == "IoDevice");
        }

        /// <summary>
        /// Empty input throws, and input without the "OrderNumber:" prefix yields null. Otherwise
        /// every occurrence of the prefix and every space is removed: "OrderNumber:AB 12-3" becomes
        /// "AB12-3".
        /// </summary>
        public static string GetTstFormattedMlfb(string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new AutomationMlException("Mlfb is empty or is not set.");
            }

            if (!mlfb.StartsWith("OrderNumber:"))
            {
                // Mlfbs that don't start with OrderNumber:.. are filtered here
                return null;
            }

                // Remove OrderNumber: prefix and any blank spaces in a pre formatted mlfb string
            return mlfb.Replace("OrderNumber:", "").Replace(BlankString, "");
        }

        public static bool HasDeviceRacks(ISolutionGraph solutionGraph, Device device)
        {
            var result = device.GetArticlesUnplugged<Rack>(solutionGraph);
            return result.Any();
        }

        public static bool IsHeadModule(this IDeviceItem deviceItem)
        {
            // Only the first attribute named "DeviceItemType" decides the result; an item without
            // such an attribute is not a head module.
            foreach (var attribute in deviceItem.Attributes)
            {
                if (attribute.Name != "DeviceItemType")
                {
                    continue;
                }

                if (attribute.Value?.ToString() == "HeadModule")
                {
                    return true;
                }

                return false;
            }

            return false;
        }
    }
}
