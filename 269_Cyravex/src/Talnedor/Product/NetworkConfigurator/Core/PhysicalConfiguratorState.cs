/*
 * Provides the physical variant of the configurator core state, where connections are media rather
 * than networks. It reports the graph's transmission media as changed identifiables and treats an
 * interface as connected when its physical connection has a medium. Asked to connect networks, it
 * does nothing. Its region updates all end in UpdateRegionBy on the configurator view model. A
 * moved article or device is mapped to its transmission media, each medium is mapped to its
 * physical connections, and both sets are updated in that order. A device whose visibility changes
 * refreshes only its own physical connections.
 */
using System.Collections.Generic;
using System.Linq;
using static Cyravex.Base.SelectionTool.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Configurator;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Core
{
    #region USING

    #endregion

    internal class PhysicalConfiguratorState : ConfiguratorCoreState
    {
        #region CTOR

        public PhysicalConfiguratorState()
            : base(ConfiguratorTypes.Physical, PlacementLocations.PhysicalNetview)
        {
        }

        #endregion

        /// <summary>
        /// Names the graphic type for the physical view; the logical state does not override this
        /// member.
        /// </summary>
        public override string GraphicType => "PhysicalNetXaml";

        #region redress

        public override void ConnectNetwork(NetworkInterfaceViewModel sender, NetworkInterfaceViewModel reciever)
        {
            // Physikalischer Konfigurator verbindet keine Netze
        }

        public override void DefineNetworkElements(ConfiguratorViewModel configuratorViewModel)
        {
            // Element definition is handed entirely to the view model's physical variant.
            configuratorViewModel.DefinePhysicalElements();
        }

        public override IEnumerable<object> GetChangedIdentifiables()
        {
            // Returns every transmission medium found in the solution graph, not a filtered
            // subset.
            return SolutionGraph.GetIdentifiables().OfType<ITransmissionMedium>();
        }

        public override bool GetConnectionStatus(NetworkInterfaceViewModel networkInterfaceViewModel)
        {
            // Null-conditional access: a missing physical connection and a connection without a
            // medium both count as unconnected.
            return networkInterfaceViewModel.PhysicalConnection?.TransmissionMedium != null;
        }

        public override NetworkPlacement GetNetworkProperties(Device device)
        {
            return device.PhysicalNetworkProperties;
        }

        #endregion

        private static void UpdateByPhysicalConnections(ConfiguratorViewModel configuratorViewModel, List<PhysicalConnection> physicalConnections)
        {
            // Skips the view model call when there is nothing to update.
            if (!physicalConnections.Any()) return;

            configuratorViewModel.UpdateRegionBy(physicalConnections);
        }

        public override void UpdateRegionForChangedConnections(ConfiguratorViewModel configuratorViewModel, IEnumerable<object> firstObjects)
        {
            // Materialised once, so the four OfType filters do not enumerate the caller's sequence
            // four times.
            var objects = firstObjects.ToList();
            // Each kind is deduplicated by default equality and handed over as its own group.
            // Empty groups are still passed on, unlike the helpers that return early.
            var ports = objects.OfType<Port>().Distinct();
            var connectors = objects.OfType<IConnector>().Distinct();
            var mediums = objects.OfType<ITransmissionMedium>().Distinct();
            var physicalConnections = objects.OfType<PhysicalConnection>().Distinct();

            configuratorViewModel.UpdateRegionBy(ports);
            configuratorViewModel.UpdateRegionBy(connectors);
            configuratorViewModel.UpdateRegionBy(mediums);
            configuratorViewModel.UpdateRegionBy(physicalConnections);
        }

        public override void UpdateRegionForChangedPositionArticle(Article article, ConfiguratorViewModel configuratorViewModel)
        {
            // ToList fixes the graph query result, so the emptiness check and the update do not
            // run it twice.
            var mediums = article.GetTransmissionMediums(SolutionGraph).ToList();

            UpdateByTransmissionMediums(configuratorViewModel, mediums);
        }

        public override void UpdateRegionForChangedPositionDevice(Device device, ConfiguratorViewModel configuratorViewModel)
        {
            var mediums = DeviceExtensions.GetTransmissionMediums(SolutionGraph, device).ToList();

            this.UpdateByTransmissionMediums(configuratorViewModel, mediums);
        }

        public override void UpdateRegionForVisibilityChangedDevice(Device device, ConfiguratorViewModel configuratorViewModel)
        {
            var physicalConnections = device.GetPhysicalConnections(SolutionGraph).ToList();
            UpdateByPhysicalConnections(configuratorViewModel, physicalConnections);
        }

        private void UpdateByTransmissionMediums(ConfiguratorViewModel configuratorViewModel, IList<ITransmissionMedium> mediums)
        {
            if (!mediums.Any()) return;

            configuratorViewModel.UpdateRegionBy(mediums);

            // Physical connections of all media are flattened into one list, with no
            // deduplication, before the second update.
            var physicalConnections = mediums.SelectMany(medium => NetworkHelper.GetPhysicalConnections(SolutionGraph, medium)).ToList();
            UpdateByPhysicalConnections(configuratorViewModel, physicalConnections);
        }
    }
}
