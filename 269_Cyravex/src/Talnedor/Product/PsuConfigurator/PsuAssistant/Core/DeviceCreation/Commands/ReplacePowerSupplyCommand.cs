/*
 * Replaces a power supply in the solution graph in place: the existing device object keeps its
 * identity, but takes on the new device's type, articles and listed properties, and its 24 V DC
 * wiring is rebuilt. ExecuteInternal first records the devices on the old unit's networks. It then
 * grafts the new device's subgraph into the solution graph, moves its articles under the old
 * device and removes the new device again. After that it regenerates the DC interfaces, lets the
 * RedundancyUpdater adjust the device, and reconnects input networks, directly attached consumers
 * and selectivity-module consumers. The input networks saved by CacheSupplyingNetworks are kept in
 * a field between the replace phase and the connect phase.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Base.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Collections;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.SelectionTool.Business.Calculation.PowerSupplies;
using CyravexTransaction = Cyravex.Transaction.TransactionContext;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.DeviceCreation.Commands
{
    internal class ReplacePowerSupplyCommand : BusinessCommand
    {
        #region Prop

        /// <inheritdoc />
        protected override string CommandActionContext => "replace power supply device";

        /// <summary>
        /// List of property keys copied from the new device onto the replaced one in
        /// CopyPropertiesFromNewToOldDevice; keys with a dot address UPS settings, and no property
        /// outside this list is copied.
        /// </summary>
        private static IEnumerable<string> DeviceDescribingProperties
        {
            get
            {
                yield return "HasAutoRedundancy";
                yield return "LoadCurrentReserve";
                yield return "Dc24VoltConcurrencyFactor";

                yield return "UpsProperties.AmbientTemperature";
                yield return "UpsProperties.BufferTime";
                yield return "UpsProperties.Communication";
                yield return "UpsProperties.ConfigurationType";
                yield return "UpsProperties.ConfiguredBufferTime";
                yield return "UpsProperties.ConfiguredRechargeTime";
                yield return "UpsProperties.LoadCurrent";
                yield return "UpsProperties.MinimalBufferVoltage";
                yield return "UpsProperties.TargetLifetime";
            }
        }

        /// <summary>
        /// the new power supply device, that replaces the <see cref="PowerSupplyToReplace"/>
        /// </summary>
        public Device NewPowerSupply { protected get; set; }

        /// <summary>
        /// Suppliying networks from the old power supply, that will be exchanged
        /// </summary>
        private IList<Network> _supplyingNetworks;

        /// <summary>
        /// Sets the device graph of the <see cref="NewPowerSupply"/>
        /// </summary>
        public ISolutionGraph NewPowerSupplyDeviceGraph { private get; set; }

        /// <summary>
        /// The networkinterfaces directly connected to the psu device that should be rewired depending on
        /// the configuration the consumer is connected to
        /// </summary>
        public IEnumerable<NetworkInterface> DirectlyConnectedToPsuNetworkInterfaces { private get; set; }

        /// <summary>
        /// the network interfaces connected to selectivity modules that should be connected to the psu device
        /// </summary>
        public IEnumerable<Tuple<Article, IEnumerable<NetworkInterface>>> SelectivityArticlesToConsumerNetworkInterfacesMapping { private get; set; }

        #endregion Prop

        #region Public methods
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ReplacePowerSupplyCommand" /> class.
        /// </summary>
        public ReplacePowerSupplyCommand() : base()
        {
            // Empty defaults let the connect steps run as no-ops when a caller sets neither
            // mapping.
            DirectlyConnectedToPsuNetworkInterfaces = Enumerable.Empty<NetworkInterface>();
            SelectivityArticlesToConsumerNetworkInterfacesMapping = Enumerable.Empty<Tuple<Article, IEnumerable<NetworkInterface>>>();
        }
        
        /// <summary>
        /// Gets or sets the RedundancyUpdater which is used by this command.
        /// </summary>
        /// <value>The RedundancyUpdater.</value>
        public RedundancyUpdater RedundancyUpdater { private get; set; }
        
        /// <summary>
        /// Gets or sets the power supply that should be replaced.
        /// </summary>
        /// <value>The power supply that should be replaced.</value>
        public Device PowerSupplyToReplace { protected get; set; }
        
        #endregion

        #region overrides of BusinessCommand

        /// <inheritdoc />
        protected override void ActionAfterTransactionContextAction()
        { }

        /// <inheritdoc />
        protected override bool CanExecuteInternal(object parameter)
        {
            // Always executable; the required inputs are checked in CheckExecuteParameter instead.
            return true;
        }

        /// <summary>
        /// Checks the execute parameter.
        /// </summary>
        protected override bool CheckExecuteParameter(object parameter)
        {
            // Missing inputs raise a CommandException rather than returning false;
            // RedundancyUpdater is not checked here, although ExecuteInternal calls it.
            if (null == NewPowerSupply)
            {
                throw new CommandException($"new power supply device not set");
            }

            if (null == NewPowerSupplyDeviceGraph)
            {
                throw new CommandException($"device graph of new power supply not set");
            }

            if (null == PowerSupplyToReplace)
            {
                throw new CommandException($"power supply that should be replaced not set");
            }
            return true;
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        protected override CommandResult ExecuteInternal(object parameter)
        {
            // Taken before any change; ReturnDeviceFacts fills a list right away, so this holds
            // the devices on the old unit's networks as they were.
            var oldDcDevices = ReturnDeviceFacts(PowerSupplyToReplace);
            
            // Order matters: the graph must hold the new articles before
            // CreateDc24VNetworkInterfaces walks them, and the interfaces must exist before
            // ConnectDc24VInterfaces looks them up.
            ReplaceOldDeviceInSolutionGraph();
            CopyPropertiesFromNewToOldDevice();
            CreateDc24VNetworkInterfaces();
            
            // Runs after the new articles and their interfaces exist and before any rewiring.
            RedundancyUpdater.UpdatePowerSupply(PowerSupplyToReplace, SolutionGraph);
            
            ConnectDc24VInterfaces();
            
            // Second snapshot after rewiring, so devices newly attached to the replaced unit are
            // reported as well.
            var newDcDevices = ReturnDeviceFacts(PowerSupplyToReplace).ToList();
            
            var transactionContext = new CyravexTransaction("text");

            // A device can appear in both snapshots, and more than once within one, because
            // ReturnDeviceFacts only removes duplicates per network; Distinct collapses these, and
            // the replaced device is always included.
            var allChangedDevices = oldDcDevices.Concat(newDcDevices).Concat(PowerSupplyToReplace.Yield()).Distinct();
            
            var deviceFacts = new CommandResult
            {
                Facts = allChangedDevices.ToArray(),
                TransactionContext = transactionContext
            };
            
            return deviceFacts;
        }
        
        #endregion overrides of BusinessCommand
        
        #region Connecting
        
        private void ConnectDc24VInterfaces()
        {
            // Input side first, then the outputs, then the consumers behind selectivity modules.
            ConnectToSupplyingNetworks();
            ConnectToPsu();
            ConnectToSelectivityModules();
        }

        private void ConnectToSupplyingNetworks()
        {
            var consumingInterfaces = GetConsumingInterfaces();

            // Both lists are ordered by descending PositionInArticle, so the network of the old
            // article's highest input goes to the new article's highest input; Zip stops at the
            // shorter list, e.g. three saved networks and two new inputs leave the third network
            // unconnected. Networks that were null or are no longer in the graph are skipped.
            foreach (var (consumingInterface, network) in consumingInterfaces.Zip(_supplyingNetworks))
            {
                if (null == network ||
                    !SolutionGraph.ExistsIdentifiable(network))
                {
                    continue;
                }

                NetworkHelper.Connect(SolutionGraph, consumingInterface, network);
            }
        }
        
        private void ConnectToSelectivityModules()
        {
            foreach (var pair in SelectivityArticlesToConsumerNetworkInterfacesMapping)
            {
                ConnectToSelectivityModule(pair.Item1, pair.Item2.ToList());
            }
        }

        private void ConnectToPsu()
        {
            var supplyingInterfaces = GetSupplyingInterfaces();

            // With several outputs each directly connected consumer gets its own output; with
            // exactly one, all consumers share it; with none, nothing is rewired.
            if (supplyingInterfaces.Count > 1)
            {
                ConnectToPsuMultipleInterfaces(supplyingInterfaces);
            }
            else if (supplyingInterfaces.Count == 1)
            {
                ConnectToPsuSingleInterface(supplyingInterfaces.First());
            }
        }
        
        #region Interfaces 

        private IList<NetworkInterface> GetSupplyingInterfaces()
        {
            List<NetworkInterface> outputInterfaces;
            // With auto-redundancy the outputs come from the redundancy module articles rather
            // than from the power supply articles.
            if (Dc24VoltNetworkHelper.GetHasAutoRedundancyProperty(PowerSupplyToReplace))
            {
                outputInterfaces = GetPsuDc24VInterfaces("RedundancyModule").ToList();
            }
            else
            {
                outputInterfaces = GetPsuDc24VInterfaces("PowerSupply").ToList();
            }

            // Keeps only the interfaces that supply power, i.e. the outputs.
            return outputInterfaces
                .Where(ni => Dc24VoltNetworkInterfaceHelper.IsPowerSupplyingInterface(ProductService, SolutionGraph, ni))
                .ToList();
        }

        private IList<NetworkInterface> GetConsumingInterfaces()
        {
            // Input interfaces always come from PowerSupply articles, even with auto-redundancy.
            return GetPsuDc24VInterfaces("PowerSupply")
                .Where(ni => !Dc24VoltNetworkInterfaceHelper.IsPowerSupplyingInterface(ProductService, SolutionGraph, ni))
                .ToList();
        }

        private IEnumerable<NetworkInterface> GetPsuDc24VInterfaces(string articleGroup)
        {
            IEnumerable<NetworkInterface> outputInterfaces;
            // Under auto-redundancy every article of the group adds its 24 V interfaces, except
            // those marked IsBlockedByRedundancy; otherwise only the single power supply article
            // is used.
            if (Dc24VoltNetworkHelper.GetHasAutoRedundancyProperty(PowerSupplyToReplace))
            {
                outputInterfaces = SolutionGraph
                    .GetArticles(PowerSupplyToReplace)
                    .Where(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, articleGroup))
                    .SelectMany(rm => NetworkHelper.GetNetworkInterfaces(SolutionGraph, rm, new[] { "Dc24Volt" }))
                    .Where(ni => !ni.GetProperty("IsBlockedByRedundancy").IsTruthy());
            }
            else
            {
                var powerSupplyArticle = Dc24VoltNetworkHelper.GetPowerSupplyArticle(PowerSupplyToReplace, SolutionGraph);

                outputInterfaces = NetworkHelper.GetNetworkInterfaces(SolutionGraph, powerSupplyArticle,
                    new[] { "Dc24Volt" });
            }

            // Descending position gives the pairing order also used by CacheSupplyingNetworks and
            // ConnectToSelectivityModule.
            return outputInterfaces
                .OrderByDescending(ni => ni.PositionInArticle);
        }

        private void ConnectToPsuMultipleInterfaces(IEnumerable<NetworkInterface> psuInterfaces)
        {
            // Pairs by position in both sequences; e.g. outputs [A, B] and consumers [x, null, y]
            // connect A to x only, skip B because its partner is null, and leave y as it is
            // because Zip stops after two pairs.
            foreach (var (psuInterface, directlyConnectedNetworkInterface) in psuInterfaces.Zip(DirectlyConnectedToPsuNetworkInterfaces))
            {
                if (null == directlyConnectedNetworkInterface)
                {
                    continue;
                }

                // The consumer leaves its old network before it is joined to the new output.
                NetworkHelper.Disconnect(SolutionGraph, directlyConnectedNetworkInterface);

                Connect(psuInterface, directlyConnectedNetworkInterface);
            }
        }

        private void ConnectToPsuSingleInterface(NetworkInterface psuInterface)
        {
            foreach (var networkInterface in DirectlyConnectedToPsuNetworkInterfaces)
            {
                NetworkHelper.Disconnect(SolutionGraph, networkInterface);

                Connect(psuInterface, networkInterface);
            }
        }

        private void ConnectToSelectivityModule(Article selectivityModule, IList<NetworkInterface> consumerNetworkInterfaces)
        {
            var psuSelectivityNetworkInterfaces = Dc24VoltNetworkHelper
                .GetDc24VNetworkInterface(SolutionGraph, selectivityModule)
                .OrderByDescending(ni => ni.PositionInArticle)
                .ToList();

            // Only as many pairs as both sides have; e.g. a module with 4 outputs and 6 consumers
            // rewires consumers 0 to 3 and leaves the last two untouched.
            var numberSelectivityInterfaces = Math.Min(psuSelectivityNetworkInterfaces.Count, consumerNetworkInterfaces.Count);
            
            for (var i = 0; i < numberSelectivityInterfaces; i++)
            {
                NetworkHelper.Disconnect(SolutionGraph, consumerNetworkInterfaces[i]);
                Connect(psuSelectivityNetworkInterfaces[i], consumerNetworkInterfaces[i]);
            }
        }

        #endregion

        #region connect interfaces (including metadata)

        private void Connect(NetworkInterface sourceInterface, NetworkInterface targetInterface)
        {
            // Interfaces already on the same network are left alone, so no second connection is
            // made.
            if (AreAlreadyConnected(sourceInterface, targetInterface))
            {
                return;
            }

            // The network's metadata only carries a Y position that the layout helper finds from
            // both interfaces; source and target each get metadata wrapping their interface.
            var networkData = CreateNetworkConnectionMetaInfo(sourceInterface, targetInterface);
            var sourceMetaInfo = new LogicalConnectionMetaInfo { NetworkInterface = sourceInterface };
            var targetMetaInfo = new LogicalConnectionMetaInfo { NetworkInterface = targetInterface };

            ConnectWithNetworkCommandHelper.Connect(SolutionGraph, ProductService, LocaleAppComponent, sourceMetaInfo, networkData, targetMetaInfo);
        }
        
        private LogicalConnectionMetaInfo CreateNetworkConnectionMetaInfo(NetworkInterface sourceInterface, NetworkInterface targetInterface)
        {
            var networkInterfaces = new List<NetworkInterface> { sourceInterface, targetInterface };

            return new LogicalConnectionMetaInfo
            {
                YPosition = ConfiguratorLayoutHelper.FindNetworkYPosition(SolutionGraph, networkInterfaces)
            };
        }

        private bool AreAlreadyConnected(NetworkInterface sourceInterface, NetworkInterface targetInterface)
        {
            var sourceNetwork = NetworkHelper.GetNetwork(SolutionGraph, sourceInterface);
            var targetNetwork = NetworkHelper.GetNetwork(SolutionGraph, targetInterface);

            // An unconnected interface (null network) never counts as connected, even when both
            // are unconnected.
            return null != sourceNetwork && null != targetNetwork && sourceNetwork == targetNetwork;
        }
        
        #endregion connect interface
        
        #endregion Connecting

        #region Replace 

        private void CopyPropertiesFromNewToOldDevice()
        {
            var deviceProperties = NewPowerSupply.GetProperties();

            // Only the listed keys are copied; every other property of the replaced device stays
            // as it was.
            var deviceDescribingProperties = deviceProperties.Where(prop => DeviceDescribingProperties.Contains(prop.Key));

            foreach (var deviceDescribingProperty in deviceDescribingProperties)
            {
                PowerSupplyToReplace.SetProperty(deviceDescribingProperty.Key, deviceDescribingProperty.Value, true);
            }
        }

        private void ReplaceOldDeviceInSolutionGraph()
        {
            // The new device's subgraph is present only during the swap, so its articles can be
            // compared and moved; it is removed at the end.
            TemporarilyAddNewPsuToSolutionGraph();

            // do not change order, articles and power supply name, ...

            ResetPowerSupplyName();

            ChangeTypeOfOldDevice();
            MatchDeviceConfiguration();
            // Must run before ReplaceArticles, because it reads networks through the old articles'
            // interfaces, which are removed with them.
            CacheSupplyingNetworks();
            ReplaceArticles();

            // Drops the temporary new device after its outgoing edges were moved to the replaced
            // device.
            RemoveNewPsuFromSolutionGraph();
        }

        private void CacheSupplyingNetworks()
        {
            var outputArticles = Dc24VoltNetworkHelper.GetPowerSupplyArticles(PowerSupplyToReplace, SolutionGraph);
            
            var outputInterfaces = new List<NetworkInterface>();
                
            foreach (var outputArticle in outputArticles)
            {
                outputInterfaces.AddRange(outputArticle.GetNetworkInterfaces(SolutionGraph)
                    .Where(ni => ni.NetworkType == "Dc24Volt"));
            }
            
            // Despite the field's name, these are the non-supplying (input) interfaces; their
            // networks feed the old unit and are restored on the new inputs in
            // ConnectToSupplyingNetworks.
            var supplyingInterfaces = outputInterfaces.Where(ni => !Dc24VoltNetworkInterfaceHelper.IsPowerSupplyingInterface(ProductService, SolutionGraph, ni))
                .OrderByDescending(ni => ni.PositionInArticle);
            
            // Entries are null for unconnected inputs; they stay in the list, so positions still
            // line up in the later Zip.
            _supplyingNetworks = supplyingInterfaces.Select(ni => NetworkHelper.GetNetwork(SolutionGraph, ni)).ToList();
        }

        private void RemoveNewPsuFromSolutionGraph()
        {
            SolutionGraph.Remove(NewPowerSupply);
        }

        private void TemporarilyAddNewPsuToSolutionGraph()
        {
            var connection = new IdentifiableAssociation
            {
                Source = NewPowerSupply
            };

            SolutionGraph.AddSubGraph(NewPowerSupplyDeviceGraph, connection);
        }

        private void ReplaceArticles()
        {
            // The children are copied to a list before removal, so the graph isn't changed while
            // it is enumerated.
            var allOldArticles = SolutionGraph.GetDirectChildren<Article>(PowerSupplyToReplace).ToList();
            SolutionGraph.Remove(allOldArticles);

            // Each outgoing edge of the new device is re-pointed to the replaced device, so the
            // new articles now hang under the old device; the edges are copied first because they
            // are changed in the loop.
            foreach (var outgoingEdge in SolutionGraph.GetOutgoingEdges(NewPowerSupply).ToList())
            {
                outgoingEdge.Source = PowerSupplyToReplace;
            }
        }
        
        private void ChangeTypeOfOldDevice()
        {
            // The old device object stays in place and only takes the new type id.
            PowerSupplyToReplace.DeviceTypeId = NewPowerSupply.DeviceTypeId;
        }

        private void ResetPowerSupplyName()
        {
            var oldPsuMlfb = PowerSupplyToReplace.GetArticlesAll<Article>(SolutionGraph).FirstOrDefault(IsPsu);
            var newPsuMlfb = NewPowerSupply.GetArticlesAll<Article>(NewPowerSupplyDeviceGraph).FirstOrDefault(IsPsu);

            // The name is kept when the first PSU articles have the same number, or when neither
            // device has one; otherwise it is reset to the localized default text.
            if (oldPsuMlfb?.Mlfb == newPsuMlfb?.Mlfb)
            {
                return;
            }

            PowerSupplyToReplace.Name = TextAppComponent.GetText("PowerSupply");
        }

        private bool IsPsu(Article article)
        {
            return ProductService.IsMemberOfArticleGroup(article.Mlfb, "PowerSupply");
        }

        /// <summary>
        /// returns a device description used for fitting a device update to a dc device
        /// </summary>
        private IEnumerable<Device> ReturnDeviceFacts(Device device)
        {
            var outputDevices = new List<Device>();

            // For every network connected to the device, collects the devices that own any
            // connected article; Distinct applies only within one network.
            var consumingNetworkConnected = Dc24VoltNetworkHelper.GetNetworkConnectedToDevice(device, SolutionGraph);

            foreach (var network in consumingNetworkConnected)
            {
                var articles = NetworkHelper.GetConnectedArticles(SolutionGraph, network);
                outputDevices.AddRange(articles.Select(a => a.GetDevice(SolutionGraph)).Distinct());
            }

            return outputDevices;
        }
        
        private void CreateDc24VNetworkInterfaces()
        {
            // Runs on the articles moved over from the new device, adding or removing 24 V
            // interfaces so that the connect steps can find them.
            foreach (var oldArticle in SolutionGraph.GetArticles(PowerSupplyToReplace))
            {
                Dc24VoltNetworkInterfaceHelper.CreateOrRemoveNetworkInterfacesForPowerSupply(ProductService, SolutionGraph, oldArticle);
            }
        }
        
        #endregion Replace 

        #region Configure

        /// <summary>
        /// Sync the configuration of the new device with the old device
        /// </summary>
        protected virtual void MatchDeviceConfiguration()
        { }

        #endregion Configure
    }
}
