using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto;
namespace Cyravex.SelectionTool.Business.Rules.Dc24Volt.Auto
{
    /// <summary>
    /// Creates network interfaces of type Dc24VoltRedundancy on devices which need a redundant power supply connection connection.
    /// </summary>
    public class CreateRedundantNetworkInterfacesForDevicesAutoRule : BaseDeviceAutoRule
    {
        #region Constants

        private const string NetworkName = "NetworkViewer.Dc24Volt.Redundance.RedundancyNetwork";

        #endregion

        #region Properties

        private IDc24VoltCalculationService CalculationService
        {
            get
            {
                return CalculationServiceLocator.GetDc24VoltCalculationService(ProductService);
            }
        }

        #endregion

        #region Methods

        private bool AllowedForDeviceCreation(Article article)
        {
            // Articles flagged ArticleNotForDeviceCreation are excluded; a missing value is read
            // through AsBool.
            return !ProductService.GetArticlePropertyValue(article.Mlfb, "ArticleNotForDeviceCreation").AsBool();
        }

        /// <summary>
        /// Connects the given interface to the network of the existing interface or to a new network if that interface is not connected.
        /// </summary>
        /// <param name="existingInterfaceInNetwork">Interface whose network is used</param>
        /// <param name="toConnectInterface">Interface to connect</param>
        private void ChangeNetworkConnection(NetworkInterface existingInterfaceInNetwork, NetworkInterface toConnectInterface)
        {
            if (null == toConnectInterface)
            {
                return;
            }

            // If the reference interface has no network, a new redundancy network is created for
            // it and the interface is then connected to that network.
            var network = SolutionGraph.GetNetwork(existingInterfaceInNetwork);
            if (null == network)
            {
                network = CreateNetwork();
            }

            // Disconnect first so the interface belongs to only one network after the move.
            SolutionGraph.Disconnect(toConnectInterface);
            SolutionGraph.Connect(toConnectInterface, network);
        }

        /// <summary>
        /// Connects the given interfaces to one network or creates a new network if the first interface is not connected.
        /// </summary>
        /// <remarks>
        /// All interfaces will be connected even if they are not connected at time of method execution.
        /// It removes every interface from its network and connects it to the network
        /// of the preceding interface.
        /// </remarks>
        /// <param name="articles">Interfaces to connect</param>
        private void ConnectInterfaces(IEnumerable<NetworkInterface> articles)
        {
            // The first interface is used as its own reference. It keeps its network or gets a new
            // one, and each later interface joins the network of the one before it. With three
            // interfaces A, B, C, B joins A's network and C joins B's, so all end up on one
            // network.
            var existingNetworkInterface = default(NetworkInterface);
            foreach (var networkInterface in articles)
            {
                ChangeNetworkConnection(existingNetworkInterface ?? networkInterface, networkInterface);
                existingNetworkInterface = networkInterface;
            }
        }

        private Network CreateNetwork()
        {
            var network = SolutionFactory.CreateNetwork("Dc24VoltRedundancy");

            network.Name = GetNewNetworkName();
            SolutionGraph.GetSolution().Add(network, SolutionGraph);
            network.SetErrorProperties(new List<Tuple<string, string>>());

            return network;
        }

        /// <summary>
        /// Gets all articles the enduser could possibly plug this device into.
        /// </summary>
        private IEnumerable<Article> GetArticlesToCheck(ISolutionGraph deviceGraph, Device device)
        {
            // Modules take precedence; all articles are used only when no module qualifies.
            var modulesAllWithOrderOnly = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph, false).Where(AllowedForDeviceCreation).ToList();
            if (modulesAllWithOrderOnly.Any())
            {
                return modulesAllWithOrderOnly;
            }

            return device.GetArticlesAllWithOrderOnly<Article>(deviceGraph, false).Where(AllowedForDeviceCreation);
        }

        /// <summary>
        /// Returns a name for a new redundancy network which is not used by any existing redundancy network.
        /// </summary>
        private string GetNewNetworkName()
        {
            // Numbering starts at 1 and goes up until the name is unused. If "_1" and "_2" are
            // taken, the result is "_3".
            var index = 0;
            var networks = SolutionGraph.GetNetworks("Dc24VoltRedundancy").ToList();

            string newName;
            do
            {
                index++;
                // The invariant culture keeps the number free of culture-specific formatting.
                newName = TextProvider.GetText(NetworkName) + "_" + index.ToString(CultureInfo.InvariantCulture);
            } while (networks.Any(network => network.Name == newName));

            return newName;
        }

        /// <inheritdoc />
        public override void Then()
        {
            base.Then();
            // Marked done before the loop, so later rules see it as done even when no global graph
            // exists.
            MarkAsDone<CreateRedundantNetworkInterfacesForDevicesAutoRule>();

            var globalSolutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            if (null == globalSolutionGraph)
            {
                return;
            }

            // All devices of the global graph are processed, not only the devices selected for
            // this rule.
            foreach (var device in globalSolutionGraph.GetIdentifiables<Device>().ToList())
            {
                if (null == device)
                {
                    continue;
                }

                var articlesToCheck = GetArticlesToCheck(SolutionGraph, device);
                // A null result skips the device and leaves its interfaces unchanged, while an
                // empty list removes the redundancy interfaces from all checked articles.
                var redundantArticles = CalculationService.GetArticlesWhichShouldHaveRedundantNetworkInterfaces(SolutionGraph, device)?.ToList();

                if (null == redundantArticles)
                {
                    continue;
                }

                foreach (var article in articlesToCheck)
                {
                    // Creates the redundancy interface on articles in the list and removes it from
                    // the others.
                    Dc24VoltNetworkInterfaceHelper.CreateOrRemoveNetworkInterfacesForPowerSupply(ProductService, SolutionGraph, article, "Dc24VoltRedundancy", redundantArticles.Contains(article));
                }

                ConnectInterfaces(redundantArticles.Select(module => module.GetNetworkInterfaces(SolutionGraph).FirstOrDefault(i => i.NetworkType == "Dc24VoltRedundancy")).Where(n => n != null));
            }
        }

        /// <inheritdoc />
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!IsDone<PlugArticlesIntoPowerSupplyPotentialGroupAutoRule>())
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
