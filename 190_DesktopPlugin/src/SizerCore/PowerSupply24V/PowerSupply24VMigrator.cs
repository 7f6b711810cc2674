/*
 * Replaces PowerSupply24V devices on a sizer graph with DCLink24 and CE24V devices, then rewires
 * the former consumers and deletes the old supplies. Two sub-migrators do the device conversion
 * and report each new port through the AddConnectionInfo callback, which fills a shared list.
 * Migrate must run them before ConnectItemsToPowerSupplies reads that list, and only then are the
 * PowerSupply24V devices removed.
 */
using System.Linq;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.DCLink.Infrastructure.Factories;
using Cyravex.Plugin;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.ApplicationServices.SS_GetDcLinkArrangement;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.SizerCore.PowerSupply24V
{
    /// <summary>
    /// Instances of this class are responsible for migrating PowerSupply24V devices placed on
    /// a sizer graph to DCLink24/CE24V devices.
    /// </summary>
    internal sealed class PowerSupply24VMigrator
    {
        /// <summary>
        /// Only article containers of this type are searched for consumer articles when rewiring.
        /// </summary>
        private const string ContainerType_24vConsumers = "24v";
        
        private readonly IGraph _graph;

        private readonly PowerSupply24VToDcLink24VMigrator _powerSupply24vToDcLink24vMigrator;
        private readonly PowerSupply24VToCe24VMigrator _powerSupply24vToCe24vMigrator;
        /// <summary>
        /// Filled only through AddConnectionInfo while the two sub-migrators run, and read
        /// afterwards by ConnectItemsToPowerSupplies.
        /// </summary>
        private readonly List<ConnectionInfo> _connectionInfos = new();

        public PowerSupply24VMigrator(IGraph graph, 
                                      IProject projectAdapterForMigration, 
                                      ISS_GetDcLinkArrangement arrangementService,
                                      Cyravex.Plugin.INameService nameService,
                                      IDBAdapterForLineModules dbAdapterForLineModule,
                                      ArrangementInputCollector arrangementInputCollector)
        {
            _graph = graph;
            // Both sub-migrators get AddConnectionInfo as a callback, so every port they report
            // lands in the same list.
            _powerSupply24vToDcLink24vMigrator = new PowerSupply24VToDcLink24VMigrator(graph, 
                                                                                        projectAdapterForMigration, 
                                                                                        arrangementService, 
                                                                                        nameService, 
                                                                                        dbAdapterForLineModule, 
                                                                                        arrangementInputCollector, 
                                                                                        AddConnectionInfo);
            _powerSupply24vToCe24vMigrator = new PowerSupply24VToCe24VMigrator(graph, AddConnectionInfo);
        }

        public void Migrate()
        {
            // The connection step relies on the list these two calls fill; run before them, it
            // would find the list empty and connect nothing.
            _powerSupply24vToDcLink24vMigrator.Migrate();
            _powerSupply24vToCe24vMigrator.Migrate();

            ConnectItemsToPowerSupplies();
            RemovePowerSupply24Vs();
        }

        private void AddConnectionInfo(ConnectionInfo connectionInfo)
        {
            _connectionInfos.Add(connectionInfo);
        }

        private void ConnectItemsToPowerSupplies()
        {
            // Groups consumer articles by Mlfb, keeping only those whose Mlfb parses as a Guid;
            // for example, two articles sharing one Guid Mlfb form a single entry with a list of
            // two.
            Dictionary<string, List<IArticle>> knownArticleGroups = _graph.GetArticleContainers()
                                                                          .Where(x => x.ContainerType == ContainerType_24vConsumers)
                                                                          .SelectMany(x => x.GetArticles())
                                                                          .Where(x => Guid.TryParse(x.Mlfb, out _))
                                                                          .GroupBy(x => x.Mlfb)
                                                                          .ToDictionary(g => g.Key, g => g.ToList());

            foreach (ConnectionInfo connectionInfo in _connectionInfos)
            {
                // ConsumerGroupId is matched against those Mlfb keys; a connection info with no
                // matching group is skipped.
                if (knownArticleGroups.TryGetValue(connectionInfo.ConsumerGroupId, out List<IArticle>? consumerArticleList))
                {
                    // Only a group of exactly one article is rewired; a group of two or more is
                    // left unconnected.
                    if (consumerArticleList.Count == 1)
                    {
						IEnumerable<INetwork> consumerNetworks = consumerArticleList[0].GetConnectedNetworks(true);
                        if (consumerNetworks.Any())
                        {
                            // The new port joins the first network connected to the article; if it
                            // has none, nothing is connected.
                            consumerNetworks.First().Connect(connectionInfo.NewPortInterface);
                        }
                    }
                }
            }
        }

        private void RemovePowerSupply24Vs()
        {
            // The devices are collected into an array first, so the graph is not changed while the
            // query over its devices is still being enumerated.
            IDevice[] devicesToDelete = _graph.GetDevices()
                                              .Where(x => x.IsPowerSupply24V())
                                              .ToArray();
            _graph.Remove(devicesToDelete);
        }
    }
}
