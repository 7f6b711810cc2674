/*
 * Loads the NetworkPorts XML schema file and groups its ports into lists keyed by their integer
 * NetworkInterfacesId, replacing each port's string fields with GetInterned results first. The
 * base receives null instead of ignored ids and GetContent calls no filter, so every port in the
 * file is kept.
 */
using Cyravex.Base.Services.Resources;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches;

internal class NetworkPortsByIdCache : XmlDatabaseServiceCache<Dictionary<int, IList<NetworkPortsNetworkPort>>>
{
    public NetworkPortsByIdCache(IXmlResourceService xmlResourceService)
        : base(xmlResourceService, null)
    {
    }

    protected override Dictionary<int, IList<NetworkPortsNetworkPort>> GetContent()
    {
        NetworkPorts networkPorts = LoadXmlSchemaFile<NetworkPorts>("NetworkPorts");

        var result = new Dictionary<int, IList<NetworkPortsNetworkPort>>();

        Array.ForEach(networkPorts.NetworkPort, InternalizeStrings);
        // The int key goes straight into the dictionary without interning, unlike the string Mlfb
        // keys used by the caches keyed by Mlfb.
        AddToCache(result, networkPorts.NetworkPort, n => n.NetworkInterfacesId);

        foreach (var values in result.Values.OfType<List<NetworkPortsNetworkPort>>())
        {
            values.TrimExcess();
        }

        return result;
    }

    private static void InternalizeStrings(NetworkPortsNetworkPort networkPort)
    {
        networkPort.NameInGrafic = GetInterned(networkPort.NameInGrafic);
        networkPort.NetworkPortName = GetInterned(networkPort.NetworkPortName);
        networkPort.PlugTypeGroup = GetInterned(networkPort.PlugTypeGroup);
    }
}
