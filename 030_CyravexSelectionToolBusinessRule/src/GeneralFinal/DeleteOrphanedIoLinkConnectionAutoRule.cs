/*
 * Cleans up IO-Link links on RFID readers that lost their ident communication. When fires as soon
 * as any device has DeviceTypeId "RfidSystems". For each such reader, Then finds its first
 * outgoing "IdentCommunication" connection and its first incoming "IoLinkDevice" connection. If
 * the first is absent and the second is present, Then removes the IO-Link connection and
 * disconnects the reader's IO-Link network interface when one exists. It also rewrites the
 * reader's stored user selections so the communication device and IO-Link port are reset. The rule
 * is marked done at the end.
 */
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Attributes;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

[RulePriority(97)]
[AutoRule]
public class DeleteOrphanedIoLinkConnectionAutoRule : BaseRule
{
    public override void Then()
    {
        // The reader list is copied first because the loop removes and disconnects graph elements.
        foreach (var reader in SolutionGraph.GetIdentifiables<Device>()
                     .Where(device => device.DeviceTypeId == "RfidSystems").ToList())
        {
            var identCommunication = SolutionGraph
                .GetDirectOutgoingConnections(reader, conn => conn.ConnectionType == "IdentCommunication")
                .FirstOrDefault();
            var ioLinkConnection = SolutionGraph
                .GetDirectIncomingConnections(reader, conn => conn.ConnectionType == "IoLinkDevice")
                .FirstOrDefault();

            // The interface is looked up before the connection is removed, while the reader's
            // articles and interfaces are still intact.
            var ioLinkNetworkInterface = GetSlaveIoLinkNetworkInterface(reader);

            if (identCommunication == null && ioLinkConnection != null)
            {
                SolutionGraph.Remove(ioLinkConnection);

                if (ioLinkNetworkInterface != null)
                    SolutionGraph.Disconnect(ioLinkNetworkInterface);

                // The fallback yields an empty set; a reader with no stored selections is left
                // without any selection rewrite.
                var userSelections = reader.GetUserSelections(_ => [], "UserSelections").ToList();

                if (userSelections.Any())
                {
                    // Any key ending in either suffix is dropped, and then both fixed keys are
                    // added back with null values, so each appears exactly once and is cleared.
                    userSelections.RemoveAll(item =>
                        item.Key.EndsWith("IdentCommunicationDevice") || item.Key.EndsWith("IoLinkPort"));

                    userSelections.Add(new KeyValuePair<string, string>(
                        "RfidConfigurator.CommunicationPage.IdentCommunicationDevice", null));
                    userSelections.Add(new KeyValuePair<string, string>(
                        "RfidConfigurator.CommunicationPage.IoLinkPort", null));

                    // The edited list is formatted and then written back onto the reader's
                    // "UserSelections" storage through the persistence helper.
                    var userSelection = UserSelectionPersistenceHelper.GetFormattedUserSelections(userSelections);

                    UserSelectionPersistenceHelper.SetUserSelectionsProperty(reader, userSelection);
                }
            }
        }

        MarkAsDone<DeleteOrphanedIoLinkConnectionAutoRule>();
    }

    /// <summary>
    /// Takes the first article of the reader that the product service places in the "IoLink" device
    /// type. From that article it returns the first network interface whose NetworkType is
    /// "IoLink", or null when there is no article or no such interface.
    /// </summary>
    private NetworkInterface GetSlaveIoLinkNetworkInterface(Device reader)
    {
        var readerArticleIoLink = SolutionGraph.GetArticles(reader)
            .FirstOrDefault(article =>
                ProductService.IsMemberOfDeviceType(article.Mlfb, "IoLink"));

        if (readerArticleIoLink == null) return null;

        return readerArticleIoLink.GetNetworkInterfaces(SolutionGraph)
            .FirstOrDefault(networkInterface =>
                networkInterface.NetworkType == "IoLink");
    }

    public override bool When()
    {
        // Does not consult base.When; only the presence of an RFID device decides whether Then
        // runs.
        return SolutionGraph.GetIdentifiables<Device>()
            .Where(device => device.DeviceTypeId == "RfidSystems").Any();
    }
}
