using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers
{
    // Diese EcoPN-Besonderheit ist in AML genauso implementiert (2020-02)
    internal static class EcoPnNetworkInterfaceConverter
    {
        /// <summary>
        /// Order numbers of ET200 EcoPN modules whose interface names are returned unchanged.
        /// </summary>
        private static readonly IEnumerable<string> SpecialEt200EcoPn = new List<string>
        {
            "6ES7148-6JD00-0AB0",
        };

        public static string GetNetworkInterfaceNameForTiaPortal(Article article, NetworkInterface networkInterface)
        {
            var name = networkInterface.Name;
            // Names for networks other than Profinet, and for the listed modules, are passed
            // through unchanged.
            if (networkInterface.NetworkType != "Profinet" || SpecialEt200EcoPn.Contains(article.Mlfb))
            {
                // hier nicht den EcoPN-Kommunikationsausgang umschreiben, weil das nicht von AML selbst, 
                // sondern schon von Simatic Manager gemacht wird (2020-02)
                return name;
            }

            // Only two-character names get a zero inserted after the first character, so "X1"
            // becomes "X01"; other lengths stay as they are.
            if (name.Length == 2)
            {
                return name.Insert(1, "0");
            }

            return name;
        }
    }
}
