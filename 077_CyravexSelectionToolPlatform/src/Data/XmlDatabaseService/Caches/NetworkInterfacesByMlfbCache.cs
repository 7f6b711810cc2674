/*
 * Loads the NetworkInterfaces XML schema file, drops entries whose Mlfb matches the ignored ids,
 * and groups the remaining entries into lists keyed by Mlfb. Before grouping, each entry's string
 * fields are replaced with the values GetInterned returns, so the key selector sees the already
 * replaced Mlfb. The lists are trimmed at the end so they keep no spare capacity.
 */
using Cyravex.Base.Services.Resources;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;
using System.Diagnostics.CodeAnalysis;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches
{
    internal class NetworkInterfacesByMlfbCache : XmlDatabaseServiceCache<Dictionary<string, IList<NetworkInterfacesNetworkInterface>>>
    {
        public NetworkInterfacesByMlfbCache(IXmlResourceService xmlResourceService, IReadOnlyCollection<string> ignoredIds)
            : base(xmlResourceService, ignoredIds)
        {
        }

        protected override Dictionary<string, IList<NetworkInterfacesNetworkInterface>> GetContent()
        {
            NetworkInterfaces networkInterfaces = LoadXmlSchemaFile<NetworkInterfaces>("NetworkInterfaces");

            // ToArray materializes the filtered entries once; Array.ForEach needs an array, and
            // the grouping step then works on the same mutated objects.
            var filteredNetworkInterfaces = FilterByIgnoredIds(networkInterfaces.NetworkInterface, item => item.Mlfb)
                .ToArray();

            Array.ForEach(filteredNetworkInterfaces, InternalizeStrings);
            
            var result = new Dictionary<string, IList<NetworkInterfacesNetworkInterface>>();

            AddToCache(result, filteredNetworkInterfaces, n => GetInterned(n.Mlfb));

            // Only value lists that are List instances are trimmed; OfType skips any other IList
            // implementation.
            foreach (var values in result.Values.OfType<List<NetworkInterfacesNetworkInterface>>())
            {
                values.TrimExcess();
            }

            return result;
        }

        private static void InternalizeStrings(NetworkInterfacesNetworkInterface networkInterface)
        {
            networkInterface.InterfaceName = GetInterned(networkInterface.InterfaceName);
            networkInterface.Mlfb = GetInterned(networkInterface.Mlfb);
            networkInterface.NameInGrafic = GetInterned(networkInterface.NameInGrafic);
            networkInterface.NetworkType = GetInterned(networkInterface.NetworkType);
        }
    }
}
