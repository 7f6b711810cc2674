using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers
{
    /// <summary>
    /// Converts network interface names of the Eco PN modules to a format TIA Portal can understand
    /// </summary>
    internal static class EcoPnNetworkInterfaceConverter
    {
        // List of mlfb that are Eco PN but do NOT follow the basic name nomenclature
        private static readonly IEnumerable<string> SpecialEt200EcoPn = new List<string> { "6ES7148-6JD00-0AB0" };


        /// <summary>
        /// Pads two-character Profinet interface names with a zero after the first character, for
        /// example "X1" becomes "X01". Non-Profinet interfaces and the listed exception articles
        /// keep their names.
        /// </summary>
        public static string GetNetworkInterfaceNameForTiaPortal(Article article, NetworkInterface networkInterface)
        {
            var networkInterfaceName = networkInterface.Name;
            if (networkInterface.NetworkType != "Profinet" || SpecialEt200EcoPn.Contains(article.Mlfb))
            {
                return networkInterfaceName;
            }

            // Names of any other length pass through unchanged.
            if (networkInterfaceName.Length == 2)
            {
                return networkInterfaceName.Insert(1, "0");
            }

            return networkInterfaceName;
        }
    }
}
