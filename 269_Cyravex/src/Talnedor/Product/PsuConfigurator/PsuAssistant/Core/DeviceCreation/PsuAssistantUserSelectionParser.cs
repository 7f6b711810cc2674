/*
 * Reads the assistant's answers from a user-selection graph and turns them into a power supply
 * description and into the 24 V network interfaces that consumers should use to reach that supply.
 * ParseDescriptor collects the chosen supply article, its product line, redundancy, concurrency
 * factor, reserve, selectivity modules and power-failure-bridging articles. The public interface
 * methods first resolve consumer business-object ids from the selection model, then look those ids
 * up as nodes in the solution graph, and pick one interface per consumer through
 * MostSuitableInterface. Consumers are split between "directly on the supply" and "behind a
 * selectivity module" by comparing each consumer's assignment string with option ids. Most results
 * are deferred LINQ sequences, so the selection model is read again each time they are enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.App;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.DeviceTypes;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.DeviceCreation;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.DeviceCreation
{
    /// <summary>
    /// Holds no state of its own besides the two injected services, so each parse call depends only
    /// on its arguments and on what those services return.
    /// </summary>
    internal class PsuAssistantUserSelectionParser
    {
        /// <summary>
        /// Used to map an article number to device type ids and to decide whether an interface
        /// supplies power.
        /// </summary>
        private readonly IProductService _productService;
        /// <summary>
        /// Only gates the fallback redundancy-module lookup in ParseRedundancyModuleMlfbs.
        /// </summary>
        private readonly IApplicationMode _applicationMode;
        public PsuAssistantUserSelectionParser(IProductService productService, IApplicationMode applicationMode)
        {
            _productService = productService;
            _applicationMode = applicationMode;
        }

        /// <summary>
        /// Builds a UPS article from an option's child values and recurses into its accessory list,
        /// so nested accessories become a tree of UpsArticle objects.
        /// </summary>
        private IUpsArticle ConvertToUpsArticle(UserSelectionConfiguratorListElement option, IGraph model)
        {
            var upsAccessory = new UpsArticle();

            var upsArticleNumberOption = StructureHelper.GetUpsArticleNumberOption(model, option);
            if (upsArticleNumberOption.HasValue)
            {
                upsAccessory.ArticleNumber = upsArticleNumberOption.Value;
            }

            var upsArticleCountOption = StructureHelper.GetUpsArticleCountOption(model, option);
            if (upsArticleCountOption.HasValue)
            {
                upsAccessory.Count = upsArticleCountOption.Value;
            }

            var upsSubUserSelectionOption = StructureHelper.GetUpsSubUserSelectionOption(model, option);
            if (upsSubUserSelectionOption.HasValue)
            {
                upsAccessory.SubUserSelection = upsSubUserSelectionOption.Value;
            }

            // An option without an article number or with a count of zero or less gives null,
            // which every caller filters out; its accessories are then never read.
            if (string.IsNullOrEmpty(upsAccessory.ArticleNumber)
                || upsAccessory.Count <= 0)
            {
                return null;
            }

            var accessoriesList = StructureHelper.GetUpsAccessoriesOption(model, option);
            var accessories = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, accessoriesList);

            // Assigned as a deferred query, so each enumeration of Accessories converts the child
            // options again from the model.
            upsAccessory.Accessories = accessories
                .Select(item => ConvertToUpsArticle(item, model))
                .Where(item => item != null);

            return upsAccessory;
        }

        /// <summary>
        /// The returned string is the id that GetNetworkInterfacesFor looks up as a node in the
        /// solution graph.
        /// </summary>
        private static string GetConsumerBusinessObjectId(IGraph userSelectionModel, UserSelectionConfiguratorListElement consumer) =>
            UserSelectionStructureHelper.GetChildString(userSelectionModel, consumer, "Consumer.BusinessObject").Value;

        /// <summary>
        /// Keeps consumers whose assignment equals the option's Id (not its Value) and maps them to
        /// business-object ids; nothing runs until the result is enumerated.
        /// </summary>
        private static IEnumerable<string> GetConsumerIdsAssignedTo(
            UserSelectionConfiguratorOptionalString selectivityArticleNumberOption,
            IEnumerable<UserSelectionConfiguratorListElement> assignToPsuConsumers,
            IGraph userSelectionModel)
        {
            return assignToPsuConsumers
                .Where(consumer => IsConsumerAssignedTo(selectivityArticleNumberOption, consumer, userSelectionModel))
                .Select(consumer => GetConsumerBusinessObjectId(userSelectionModel, consumer));
        }

        /// <summary>
        /// Makes three passes over the ids: Article nodes and Device nodes each contribute one
        /// chosen 24 V interface, and ids that are already NetworkInterface nodes are taken as they
        /// are. The Union calls drop repeated interfaces, and ToList fixes the result so the graph
        /// queries run only once.
        /// </summary>
        private IEnumerable<NetworkInterface> GetNetworkInterfacesFor(
            IList<string> consumerIds,
            Device psu,
            ISolutionGraph solutionGraph)
        {
            // The cast gives access to GetNode, which resolves an id to whatever node type it
            // names; the OfType filters then sort the nodes by kind.
            var globalGraphAsIGraph = solutionGraph as IGraph;

            var articleConsumers = consumerIds
                .Select(id => globalGraphAsIGraph.GetNode(id))
                .OfType<Article>()
                .Where(bo => null != bo);

            var networkInterfacesForArticleConsumers = articleConsumers
                .Select(consumer =>
                {
                    // Articles are queried through NetworkHelper with only the "Dc24Volt" kind
                    // requested.
                    var networkInterfaces = NetworkHelper.GetNetworkInterfaces(solutionGraph, consumer, new[] { "Dc24Volt" }, false);
                    return MostSuitableInterface(networkInterfaces, psu, solutionGraph);
                });

            var deviceConsumers = consumerIds
                .Select(id => globalGraphAsIGraph.GetNode(id))
                .OfType<Device>()
                .Where(bo => null != bo);

            var networkInterfacesForDeviceConsumers = deviceConsumers
                .Select(consumer =>
                {
                    var networkInterfaces = consumer.GetNetworkInterfaces(solutionGraph, "Dc24Volt");
                    return MostSuitableInterface(networkInterfaces, psu, solutionGraph);
                });

            var networkInterfacesForConsumers = networkInterfacesForArticleConsumers.Union(networkInterfacesForDeviceConsumers);

            var otherConsumers = consumerIds
                .Select(id => globalGraphAsIGraph.GetNode(id))
                .OfType<NetworkInterface>()
                .Where(bo => null != bo);

            return networkInterfacesForConsumers.Union(otherConsumers).ToList();
        }

        /// <summary>
        /// The general bridging page takes precedence: the PSU8600 page is read only when the
        /// general page is hidden, and an empty sequence results when neither page is visible.
        /// </summary>
        private IEnumerable<UserSelectionConfiguratorListElement> GetPowerFailureBridgingArticles(IGraph model)
        {
            if (StructureHelper.GetPowerFailureBridgingPage(model).Visible)
            {
                return GetPowerFailureBridgingOptions(model);
            }

            return StructureHelper.GetPowerFailureBridgingPsu8600Page(model).Visible
                ? GetPowerFailureBridgingPsu8600Options(model)
                : Enumerable.Empty<UserSelectionConfiguratorListElement>();
        }

        /// <summary>
        /// Bridging units are added only when the DC UPS request option is set and true; buffer
        /// module articles are always appended after them.
        /// </summary>
        private static IEnumerable<UserSelectionConfiguratorListElement> GetPowerFailureBridgingOptions(IGraph model)
        {
            var list = new List<UserSelectionConfiguratorListElement>();

            var dcUsvRequestedOption = StructureHelper.GetDcUsvRequestedOption(model);
            var bufferModuleArticlesList = StructureHelper.GetBufferModuleArticlesListOption(model);

            if (dcUsvRequestedOption.HasValue && dcUsvRequestedOption.Value)
            {
                var powerFailureBridgingUnits = StructureHelper.GetPowerFailureBridgingUnitsOption(model);
                list.AddRange(UserSelectionConfiguratorListHelper.GetOrderedChildren(model, powerFailureBridgingUnits));
            }

            list.AddRange(UserSelectionConfiguratorListHelper.GetOrderedChildren(model, bufferModuleArticlesList));

            return list;
        }

        /// <summary>
        /// Buffer units come first, then UPS units, each in the model's child order.
        /// </summary>
        private static IEnumerable<UserSelectionConfiguratorListElement> GetPowerFailureBridgingPsu8600Options(IGraph model)
        {
            var bufferUpsUnits = StructureHelper.GetPowerFailureBridgingBufUnitsOption(model);

            var bufferUps = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, bufferUpsUnits);

            var powerFailureBridgingUnits = StructureHelper.GetPowerFailureBridgingUpsUnitsOption(model);

            var powerFailureBridgingUps = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, powerFailureBridgingUnits);

            return bufferUps.Concat(powerFailureBridgingUps);
        }

        /// <summary>
        /// Chooses which module list holds the selectivity modules for the product line.
        /// </summary>
        private static IEnumerable<UserSelectionConfiguratorOptionalString> GetSelectivityArticleNumberOptions(IGraph userSelectionModel, string selectedDeviceTypeId)
        {
            // "SitopPsu8600" uses the CNX extension modules; every other product line uses the
            // selectivity modules.
            var modules = selectedDeviceTypeId == "SitopPsu8600"
                ? StructureHelper.GetCnxExtensionModulesUnits(userSelectionModel)
                : StructureHelper.GetSelectivityModulesUnits(userSelectionModel);
            // A visible 48 V selectivity page overrides either choice above.
            if (StructureHelper.GetSelectivityModules48VPage(userSelectionModel).Visible)
                modules = StructureHelper.GetSelectivityModules48VUnits(userSelectionModel);

            // Only unit options that actually carry an article number survive, in model order.
            return UserSelectionConfiguratorListHelper.GetOrderedChildren(userSelectionModel, modules)
                .Select(unit => UserSelectionStructureHelper.GetChildString(userSelectionModel, unit, "ModuleConsumersUnit.ArticleNumber"))
                .Where(option => option.HasValue);
        }

        /// <summary>
        /// A consumer without an explicit assignment counts as "AssignToPsu", so unassigned
        /// consumers are treated as plugged directly into the supply.
        /// </summary>
        private static string GetSelectivityId(IGraph userSelectionModel, UserSelectionConfiguratorListElement consumer)
        {
            var selectivityAssignment = UserSelectionStructureHelper.GetChildString(userSelectionModel, consumer, "Consumer.SelectiveHedgingAssignment");

            return selectivityAssignment.HasValue ? selectivityAssignment.Value : "AssignToPsu";
        }

        private static bool IsConsumerAssignedTo(
            UserSelectionConfiguratorOptionalString selectivityArticleNumberOption,
            UserSelectionConfiguratorListElement consumer,
            IGraph userSelectionModel)
        {
            return selectivityArticleNumberOption.Id == GetSelectivityId(userSelectionModel, consumer);
        }

        /// <summary>
        /// An interface that is not on any network can never be connected to the supply; otherwise
        /// the supply must be among the devices of that network.
        /// </summary>
        private static bool IsNetworkInterfaceConnectedTo(Device psu, NetworkInterface ni, ISolutionGraph solutionGraph)
        {
            var network = NetworkHelper.GetNetwork(solutionGraph, ni);
            if (null == network)
            {
                return false;
            }
            return NetworkHelper.GetConnectedDevices(solutionGraph, network).Contains(psu);
        }

        /// <summary>
        /// Prefers, in order, an interface already wired to this supply, then a free interface that
        /// does not itself supply power, then simply the first one. Example: positions 1 (wired to
        /// another network) and 2 (free, not supplying) give position 2, because position 1 fails
        /// the first two tests. An empty input gives null.
        /// </summary>
        private NetworkInterface MostSuitableInterface(IEnumerable<NetworkInterface> networkInterfaces,
            Device psu, ISolutionGraph solutionGraph)
        {
            // Sorting by PositionInArticle makes every tier pick the lowest-positioned match.
            var list = networkInterfaces.OrderBy(ni => ni.PositionInArticle).ToList();

            return
                list.FirstOrDefault(ni => IsNetworkInterfaceConnectedTo(psu, ni, solutionGraph)) ??
                list.FirstOrDefault(ni => !NetworkHelper.IsConnected(solutionGraph, ni) &&
                    !Dc24VoltNetworkInterfaceHelper.IsPowerSupplyingInterface(_productService, solutionGraph, ni)) ??
                list.FirstOrDefault();
        }

        /// <summary>
        /// Direct consumers come first, then every module's consumers flattened; Concat keeps an
        /// interface that appears in both groups twice.
        /// </summary>
        public IEnumerable<NetworkInterface> ParseAllConnectedNetworkInterfaces(IGraph userSelectionModel, string selectedDeviceTypeId, Device psu, ISolutionGraph solutionGraph)
        {
            var networkInterfacesFromDirectlyConnectedPsuConsumers =
                ParseDirectlyConnectedToPsuNetworkInterfaces(userSelectionModel, psu, solutionGraph);

            var networkInterfacesFromSelectivityConnectedPsuConsumers = ParseSelectivityModulesToConsumerNetworkInterfacesMapping(
                userSelectionModel, selectedDeviceTypeId, psu, solutionGraph).SelectMany(tuple => tuple.Item2);

            return networkInterfacesFromDirectlyConnectedPsuConsumers.Concat(networkInterfacesFromSelectivityConnectedPsuConsumers);
        }

        /// <summary>
        /// Takes the text after the last dot of the stored key and parses it as an integer, e.g.
        /// "Factor.80" gives 80. A key with no dot is parsed whole, because LastIndexOf returns -1
        /// and +1 gives 0; non-numeric text makes int.Parse throw.
        /// </summary>
        private static int ParseConcurrencyFactor(IGraph userSelectionModel)
        {
            var concurrencyFactorAsTextKey = UserSelectionStructureHelper.GetStringOnPage(
                userSelectionModel, "Consumers", "Dc24VoltConcurrencyFactor").Value;
            return int.Parse(concurrencyFactorAsTextKey.Substring(concurrencyFactorAsTextKey.LastIndexOf('.') + 1));
        }

        /// <summary>
        /// Gathers every part of the descriptor from the selection pages in a single object
        /// initializer.
        /// </summary>
        public PowerSupplyDescriptor ParseDescriptor(IGraph userSelectionModel, string deviceName)
        {
            var psuMlfb = UserSelectionStructureHelper.GetStringOnPage(userSelectionModel, "PowerSupplies", "SelectedPowerSupply").Value;
            // The product line is the first device type of the selected article that is a known
            // power supply; First throws if there is none.
            var productLine = _productService.GetDeviceTypeIdsForArticle(psuMlfb).First(d => PowerSupplies.All.Contains(d));

            return new PowerSupplyDescriptor
            {
                Name = deviceName,
                SelectedProductLineDeviceTypeId = productLine,
                SelectedPowerSupplyMlfb = psuMlfb,
                ShouldCreateRedundant = UserSelectionStructureHelper.GetBoolOnPage(userSelectionModel, "Redundancy", "Redundancy.RedundancyRequested").Value
                                || !string.IsNullOrWhiteSpace(UserSelectionStructureHelper.GetArticleOnPage(userSelectionModel, "Redundancy", "Redundancy.RedundancyModuleList").Mlfb),
                ConcurrencyFactorInPercent = ParseConcurrencyFactor(userSelectionModel),
                Reserve = UserSelectionStructureHelper.GetDoubleOnPage(userSelectionModel, "Consumers", "Reserve").Value,
                RedundancyModuleMlfbs = ParseRedundancyModuleMlfbs(userSelectionModel, psuMlfb),
                SelectivityModuleMlfbs = ParseSelectivityModuleMlfbs(userSelectionModel, productLine),
                PowerFailureBridgingArticles = ParsePowerFailureBridgingArticles(userSelectionModel),
                PowerFailureBridgingProperties = ParsePowerFailureBridgingProperties(userSelectionModel)
            };
        }

        /// <summary>
        /// Returns zero, one or two article numbers for the redundancy modules.
        /// </summary>
        private IEnumerable<string> ParseRedundancyModuleMlfbs(IGraph userSelectionModel, string powerSupplyMlfb)
        {
            Dc24VoltRedundancyInfo redModuleInfo = null;
            var redundancyRequestedOption = StructureHelper.GetRedundancyRequestedOption(userSelectionModel);
            var redundancyArticleOption = StructureHelper.GetRedundancyArticleOption(userSelectionModel);

            // An explicitly chosen redundancy article wins; the default module for the supply is
            // looked up only in the WPF application and only when redundancy was requested.
            if (!string.IsNullOrEmpty(redundancyArticleOption.Mlfb))
            {
                redModuleInfo = new Dc24VoltRedundancyInfo(redundancyArticleOption.Mlfb, redundancyArticleOption.Count);
            }
            else if (_applicationMode.IsWpfApplication && redundancyRequestedOption.Value)
            {
                redModuleInfo = Dc24VoltNetworkHelper.GetRedundancyModuleInfo(powerSupplyMlfb);
            }

            // Any count above one yields exactly two entries of the same article number, so a
            // count of 3 also gives two.
            if (redModuleInfo?.Count > 1)
                return new[] { redModuleInfo.Mlfb, redModuleInfo.Mlfb };
            // No info or an empty article number means no redundancy modules.
            if (string.IsNullOrEmpty(redModuleInfo?.Mlfb))
            {
                IEnumerable<string> value = new List<string>();
                return value;
            }

            return redModuleInfo.Mlfb.Yield();
        }

        private IDictionary<string, string> ParsePowerFailureBridgingProperties(IGraph userSelectionModel)
        {
            return UpsPropertyStorageHelper.GetStoredProperties(userSelectionModel);
        }

        /// <summary>
        /// The ids are materialised first so the three lookups inside GetNetworkInterfacesFor do
        /// not each query the selection model again.
        /// </summary>
        public IEnumerable<NetworkInterface> ParseDirectlyConnectedToPsuNetworkInterfaces(IGraph userSelectionModel, Device psu, ISolutionGraph solutionGraph)
        {
            var consumerIds = ParseDirectlyPluggedInPsuConsumerIds(userSelectionModel).ToList();
            return GetNetworkInterfacesFor(consumerIds, psu, solutionGraph);
        }

        /// <summary>
        /// Returns the ids of consumers that sit directly on the supply.
        /// </summary>
        private static IEnumerable<string> ParseDirectlyPluggedInPsuConsumerIds(IGraph userSelectionModel)
        {
            var pluggedInPsuConsumers = StructureHelper.GetPsuConsumersUnitsOption(userSelectionModel);

            // When plug-in consumer units exist on the supply, a consumer belongs to the supply if
            // its assignment names one of those units' article-number options.
            if (pluggedInPsuConsumers.Count != 0)
            {
                var unitOptions = UserSelectionConfiguratorListHelper.GetOrderedChildren(userSelectionModel, pluggedInPsuConsumers);

                // Deferred, so these ids are recomputed for each consumer tested in the Where
                // below.
                var artNumberOptionIds = unitOptions.Select(psuUnit => StructureHelper.GetArticleNumberOption(userSelectionModel, psuUnit).Id);

                return StructureHelper.GetAllAssignToPsuConsumers(userSelectionModel)
                    .Where(consumer => artNumberOptionIds.Contains(GetSelectivityId(userSelectionModel, consumer)))
                    .Select(consumerUnit => GetConsumerBusinessObjectId(userSelectionModel, consumerUnit));
            }

            // get all consumers which are configured to the PSU and return their ids
            return StructureHelper.GetAllAssignToPsuConsumers(userSelectionModel)
                .Where(consumer => "AssignToPsu" == GetSelectivityId(userSelectionModel, consumer))
                .Select(consumer => GetConsumerBusinessObjectId(userSelectionModel, consumer));
        }


        /// <summary>
        /// Bridging options that do not convert to a valid article are dropped here.
        /// </summary>
        private IEnumerable<IUpsArticle> ParsePowerFailureBridgingArticles(IGraph userSelectionModel)
        {
            return GetPowerFailureBridgingArticles(userSelectionModel)
                .Select(option => ConvertToUpsArticle(option, userSelectionModel))
                .Where(item => item != null);
        }

        /// <summary>
        /// Passes on the module article numbers in the same order as the mapping methods use.
        /// </summary>
        private static IEnumerable<string> ParseSelectivityModuleMlfbs(IGraph userSelectionModel, string selectedDeviceTypeId)
        {
            return GetSelectivityArticleNumberOptions(userSelectionModel, selectedDeviceTypeId).Select(option => option.Value);
        }

        /// <summary>
        /// Runs as an iterator, yielding one tuple per selectivity module: the module's article
        /// number and the ids of consumers assigned to it. The consumer list is materialised once
        /// and shared by all tuples.
        /// </summary>
        private static IEnumerable<Tuple<string, IEnumerable<string>>> ParseSelectivityModulesToConsumerIdMappings(IGraph userSelectionModel, string selectedDeviceTypeId)
        {
            var optionList = GetSelectivityArticleNumberOptions(userSelectionModel, selectedDeviceTypeId);

            var assignToPsuConsumers = StructureHelper.GetAllAssignToPsuConsumers(userSelectionModel).ToList();

            foreach (var selectivityArticleNumberOption in optionList)
            {
                yield return new Tuple<string, IEnumerable<string>>(selectivityArticleNumberOption.Value,
                    GetConsumerIdsAssignedTo(selectivityArticleNumberOption, assignToPsuConsumers, userSelectionModel)
                );
            }
        }

        /// <summary>
        /// Converts each module's consumer ids into interfaces, keeping the module article number
        /// as Item1; each tuple's interfaces are computed when the outer sequence is enumerated.
        /// </summary>
        public IEnumerable<Tuple<string, IEnumerable<NetworkInterface>>> ParseSelectivityModulesToConsumerNetworkInterfacesMapping(IGraph userSelectionModel, string selectedDeviceTypeId, Device psu, ISolutionGraph solutionGraph)
        {
            var idMappings = ParseSelectivityModulesToConsumerIdMappings(userSelectionModel, selectedDeviceTypeId);

            return idMappings.Select(mapping => new Tuple<string, IEnumerable<NetworkInterface>>(mapping.Item1, GetNetworkInterfacesFor(mapping.Item2.ToList(), psu, solutionGraph)));
        }
    }
}
