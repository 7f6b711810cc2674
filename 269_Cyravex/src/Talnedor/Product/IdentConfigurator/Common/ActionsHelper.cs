/*
 * Keeps the IO-Link link between an ident device and its IO-Link master in the solution graph in
 * step with the user's master, port and reader answers. UpdateIoLinkAction compares the device's
 * existing incoming "IoLinkDevice" connection with those answers and yields deferred remove and
 * create steps. Creation reuses or creates an "IoLink" network for the master, adds the business
 * connection and attaches both interfaces. Removal deletes the connection and detaches the reader
 * article's IO-Link interface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common
{
    /// <summary>
    ///     Helper for actions to solution graph
    /// </summary>
    public static class ActionsHelper
    {
        /// <summary>
        ///     Creates connections between the given master device and id device
        /// </summary>
        public static void CreateBusinessConnection(Module ioLinkMasterArticle, string ioLinkPort, Device ioLinkSlaveDevice,
            ISolutionGraph solutionGraph)
        {
            // The port is stored as a connection property, so UpdateIoLinkAction can later compare
            // it with the selected port.
            var connection = SolutionFactory.CreateConnection();
            connection.ConnectionType = "IoLinkDevice";
            connection.AddProperty("IoLinkPortNumber", ioLinkPort);

            ConnectionHelper.Add(solutionGraph, connection, ioLinkMasterArticle,
                ioLinkSlaveDevice);
        }

        /// <summary>
        ///     Actions for updating the IO-Link between the given device and the ID device
        /// </summary>
        public static IEnumerable<Action> UpdateIoLinkAction(IGraph model, ISolutionGraph solutionGraph,
            Device device,
            IProductService productService, ILocaleAppComponent localeAppComponent)
        {
            // Only the first incoming connection of type "IoLinkDevice" is considered; null means
            // the device is not yet linked to any master.
            var ioLinkConnection =
                solutionGraph
                    .GetDirectIncomingConnections(device,
                        conn => conn.ConnectionType == "IoLinkDevice")
                    .FirstOrDefault();
            var ioLinkMasterOption = model.GetIdentCommunicationDeviceOption();
            var readerOption = model.GetReaderMlfbOption();
            var ioLinkPortOption = model.GetIoLinkPortOption();

            if (ioLinkConnection == null)
            {
                // Without both a master and a port answer there is nothing to create, so the
                // sequence is empty.
                if (!ioLinkMasterOption.HasValue || !ioLinkPortOption.HasValue)
                {
                    yield break;
                }

                yield return () => CreateIoLinkConnection(solutionGraph, ioLinkMasterOption, device, ioLinkPortOption,
                    productService, localeAppComponent.CurrentCulture);
            }
            else if (!ioLinkMasterOption.HasValue)
            {
                // A linked device whose master answer was cleared is unlinked.
                yield return () => RemoveIoLink(solutionGraph, ioLinkConnection, device, readerOption);
            }
            else if (ioLinkConnection.Source.Id == ioLinkMasterOption.Value)
            {
                // Same master as before: a cleared port unlinks the device, and a different port
                // is rewritten in place.
                if (!ioLinkPortOption.HasValue)
                {
                    yield return () => RemoveIoLink(solutionGraph, ioLinkConnection, device, readerOption);
                }
                else if (ioLinkConnection.GetStringProperty("IoLinkPortNumber") !=
                         ioLinkPortOption.Value)
                {
                    // Unlike the other branches, this write happens immediately while the sequence
                    // is enumerated and yields no action. The stored port is the answer minus one,
                    // so an answer of "3" is stored as "2".
                    ioLinkConnection["IoLinkPortNumber"] =
                        (Convert.ToInt32(ioLinkPortOption.Value) -
                         1).ToString();
                }
            }
            else
            {
                // For a different master, the old link is removed before the new one is created,
                // so the caller must run the two actions in this order.
                yield return () => RemoveIoLink(solutionGraph, ioLinkConnection, device, readerOption);
                yield return () => CreateIoLinkConnection(solutionGraph, ioLinkMasterOption, device, ioLinkPortOption,
                    productService, localeAppComponent.CurrentCulture);
            }
        }

        /// <summary>
        ///     Creates an IO-Link connection between the ID device and the IO-Link-Master
        /// </summary>
        public static void CreateIoLinkConnection(ISolutionGraph solutionGraph,
            UserSelectionConfiguratorOptionalString ioLinkMasterOption, Device device,
            UserSelectionConfiguratorOptionalString ioLinkPortOption, IProductService productService,
            System.Globalization.CultureInfo cultureInfo)
        {
            var ioLinkMaster = solutionGraph.GetIdentifiable<Module>(ioLinkMasterOption.Value);
            // The slave is the first article of the device whose order number the product service
            // classes as device type "IoLink".
            var ioLinkSlave = solutionGraph.GetArticles(device)
                .FirstOrDefault(article =>
                    productService.IsMemberOfDeviceType(article.Mlfb, "IoLink"));
            // Convert.ToInt32 throws on a non-numeric port answer; an answer of "1" becomes "0".
            var ioLinkPort = (Convert.ToInt32(ioLinkPortOption.Value) - 1).ToString();

            CreateIoLinkSlaveMasterConnection(solutionGraph, device, ioLinkPort,
                productService, ioLinkMaster,
                ioLinkSlave,
                cultureInfo);
        }

        /// <summary>
        ///		Creates an IO-Link connection between the connected device and the master
        /// </summary>
        public static void CreateIoLinkSlaveMasterConnection(ISolutionGraph solutionGraph, Device device,
            string ioLinkPort,
            IProductService productService, Module ioLinkMaster, Article ioLinkSlave, System.Globalization.CultureInfo cultureInfo)
        {
            // An existing "IoLink" network of the master is reused; only when the master has none
            // is a new one created and added to the solution.
            var masterNetwork = ioLinkMaster.GetNetworks(solutionGraph)
                                    .FirstOrDefault(network =>
                                        network.NetworkType == "IoLink")
                                ?? CreateMasterNetwork(solutionGraph, productService, cultureInfo);

            // The business connection is added before both interfaces join the network. The master
            // is attached as non-slave, and the slave article gets running mode "IoLinkDevice".
            CreateBusinessConnection(ioLinkMaster, ioLinkPort, device, solutionGraph);
            ConnectArticleToMasterNetwork(ioLinkMaster, false, solutionGraph, masterNetwork);
            ConnectArticleToMasterNetwork(ioLinkSlave, true, solutionGraph, masterNetwork);
        }

        /// <summary>
        ///		Creates an network of network type IoLink
        /// </summary>
        public static Network CreateMasterNetwork(ISolutionGraph solutionGraph,
            IProductService productService, System.Globalization.CultureInfo culture)
        {
            var network = SolutionFactory.CreateNetwork("IoLink");
            // The name is made unique against all IoLink networks already in the graph, not only
            // those of this master.
            var name = CreateIoLinkUniqueName(solutionGraph.GetNetworks("IoLink")
                .Select(item => item.Name), productService, culture);
            network.Name = name;

            solutionGraph.GetSolution()
                .Add(network, solutionGraph);
            return network;
        }

        /// <summary>
        ///		Creates a unique name for an IO-Link network
        /// </summary>
        public static string CreateIoLinkUniqueName(IEnumerable<string> existingNames, IProductService productService,
            System.Globalization.CultureInfo culture)
        {
            // The localized "IoLink" text is the base name, and "{0}_{1}" is the format for the
            // numbered variants that NameHelper checks against existingNames.
            return NameHelper.CreateUniqueName(productService.GetText("IoLink", culture),
                "{0}_{1}", existingNames, true);
        }

        /// <summary>
        ///     Disconnects a connected network interface
        /// </summary>
        public static void DisconnectNetworkInterface(ISolutionGraph solutionGraph,
            Device device, string mlfb)
        {
            // The reader article is matched by exact order number, and only its first "IoLink"
            // interface is considered.
            var networkInterface = solutionGraph.GetArticles(device)
                .FirstOrDefault(article => article.Mlfb == mlfb).GetNetworkInterfaces(solutionGraph)
                .FirstOrDefault(item =>
                    item.NetworkType == "IoLink");

            if (networkInterface != null)
            {
                solutionGraph.Disconnect(networkInterface);
            }
        }

        /// <summary>
        ///		Removes an IO-Link connection between an ID device and the IO-Link master
        /// </summary>
        public static void RemoveIoLink(ISolutionGraph solutionGraph,
            Connection ioLinkConnection, Device device, UserSelectionConfiguratorOptionalString readerOption)
        {
            // Without a reader answer nothing is removed, and the connection stays in the graph.
            if (!readerOption.HasValue)
            {
                return;
            }

            // The connection is removed first, then the reader's interface is detached from its
            // network.
            solutionGraph.Remove(ioLinkConnection);
            DisconnectNetworkInterface(solutionGraph, device, readerOption.Value);
        }

        /// <summary>
        ///     Connects a module to an existing master network
        /// </summary>
        public static void ConnectArticleToMasterNetwork(Article article, bool isSlave,
            ISolutionGraph solutionGraph, Network masterNetwork, string slotPosition = null)
        {
            // Articles without an "IoLink" interface are skipped, so nothing is connected for
            // them.
            var networkInterface = article.GetNetworkInterfaces(solutionGraph)
                .FirstOrDefault(networkInterface => networkInterface.NetworkType == "IoLink");

            if (networkInterface == null)
            {
                return;
            }

            // A given slot position becomes the interface address; the callers in this file never
            // pass one, so they take the branch below.
            if (slotPosition != null)
            {
                networkInterface.Address = slotPosition;

                if (isSlave)
                {
                    networkInterface.RunningMode = "IoLinkDevice";
                }

                solutionGraph.Connect(networkInterface, masterNetwork);
                return;
            }

            // Only the slave side gets running mode "IoLinkDevice"; the master interface keeps its
            // current mode.
            if (isSlave)
            {
                networkInterface.RunningMode = "IoLinkDevice";
            }

            solutionGraph.Connect(networkInterface, masterNetwork);
        }
    }
}
