/*
 * Prepares a network interface name for TIA Portal by zero-padding two-character Profinet names,
 * except for the listed article number.
 */
using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers;

internal static class EcoPnNetworkInterfaceConverter
{
    private static readonly IEnumerable<string> SpecialEt200EcoPn = new List<string>
    {
        "6ES7148-6JD00-0AB0"
    };

    public static string GetNetworkInterfaceNameForTiaPortal(Article article, Cyravex.Business.SelectionTool.Model.Network.NetworkInterface networkInterface)
    {
        var name = networkInterface.Name;

        if (networkInterface.NetworkType == "Profinet" && !SpecialEt200EcoPn.Contains(article.Mlfb))
        {
            // For example, "X1" becomes "X01"; names of any other length are returned unchanged.
            if (name.Length == 2)
                return name.Insert(1, "0");
        }

        return name;
    }
}
