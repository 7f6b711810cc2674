/*
 * Adjusts a Profinet interface name for export by inserting "0" after the first character of a
 * two-character name, so "X1" becomes "X01". Non-Profinet interfaces, articles whose Mlfb is in
 * SpecialEt200EcoPn, and names of any other length are returned unchanged.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

internal static class EcoPnNetworkInterfaceConverter
{
    private static readonly IEnumerable<string> SpecialEt200EcoPn = new List<string>
    {
        "6ES7148-6JD00-0AB0"
    };

    public static string GetNetworkInterfaceNameForTiaPortal(Article article, NetworkInterface networkInterface)
    {
        var networkInterfaceName = networkInterface.Name;

        if (networkInterface.NetworkType != "Profinet" || SpecialEt200EcoPn.Contains(article.Mlfb))
        {
            return networkInterfaceName;
        }

        if (networkInterfaceName.Length == 2)
        {
            return networkInterfaceName.Insert(1, "0");
        }

        return networkInterfaceName;
    }
}
