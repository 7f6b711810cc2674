// Missing from the first commit: V110's TstStructureHelper (its import calls one and has none), written from V120's against the APC 1.1 model, with the members V110 calls.
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers;

/// <summary>
/// Static helpers that the V110 import uses to read APC 1.1 model items into the solution model.
/// They map node types to network names and derive order numbers from TypeIdentifier. They find
/// alternatives by order-number prefix, gather communication interfaces recursively, and normalise
/// AS-i addresses and slot names. They share no state, and GetDeviceItemArticle goes through
/// GetDeviceItemMlfb.
/// </summary>
internal static class TstStructureHelper
{
    /// <summary>
    /// A null node, an empty type or any unlisted type yields null. Matching is case-sensitive, so
    /// "ethernet" gives null.
    /// </summary>
    public static string? GetNetworkTypeFromNodeAttributes(INode? node)
    {
        var nodeType = node?.Type;
        if (string.IsNullOrEmpty(nodeType))
        {
            return null;
        }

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

    /// <summary>
    /// Filters a list of mlfbs to find alternatives for a given mlfb.
    /// </summary>
    /// <param name="mlfb">The selected mlfb</param>
    /// <param name="availableMlfbs">List of alternatives</param>
    /// <returns>Matching alternatives</returns>
    /// <remarks>Recursive implementation. Also cuts may are removed from the given mlfb.</remarks>
    public static IEnumerable<string> FilterMlfbs(string mlfb, IEnumerable<string> availableMlfbs)
    {
        // An empty mlfb yields no alternatives, and this check also ends the recursion once
        // trimming has used up every character.
        if (string.IsNullOrEmpty(mlfb))
        {
            return Enumerable.Empty<string>();
        }

        var allMlfbs = availableMlfbs.ToList();
        if (!allMlfbs.Any())
        {
            return Enumerable.Empty<string>();
        }

        var matches = allMlfbs
            .Where(allMlfb => allMlfb.StartsWith(mlfb))
            .Select(item => item)
            .ToList();

        if (!matches.Any())
        {
            // With no prefix match, the last character is dropped and the search repeats. For
            // example, "ABC1" against ["ABD", "AB9"] fails at "ABC1" and "ABC", then "AB" matches
            // both.
            matches.AddRange(FilterMlfbs(mlfb[..^1], allMlfbs));
        }

        return matches;
    }

    /// <summary>
    /// This returns an empty string rather than null, and unlike GetDeviceItemMlfb it does not skip
    /// built-in items.
    /// </summary>
    public static string GetArticleMlfb(IDeviceItem deviceItem)
    {
        if (string.IsNullOrEmpty(deviceItem.TypeIdentifier))
        {
            return string.Empty;
        }

        return AutomationMlStructureHelper.GetTstFormattedMlfb(deviceItem.TypeIdentifier)!;
    }

    /// <summary>
    /// An Article is only created for a non-built-in item with a TypeIdentifier; otherwise the
    /// result is null.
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

    private static string? GetDeviceItemMlfb(IDeviceItem deviceItem)
    {
        if (deviceItem == null || deviceItem.BuiltIn || string.IsNullOrEmpty(deviceItem.TypeIdentifier))
        {
            return null;
        }

        return AutomationMlStructureHelper.GetTstFormattedMlfb(deviceItem.TypeIdentifier)!;
    }

    public static IEnumerable<ICommunicationInterface> GetDeviceItemInterfaces(this IDeviceItem deviceItem)
    {
        var deviceItemInterfaces = deviceItem.Elements.OfType<ICommunicationInterface>();
        // Only nested device items are descended into, so interfaces below other element kinds are
        // not found.
        var subDevicesInterfaces = deviceItem.Elements.OfType<IDeviceItem>().SelectMany(GetDeviceItemInterfaces);
        return deviceItemInterfaces.Concat(subDevicesInterfaces);
    }

    public static IEnumerable<INode> GetDeviceItemNodes(IDeviceItem deviceItem)
    {
        // Only direct child elements are returned, not nodes of nested device items.
        return deviceItem.Elements.OfType<INode>();
    }

    public static string GetNetworkAddress(string networkAddress, string type)
    {
        if (string.IsNullOrEmpty(networkAddress))
        {
            return networkAddress;
        }

        switch (type)
        {
            case "Asi":
                {
                    var containsAOrB = networkAddress.Contains("A") || networkAddress.Contains("B");

                    // An AS-i address without the letter A or B gets "A" appended, so "5" becomes
                    // "5A" while "5B" stays as is.
                    return containsAOrB ? networkAddress : networkAddress + "A";
                }
            default:
                return networkAddress;
        }
    }

    /// <summary>
    /// A single character gets a leading zero, so 7 gives "07", while 12 gives "12" and -5 gives
    /// "-5" unchanged.
    /// </summary>
    public static string GetPreZeroFilledSlotName(int postion)
    {
        var name = postion.ToString();
        if (name.Length == 1)
        {
            name = "0" + name;
        }

        return name;
    }

    public static bool HasDeviceRacks(ISolutionGraph solutionGraph, Device device)
    {
        return device.GetArticlesUnplugged<Rack>(solutionGraph).Any();
    }

    public static bool IsHeadModule(this IDeviceItem deviceItem)
    {
        foreach (var attribute in deviceItem.Attributes)
        {
            // Only the first attribute named DeviceItemType decides the result, and an item
            // without one is not a head module.
            if (attribute.Name != "DeviceItemType")
            {
                continue;
            }

            return attribute.Value?.ToString() == "HeadModule";
        }

        return false;
    }
}
