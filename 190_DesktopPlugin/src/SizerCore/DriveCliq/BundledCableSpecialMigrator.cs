/*
 * Assigns a provider endpoint to each DriveCliq connection of sizer control units that names a
 * basic bundled cable, and stores the chosen endpoint id in that connection's article container.
 * Migrate selects the control units. SetProvidersForBundledCables restores each unit's connection
 * config, builds a set of bundled-cable order numbers for every connected endpoint from the
 * DriveCliq database, and matches each connection against those sets. A cable number is removed
 * from an endpoint's set once it is assigned, so connections earlier in the config claim cables
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration.V2023_02VersionObjects;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.PlugIn.Article;
using Shared.DQ.DomainServices;
using Shared.DQ.DomainServices.Interfaces.Database;

namespace Desktop.Plugin.SizerCore.DriveCliq
{
    public sealed class BundledCableSpecialMigrator
    {
        private readonly IGraph _graph;
        private readonly IDBAdapterForDriveCliq _driveCliqDbAdapter;

        public BundledCableSpecialMigrator(IGraph graph, IDBAdapterForDriveCliq driveCliqDbAdapter)
        {
            _graph = graph;
            _driveCliqDbAdapter = driveCliqDbAdapter;
        }

        public void Migrate()
        {
            // Device type ids are compared as strings; any device whose type is not the sizer
            // control unit is left untouched.
            var controlUnits = _graph.GetDevices().Where(x => x!.DeviceType.DeviceTypeId == ControlUnitDeviceType.SizerDeviceTypeId.ToString());

            foreach (var controlUnit in controlUnits)
            {
                SetProvidersForBundledCables(controlUnit);
            }
        }

        private void SetProvidersForBundledCables(IReadOnlyDevice device)
        {
            var cuConfig = new DriveCliqConnectionConfig();
            cuConfig.Restore(device);

            // A store counts only if its BasicBundledCableOrderNumber is non-null and non-empty;
            // HasBundledCable casts every store's Properties to DriveCliqConnectionProperties, so
            // any other properties type would throw here.
            var storesWithBundledCable = cuConfig.Config.Where(x => HasBundledCable(x)).ToArray();

            if (!storesWithBundledCable.Any())
            {
                return;
            }

            // Calculate a mapping from endpoint id to all connection properties of type bundled cable, that use the specific endpoint as provider
            var bundledCablesPerEndpoint = GetBundledCablesPerEndpoint(cuConfig.Config).ToArray();

            foreach (var storeWithBundledCable in storesWithBundledCable)
            {
                var props = (DriveCliqConnectionProperties)storeWithBundledCable.Properties;
                var providerComparer = new BundledCableProviderComparer(props.ModuleEndContainerId, props.MotorEndContainerId);
                // Candidates are the endpoints whose set still holds this connection's order
                // number. Their order comes from a comparer built from this connection's two
                // endpoint ids, and the first candidate wins.
                var provider = bundledCablesPerEndpoint
                    .Where(x => x.BundledCablesOfEndpoint.Contains(props.BasicBundledCableOrderNumber))
                    .OrderBy(x => x.EndpointId, providerComparer)
                    .FirstOrDefault(); // BasicBundledCableOrderNumber could potentially not be used by any other connection with the specific endpoint

                // With no candidate, FirstOrDefault returns the default tuple with a null
                // EndpointId. Example: connections A and B both name cable X, and only endpoint E
                // lists X. A takes E and X is removed from E's set; B then finds no candidate and
                // is skipped.
                if (provider.EndpointId == null)
                {
                    continue;
                }

                // Remove cable to prevent more than one connection using the same cable as provider
                provider.BundledCablesOfEndpoint.Remove(props.BasicBundledCableOrderNumber);
                _graph.GetArticleContainer(storeWithBundledCable.Id).StoreString("DQBasicBundledCableProviderEndpointId", provider.EndpointId);
            }
        }

        private static bool HasBundledCable(ArticleStore store)
        {
            var properties = (DriveCliqConnectionProperties)store.Properties;
            return !string.IsNullOrEmpty(properties.BasicBundledCableOrderNumber);
        }

        private IEnumerable<(string EndpointId, HashSet<string> BundledCablesOfEndpoint)> GetBundledCablesPerEndpoint(IEnumerable<ArticleStore> connections)
        {
            // Endpoint ids are read from both ends of every connection and blanks are dropped;
            // each remaining endpoint's cable set is built from its articles.
            return connections.SelectMany(connection =>
                                          {
                                              var properties = (DriveCliqConnectionProperties)connection.Properties;
                                              return new[] { properties.ModuleEndContainerId, properties.MotorEndContainerId };
                                          })
                              .Where(id => !string.IsNullOrEmpty(id))
                              .Distinct() // Get every endpoint only once
                              .Select(endpoint => (endpoint, GetBundledCablesOfEndpoint(endpoint).ToHashSet()));
        }

        /// <summary>
        /// Scans the endpoint's articles in order and returns the bundled-cable order numbers of
        /// the first article for which the database reports any. The lookup uses the article's
        /// number with hyphens removed, split into order number and short options. Later articles
        /// are ignored, and an endpoint with no match yields an empty sequence.
        /// </summary>
        private IEnumerable<string> GetBundledCablesOfEndpoint(string endpointId)
        {
            var articles = _graph.GetArticleContainer(endpointId).GetArticles();

            foreach (var article in articles)
            {
                var noHyphensMlfb = ArticleWithQuantity.RemoveHyphens(article.Mlfb);
                var orderNumberOperations = new OrderNumberOperations(noHyphensMlfb);
                var bundledCables = _driveCliqDbAdapter.GetRelevantDriveCliqBundledCables(orderNumberOperations.GetOrderNumber(), orderNumberOperations.GetShortOptionsAsString())
                                                       .Select(x => x.OrderNumber);

                if (bundledCables.Any())
                {
                    return bundledCables;
                }
            }

            return Enumerable.Empty<string>();
        }
    }
}
