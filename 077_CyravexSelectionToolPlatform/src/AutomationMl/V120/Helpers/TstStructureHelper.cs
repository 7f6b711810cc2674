/*
 * Static helpers that read AutomationML V120 device items and attributes back into selection-tool
 * model objects. Order-number strings are normalized by GetTstFormattedMlfb, and the article,
 * accessory and mlfb helpers pass through it before SolutionFactory creates the model object, with
 * built-in items yielding nothing. Other helpers map AML node types back to model network types,
 * collect communication interfaces recursively, pad slot names, adjust AS-Interface addresses and
 * filter the solution graph's connections by network or connection type.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;

internal static class TstStructureHelper
{
    /// <summary>
    /// Model-side network type names: the values GetNetworkTypeFromNodeAttributes can return, plus
    /// Profinet.
    /// </summary>
    public static IEnumerable<string> SupportedNetworkTypes = new List<string> { "Ethernet", "Profinet", "Profibus", "AsInterface" };

    public static string? GetNetworkTypeFromNodeAttributes(this INode? node)
    {
        var nodeType = node?.Type;
        if (string.IsNullOrEmpty(nodeType))
        {
            return null;
        }

        // Profinet folds into Ethernet and Mpi into Profibus, so neither can be told apart after
        // this mapping.
        switch (nodeType)
        {
            case "Ethernet":
            case "Profinet":
                return "Ethernet";
            case "Profibus":
                return "Profibus";
            case "Mpi":
                return "Profibus";
            case "Asi":
                return "AsInterface";
            default:
                return null;
        }
    }

    private static Article? CreateArticleFromAttributeValues(IEnumerable<IAttribute> attributes)
    {
        Article? article = null;
        // A truthy BuiltIn attribute returns null whatever order the attributes come in; otherwise
        // the last TypeIdentifier with an order-number prefix wins. A TypeIdentifier that is empty
        // or not a string makes GetTstFormattedMlfb throw.
        foreach (var attributeValue in attributes)
        {
            if (attributeValue.Name == "TypeIdentifier")
            {
                var mlfb = GetTstFormattedMlfb(attributeValue.Value as string);
                if (!string.IsNullOrEmpty(mlfb))
                {
                    article = SolutionFactory.CreateArticle(mlfb);
                }
            }

            if (attributeValue.Name == "BuiltIn" && attributeValue.Value.IsTruthy())
            {
                return null;
            }
        }

        return article;
    }

    private static Accessory? CreateAccessoryFromAttributeValues(IEnumerable<IAttribute> attributes)
    {
        Accessory? accessory = null;
        // Same scan as CreateArticleFromAttributeValues, producing an Accessory instead of an
        // Article.
        foreach (var attributeValue in attributes)
        {
            if (attributeValue.Name == "TypeIdentifier")
            {
                var mlfb = GetTstFormattedMlfb(attributeValue.Value as string);
                if (!string.IsNullOrEmpty(mlfb))
                {
                    accessory = SolutionFactory.CreateAccessory(mlfb);
                }
            }

            if (attributeValue.Name == "BuiltIn" && attributeValue.Value.IsTruthy())
            {
                return null;
            }
        }

        return accessory;
    }

    /// <summary>
    /// Filters a list of mlfbs to find alternatives for a given mlfb.
    /// </summary>
    /// <param name="mlfb">The selected mlfb</param>
    /// <param name="availableMlfbs">List of alternatives</param>
    /// <returns>Matching alternatives</returns>
    /// <remarks>Recursive implementation. Also cuts may are removed from the given mlfb.</remarks>
    public static IEnumerable<string> FilterMlfbs(this string mlfb, IEnumerable<string> availableMlfbs)
    {
        if (string.IsNullOrEmpty(mlfb))
        {
            return Enumerable.Empty<string>();
        }

        var allMlfbs = availableMlfbs.ToList();
        if (!allMlfbs.Any())
        {
            return Enumerable.Empty<string>();
        }

        // Prefix match against the current mlfb, keeping the order of availableMlfbs.
        var matches = allMlfbs
            .Where(allMlfb => allMlfb.StartsWith(mlfb))
            .Select(item => item)
            .ToList();

        if (!matches.Any())
        {
            // With no match the last character is dropped and the search repeats, e.g. "AB-12"
            // against ["AB-3", "CD"] tries "AB-1", then "AB-", and returns ["AB-3"]; once the
            // string is empty, an empty list comes back.
            matches.AddRange(FilterMlfbs(mlfb[..^1], allMlfbs));
        }

        return matches;
    }

    public static string GetArticleMlfb(this IDeviceItem deviceItem)
    {
        // Empty identifiers return empty instead of reaching GetTstFormattedMlfb, which throws on
        // them; an identifier without the OrderNumber: prefix comes back as null.
        if (string.IsNullOrEmpty(deviceItem.TypeIdentifier))
        {
            return string.Empty;
        }

        return GetTstFormattedMlfb(deviceItem.TypeIdentifier)!;
    }

    public static IEnumerable<LogicalConnection> GetAsiConnections(ISolutionGraph solutionGraph)
    {
        // Filters on the model name "AsInterface", not the AML node type "Asi".
        return GetLogicalConnections(solutionGraph)
            .Where(conn => conn.Network.NetworkType == "AsInterface");
    }

    private static IEnumerable<Connection> GetConnections(ISolutionGraph solutionGraph)
    {
        return solutionGraph.GetIdentifiableAssociations<Connection>();
    }

    public static Article? GetDeviceItemArticle(this IDeviceItem deviceItem)
    {
        var mlfb = GetDeviceItemMlfb(deviceItem);
        if (!string.IsNullOrEmpty(mlfb))
        {
            return SolutionFactory.CreateArticle(mlfb);
        }

        return null;
    }

    public static Accessory? GetDeviceItemAccessory(IDeviceItem deviceItem)
    {
        var mlfb = GetDeviceItemMlfb(deviceItem);
        if (!string.IsNullOrEmpty(mlfb))
        {
            return SolutionFactory.CreateAccessory(mlfb);
        }

        return null;
    }

    private static string? GetDeviceItemMlfb(IDeviceItem deviceItem)
    {
        // Built-in items and items without a type identifier give null, so no article or accessory
        // is created for them.
        if (deviceItem == null || deviceItem.BuiltIn || string.IsNullOrEmpty(deviceItem.TypeIdentifier))
        {
            return null;
        }

        return GetTstFormattedMlfb(deviceItem.TypeIdentifier)!;
    }

    public static void AddEquipmentIdentifiers(IEnumerable<IAttribute> attributes, Identifiable identifiable)
    {
        // Each IEC attribute is matched by exact, case-sensitive name, first occurrence only;
        // blank values are skipped, otherwise the value is copied onto the identifiable under the
        // same key and stored as a Location, Unit or Label equipment identifier.
        var locationIdentifier = attributes.FirstOrDefault(x => x.Name.Equals("LocationIdentifier IEC"))?.Value as string;
        if (!string.IsNullOrWhiteSpace(locationIdentifier))
        {
            identifiable["LocationIdentifier IEC"] = locationIdentifier;
            AutomationMlStructureHelper.SetEquipmentIdentifierProperty(identifiable, locationIdentifier, EquipmentTypeEnum.Location);
        }

        var plantDesignation = attributes.FirstOrDefault(x => x.Name.Equals("PlantDesignation IEC"))?.Value as string;
        if (!string.IsNullOrWhiteSpace(plantDesignation))
        {
            identifiable["PlantDesignation IEC"] = plantDesignation;
            AutomationMlStructureHelper.SetEquipmentIdentifierProperty(identifiable, plantDesignation, EquipmentTypeEnum.Unit);
        }

        var productDesignation = attributes.FirstOrDefault(x => x.Name.Equals("ProductDesignation IEC"))?.Value as string;
        if (!string.IsNullOrWhiteSpace(productDesignation))
        {
            identifiable["ProductDesignation IEC"] = productDesignation;
            AutomationMlStructureHelper.SetEquipmentIdentifierProperty(identifiable, productDesignation, EquipmentTypeEnum.Label);
        }
    }

    public static IEnumerable<ICommunicationInterface> GetDeviceItemInterfaces(this IDeviceItem deviceItem)
    {
        // Depth-first and lazy: at every level an item's own interfaces come before those of its
        // nested device items.
        var deviceItemInterfaces = deviceItem.Elements.OfType<ICommunicationInterface>();
        var subDevicesInterfaces = deviceItem.Elements.OfType<IDeviceItem>().SelectMany(GetDeviceItemInterfaces);
        return deviceItemInterfaces.Concat(subDevicesInterfaces);
    }

    public static IEnumerable<INode> GetDeviceItemNodes(this IDeviceItem deviceItem)
    {
        // Only direct children are returned; nested device items are not searched, unlike
        // GetDeviceItemInterfaces.
        return deviceItem.Elements.OfType<INode>();
    }

    public static IEnumerable<LogicalConnection> GetEthernetConnections(ISolutionGraph solutionGraph)
    {
        return GetLogicalConnections(solutionGraph)
            .Where(conn => conn.Network.NetworkType == "Ethernet");
    }

    private static IEnumerable<LogicalConnection> GetLogicalConnections(ISolutionGraph solutionGraph)
    {
        return solutionGraph.GetIdentifiableAssociations<LogicalConnection>();
    }

    public static string GetNetworkAddress(this string networkAddress, string type)
    {
        if (string.IsNullOrEmpty(networkAddress))
        {
            return networkAddress;
        }

        switch (type)
        {
            case "Asi":
                {
                    // AS-Interface addresses get an "A" suffix unless they already contain A or B
                    // anywhere (case-sensitive): "5" becomes "5A", "5B" stays.
                    var containsAOrB = networkAddress.Contains("A") || networkAddress.Contains("B");

                    return containsAOrB ? networkAddress : networkAddress + "A";
                }
            default:
                return networkAddress;
        }
    }

    public static string GetPreZeroFilledSlotName(this int postion)
    {
        // Only one-character results are padded: 3 gives "03", 12 stays "12", and -1 stays "-1".
        var name = postion.ToString();
        if (name.Length == 1)
        {
            name = "0" + name;
        }

        return name;
    }

    public static IEnumerable<LogicalConnection> GetProfibusConnections(ISolutionGraph solutionGraph)
    {
        return GetLogicalConnections(solutionGraph)
            .Where(conn => conn.Network.NetworkType == "Profibus");
    }

    public static IEnumerable<Connection> GetProfinetConnections(ISolutionGraph solutionGraph)
    {
        // Unlike the other connection helpers, this filters plain Connection associations by
        // ConnectionType rather than logical connections by network type.
        return GetConnections(solutionGraph)
            .Where(conn => conn.ConnectionType == "IoDevice");
    }

    public static string? GetTstFormattedMlfb(string? mlfb)
    {
        // Null or empty input throws AutomationMlException and a value without the OrderNumber:
        // prefix returns null; otherwise the prefix and every space are removed, so
        // "OrderNumber:AB 12 C" becomes "AB12C".
        if (string.IsNullOrEmpty(mlfb))
        {
            throw new AutomationMlException("Mlfb is empty or is not set.");
        }

        if (!mlfb.StartsWith("OrderNumber:"))
        {
            return null;
        }

        return mlfb.Replace("OrderNumber:", "").Replace(" ", "");
    }

    public static bool HasDeviceRacks(ISolutionGraph solutionGraph, Device device)
    {
        // True when GetArticlesUnplugged<Rack> yields at least one rack for the device.
        return device.GetArticlesUnplugged<Rack>(solutionGraph).Any();
    }

    public static bool IsHeadModule(this IDeviceItem deviceItem)
    {
        // Only the first DeviceItemType attribute decides; an item without one is not a head
        // module.
        foreach (var attribute in deviceItem.Attributes)
        {
            if (attribute.Name != "DeviceItemType")
            {
                continue;
            }

            return attribute.Value?.ToString() == "HeadModule";
        }

        return false;
    }

    private const string BlankString = " ";
}
