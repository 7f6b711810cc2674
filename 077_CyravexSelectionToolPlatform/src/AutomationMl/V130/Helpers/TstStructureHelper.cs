/*
 * Turns AutomationML device items and attributes into selection-tool model objects and queries a
 * solution graph. Type identifiers of the form "OrderNumber:..." become order numbers through
 * GetTstFormattedMlfb, and these feed SolutionFactory to build articles and accessories. Built-in
 * items yield no article or accessory. The connection queries filter the graph's logical
 * connections by network type, or its connections by IoDevice type. The remaining helpers
 * normalize network types, ASi addresses and slot names, and copy IEC designations onto an
 * identifiable.
 */
namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

using System.Linq;
using Aml.Apc.Common.Interface;
using Aml.Apc.V130.Interface;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;

internal static class TstStructureHelper
{
    public static IEnumerable<string> SupportedNetworkTypes = new List<string>
    {
        "Ethernet", "Profinet", "Profibus", "AsInterface"
    };

    /// <summary>
    /// Spaces are removed from order numbers, so only a single blank is defined here.
    /// </summary>
    private const string BlankString = " ";

    /// <summary>
    /// Attributes are read in order, and a later TypeIdentifier with an order number overwrites an
    /// earlier article. A truthy BuiltIn attribute returns null wherever it appears. An empty or
    /// non-string TypeIdentifier value reaches GetTstFormattedMlfb as null or empty and makes it
    /// throw.
    /// </summary>
    private static Article? CreateArticleFromAttributeValues(IEnumerable<IAttribute> attributes)
    {
        Article? article = null;
        foreach (var attribute in attributes)
        {
            if (attribute.Name == "TypeIdentifier")
            {
                var mlfb = GetTstFormattedMlfb(attribute.Value as string);
                if (!string.IsNullOrEmpty(mlfb))
                {
                    article = SolutionFactory.CreateArticle(mlfb);
                }
            }

            if (attribute.Name == "BuiltIn" && attribute.Value.IsTruthy())
            {
                return null;
            }
        }

        return article;
    }

    /// <summary>
    /// Follows the same attribute rules as CreateArticleFromAttributeValues but builds an
    /// accessory.
    /// </summary>
    private static Accessory? CreateAccessoryFromAttributeValues(IEnumerable<IAttribute> attributes)
    {
        Accessory? accessory = null;
        foreach (var attribute in attributes)
        {
            if (attribute.Name == "TypeIdentifier")
            {
                var mlfb = GetTstFormattedMlfb(attribute.Value as string);
                if (!string.IsNullOrEmpty(mlfb))
                {
                    accessory = SolutionFactory.CreateAccessory(mlfb);
                }
            }

            if (attribute.Name == "BuiltIn" && attribute.Value.IsTruthy())
            {
                return null;
            }
        }

        return accessory;
    }

    /// <summary>
    /// Returns the available Mlfbs that start with mlfb. If none match, it drops the last character
    /// and tries again. For example, "ABC12" against ["ABC1X", "ABD"] fails, then "ABC1" matches
    /// "ABC1X".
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

        var resultList = availableMlfbsList.Where(allMlfb => allMlfb.StartsWith(mlfb)).Select(item => item).ToList();

        if (!resultList.Any())
        {
            // The shortening stops at the latest when the prefix becomes empty, because that
            // returns an empty result.
            resultList.AddRange(FilterMlfbs(mlfb.Substring(0, mlfb.Length - 1), availableMlfbsList));
        }

        return resultList;
    }

    /// <summary>
    /// An empty identifier returns an empty string here instead of reaching the exception in
    /// GetTstFormattedMlfb.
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
    ///     Search a given SolutionGraph identifiable for AS-Interface connections
    /// </summary>
    /// <param name="solutionGraph">Graph to look for AS-Interface connections</param>
    /// <returns>A enumerable of AS-Interface connections that were found</returns>
    public static IEnumerable<LogicalConnection> GetAsiConnections(ISolutionGraph solutionGraph)
    {
        return GetLogicalConnections(solutionGraph).Where(conn => conn.Network.NetworkType == "AsInterface");
    }

    /// <summary>search a given SolutionGraph identifiable for connections</summary>
    /// <param name="solutionGraph">Graph to look for connections</param>
    /// <returns>A enumerable of connections</returns>
    private static IEnumerable<Connection> GetConnections(ISolutionGraph solutionGraph)
    {
        return solutionGraph.GetIdentifiableAssociations<Connection>();
    }

    /// <summary>
    /// Returns null for built-in items, items without a type identifier, and identifiers lacking
    /// the order number prefix.
    /// </summary>
    public static Article? GetDeviceItemArticle(this IDeviceItem deviceItem)
    {
        var mlfb = GetDeviceItemMlfb(deviceItem);
        if (!string.IsNullOrEmpty(mlfb))
        {
            return SolutionFactory.CreateArticle(mlfb);
        }

        return null;
    }

    /// <summary>Get Accessory for a given deviceItem</summary>
    /// <param name="deviceItem"></param>
    /// <returns>The accessory</returns>
    public static Accessory? GetDeviceItemAccessory(this IDeviceItem deviceItem)
    {
        var mlfb = GetDeviceItemMlfb(deviceItem);
        if (!string.IsNullOrEmpty(mlfb))
        {
            return SolutionFactory.CreateAccessory(mlfb);
        }

        return null;
    }

    /// <summary>
    /// BuiltIn and an empty identifier are checked first, so those items never reach the exception
    /// in GetTstFormattedMlfb.
    /// </summary>
    private static string? GetDeviceItemMlfb(IDeviceItem? deviceItem)
    {
        if (deviceItem == null || deviceItem.BuiltIn || string.IsNullOrEmpty(deviceItem.TypeIdentifier))
        {
            return null;
        }

        return GetTstFormattedMlfb(deviceItem.TypeIdentifier);
    }

    /// <summary>
    /// Handles up to three IEC designations, each read from the first attribute with that name. A
    /// non-blank value is stored under the same property name and also registered as a Location,
    /// Unit or Label equipment identifier. Whitespace-only values are skipped.
    /// </summary>
    public static void AddEquipmentIdentifiers(IEnumerable<IAttribute> attributes, Identifiable identifiable)
    {
        var designation = attributes.FirstOrDefault(x => x.Name.Equals("LocationIdentifier IEC"))?.Value as string;
        if (!string.IsNullOrWhiteSpace(designation))
        {
            identifiable["LocationIdentifier IEC"] = designation;
            AutomationMlStructureHelper.SetEquipmentIdentifierProperty(identifiable, designation,
                EquipmentTypeEnum.Location);
        }

        designation = attributes.FirstOrDefault(x => x.Name.Equals("PlantDesignation IEC"))?.Value as string;
        if (!string.IsNullOrWhiteSpace(designation))
        {
            identifiable["PlantDesignation IEC"] = designation;
            AutomationMlStructureHelper.SetEquipmentIdentifierProperty(identifiable, designation,
                EquipmentTypeEnum.Unit);
        }

        designation = attributes.FirstOrDefault(x => x.Name.Equals("ProductDesignation IEC"))?.Value as string;
        if (!string.IsNullOrWhiteSpace(designation))
        {
            identifiable["ProductDesignation IEC"] = designation;
            AutomationMlStructureHelper.SetEquipmentIdentifierProperty(identifiable, designation,
                EquipmentTypeEnum.Label);
        }
    }

    /// <summary>Get all interfaces for a given deviceItem</summary>
    /// <param name="deviceItem"></param>
    /// <returns>All nested interfaces of the given deviceItem</returns>
    public static IEnumerable<ICommunicationInterface> GetDeviceItemInterfaces(this IDeviceItem deviceItem)
    {
        // Recurses depth-first: the item's own interfaces come first, followed by those of each
        // nested device item.
        var networkInterfaces = deviceItem.Elements.OfType<ICommunicationInterface>();
        var networkInterfacesOfNestedModules = deviceItem.Elements.OfType<IDeviceItem>()
            .SelectMany(GetDeviceItemInterfaces);
        return networkInterfaces.Concat(networkInterfacesOfNestedModules);
    }

    public static IEnumerable<INode> GetDeviceItemNodes(this IDeviceItem deviceItem)
    {
        return deviceItem.Elements.OfType<INode>();
    }

    /// <summary>
    /// Uses the first article that is in the Cpu or Interfacemodule group and returns the first
    /// device type id the product service gives for it. Returns null when no article is in either
    /// group.
    /// </summary>
    public static string? GetDeviceTypeOfCpuOrInterfacemodule(IProductService productService,
        IEnumerable<Article> articles)
    {
        var article = articles.FirstOrDefault(article => productService.IsMemberOfArticleGroup(article.Mlfb, "Cpu") ||
                                                         productService.IsMemberOfArticleGroup(article.Mlfb, "Interfacemodule"));

        return article == null ? null : 
                productService.GetDeviceTypeIdsForArticle(article.Mlfb, EditionsFilterMode.None).First();
    }

    /// <summary>Search a given SolutionGraph identifiable for ethernet connections</summary>
    /// <param name="solutionGraph">Graph to look for ethernet connections</param>
    /// <returns>A enumerable of ethernet connections that were found</returns>
    public static IEnumerable<LogicalConnection> GetEthernetConnections(ISolutionGraph solutionGraph)
    {
        return GetLogicalConnections(solutionGraph).Where(conn => conn.Network.NetworkType == "Ethernet");
    }

    /// <summary>search a given SolutionGraph identifiable for logical connections</summary>
    /// <param name="solutionGraph">Graph to look for logical connections</param>
    /// <returns>A enumerable of logical connections</returns>
    private static IEnumerable<LogicalConnection> GetLogicalConnections(ISolutionGraph solutionGraph)
    {
        return solutionGraph.GetIdentifiableAssociations<LogicalConnection>();
    }

    /// <summary>
    /// Only addresses of type "Asi" change. One without "A" or "B" gets "A" appended, so "5"
    /// becomes "5A", while "5B" stays as it is. Null or empty input is returned as given.
    /// </summary>
    public static string? GetNetworkAddress(string? networkAddress, string type)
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
            return networkAddress;
        }

        return networkAddress + "A";
    }

    /// <summary>
    /// Profinet folds into Ethernet, Mpi into Profibus, and Asi becomes AsInterface. Unknown or
    /// missing node types give null.
    /// </summary>
    public static string? GetNetworkTypeFromNodeAttributes(this INode node)
    {
        var networkType = node?.Type;

        if (string.IsNullOrEmpty(networkType))
        {
            return null;
        }

        return networkType switch
        {
            "Ethernet" => "Ethernet",
            "Profinet" => "Ethernet",
            "Profibus" => "Profibus",
            "Mpi" => "Profibus",
            "Asi" => "AsInterface",
            _ => null
        };
    }

    /// <summary>
    /// Pads single-digit positions to two characters: 3 becomes "03", while 12 stays "12".
    /// </summary>
    public static string GetPreZeroFilledSlotName(this int postion)
    {
        var posString = postion.ToString();
        return posString.Length == 1 ? "0" + posString : posString;
    }

    /// <summary>Search a given SolutionGraph identifiable for profibus connections</summary>
    /// <param name="solutionGraph">Graph to look for profibus connections</param>
    /// <returns>A enumerable of profibus connections that were found</returns>
    public static IEnumerable<LogicalConnection> GetProfibusConnections(ISolutionGraph solutionGraph)
    {
        return GetLogicalConnections(solutionGraph).Where(conn => conn.Network.NetworkType == "Profibus");
    }

    /// <summary>Search a given SolutionGraph identifiable for profinet IO device connections</summary>
    /// <param name="solutionGraph">Graph to look for profinet connections</param>
    /// <returns>A enumerable of profinet IO device connections that were found</returns>
    public static IEnumerable<Connection> GetProfinetConnections(ISolutionGraph solutionGraph)
    {
        // Unlike the other queries, this filters plain connections by connection type "IoDevice"
        // rather than logical connections by network type.
        return GetConnections(solutionGraph).Where(conn => conn.ConnectionType == "IoDevice");
    }

    /// <summary>
    /// Empty input throws, and input without the prefix gives null. Otherwise every "OrderNumber:"
    /// and every space is removed, so "OrderNumber:ABC 123" becomes "ABC123".
    /// </summary>
    public static string? GetTstFormattedMlfb(string? mlfb)
    {
        if (string.IsNullOrEmpty(mlfb))
        {
            throw new AutomationMlException("Mlfb is empty or is not set.");
        }

        if (!mlfb.StartsWith("OrderNumber:"))
        {
            return null;
        }

        return mlfb.Replace("OrderNumber:", "").Replace(BlankString, "");
    }

    /// <summary>
    /// True when GetArticlesUnplugged returns at least one Rack for the device in this graph.
    /// </summary>
    public static bool HasDeviceRacks(ISolutionGraph solutionGraph, Device device)
    {
        return device.GetArticlesUnplugged<Rack>(solutionGraph).Any();
    }

    /// <summary>
    /// Decides on the first DeviceItemType attribute only, comparing its string form with
    /// "HeadModule". Without that attribute the result is false.
    /// </summary>
    public static bool IsHeadModule(this IDeviceItem deviceItem)
    {
        foreach (var item in deviceItem.Attributes)
        {
            if (item.Name == "DeviceItemType")
            {
                return item.Value?.ToString() == "HeadModule";
            }
        }

        return false;
    }
}
