/*
 * Read-only panel that lists every connection of the selected device instead of offering software
 * to connect. It replaces RefreshConnections and builds its list from four sources, in order:
 * outgoing connections, incoming connections, incoming connections to the device's articles, and
 * PROFINET IO system links. Each source is first passed through a filter that drops a fixed set of
 * connection types. SelectedSoftwares stays empty and is never subscribed, so this panel never
 * runs a business command, and its AddConnectionTextId is null. The panel is visible only when at
 * least one connection is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism.Popup;
using Cyravex.SelectionTool.Product.SoftwareConnections.Model;

namespace Cyravex.SelectionTool.Product.SoftwareConnections.ViewModel.Master
{
    public class GeneralConnectionsViewModel : BaseMasterViewModel
    {
        /// <summary>
        /// This one value serves as both the module name and the selector type.
        /// </summary>
        private const string GeneralConnections = "GeneralConnections";
        public GeneralConnectionsViewModel(IPopupService popupService,
                                           ISolutionGraph solutionGraph,
                                           IProductService productService,
                                           ILocaleAppComponent localeAppComponent,
                                           ITextAppComponent textAppComponent,
                                           IChangeTrackingService changeTrackingService) :
            base(popupService, GeneralConnections, solutionGraph, productService, localeAppComponent, textAppComponent, changeTrackingService) { }

        public override string AddConnectionTextId
        {
            get
            {
                return null;
            }
        }

        public override string DescriptionTextId2
        {
            get
            {
                return GeneralConnectionsDescription;
            }
        }

        protected override string SoftwareSelectorType => GeneralConnections;

        private static IEnumerable<Connection> FilterDisplayingConnections(IEnumerable<Connection> connections)
        {
            // Excludes connections whose type matches one of four type strings exactly; every
            // source is filtered through this before entries are built.
            return connections.Where(c => c.ConnectionType != "IoLinkDevice" && c.ConnectionType != "ET200AL" && c.ConnectionType != "ConfigurationOptionAssignment" && c.ConnectionType != "Sizer");
        }

        /// <summary>
        /// Lazy iterator that yields the four sources in order with no de-duplication across them,
        /// so a connection found by two sources produces two entries.
        /// </summary>
        private IEnumerable<SoftwareConnection> GetConnections(Device device)
        {
            var connections = FilterDisplayingConnections(ConnectionHelper.GetConnections(this.SolutionGraph, device, false, null));

            foreach (var connection in connections)
            {
                var targetDevice = GetDevice(connection.Target as Identifiable);

                // Keeps only connections whose Source id equals this device's id and whose target
                // resolves to a device.
                if (null != connection.Target && connection.Source.Id == device.Id && targetDevice != null)
                {
                    yield return new SoftwareConnection(connection, targetDevice, new List<Device>(), true);
                }
            }

            var directIncomingConnections = FilterDisplayingConnections(ConnectionHelper.GetConnections(SolutionGraph, device, true, null));

            foreach (var connection in directIncomingConnections)
            {
                // The source side is resolved the same way as the target in the outgoing pass.
                var sourceDevice = GetDevice(connection.Source as Identifiable);

                if (null != connection.Source && connection.Target.Id == device.Id && sourceDevice != null)
                {
                    // As in the outgoing case above, the resolved sourceDevice is passed.
                    yield return new SoftwareConnection(connection, sourceDevice, new List<Device>(), true);
                }
            }

            var articles = this.SolutionGraph.GetChildren<Article>(device, false);
            var directIncomingArticleConnections = articles.SelectMany(a => ConnectionHelper.GetDirectIncomingConnections(this.SolutionGraph, a, null));
            foreach (var directIncomingArticleConnection in FilterDisplayingConnections(directIncomingArticleConnections))
            {
                // Redundancy partner connections are skipped only in the article pass.
                if ("RedundancyPartner" == directIncomingArticleConnection.ConnectionType)
                {
                    continue;
                }

                // The type check is exact: a Source of exactly type Device is cast directly, while
                // anything else, including a subclass of Device, is resolved through
                // GetParent<Device>.
                var targetDevice = directIncomingArticleConnection.Source.GetType() == typeof(Device) ? (Device)directIncomingArticleConnection.Source : this.SolutionGraph.GetParent<Device>(directIncomingArticleConnection.Source);

                if (null != targetDevice)
                {
                    yield return new SoftwareConnection(directIncomingArticleConnection, targetDevice, new List<Device>(), true);
                }
            }

            // IO system links come last and bypass FilterDisplayingConnections.
            var profinetIoSystemSoftwareConnections = GetProfinetIoSystemConnections(device);

            foreach (var profinetIoSystemSoftwareConnection in profinetIoSystemSoftwareConnections)
            {
                yield return profinetIoSystemSoftwareConnection;
            }
        }

        /// <summary>
        /// A Device is returned as is, an Article is mapped through SolutionGraph.GetDevice, and
        /// anything else, including null, gives null.
        /// </summary>
        private Device GetDevice(Identifiable identifiable)
        {
            if (identifiable is Device)
            {
                return (Device)identifiable;
            }

            if (identifiable is Article)
            {
                return SolutionGraph.GetDevice(identifiable);
            }

            return null;
        }

        /// <summary>
        /// Each connection contributes whichever end does not resolve to this device. Example: a
        /// connection from an interface on this device D to an interface on device X gives one
        /// entry (connection, X). A connection where neither end resolves to D gives two entries.
        /// </summary>
        private IEnumerable<SoftwareConnection> GetProfinetIoSystemConnections(Device device)
        {
            var connections = IoControllerHelper.GetConnections(SolutionGraph, ProductService, device).ToList();

            var deviceConnectionTuples = new List<Tuple<Connection, Device>>();

            foreach (var connection in connections)
            {
                // Both ends are cast to NetworkInterface and then mapped to their owning device
                // before the comparison with the selected device.
                var networkInterface1 = connection.Target as NetworkInterface;
                var device1 = NetworkHelper.GetDeviceForNetworkInterface(SolutionGraph, networkInterface1);

                var networkInterface2 = connection.Source as NetworkInterface;
                var device2 = NetworkHelper.GetDeviceForNetworkInterface(SolutionGraph, networkInterface2);

                if (device1 != device)
                {
                    deviceConnectionTuples.Add(new Tuple<Connection, Device>(connection, device1));
                }

                if (device2 != device)
                {
                    deviceConnectionTuples.Add(new Tuple<Connection, Device>(connection, device2));
                }
            }

            // Every entry is created with an empty list of other devices and the enabled flag set
            // to true.
            return deviceConnectionTuples.Select(connectionTuple =>
                new SoftwareConnection(connectionTuple.Item1, connectionTuple.Item2, new List<Device>(), true));
        }

        public override bool IsModuleVisible(Identifiable selectedBusinessItem)
        {
            var device = selectedBusinessItem as Device;

            if (null == device)
            {
                return false;
            }

            // Any() stops the lazy iterator at the first yielded connection, but each check still
            // runs graph queries for the current selection.
            var connections = GetConnections(device);
            return connections.Any();
        }

        /// <summary>
        /// This override does not call the base implementation, so no snapshot is taken and no
        /// selection handler is attached.
        /// </summary>
        protected override void RefreshConnections()
        {
            Device = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>().GetSelectedDevice();

            if (null == Device)
            {
                ExistingSoftwareViewModels = new System.Collections.ObjectModel.ObservableCollection<SoftwareConnectionViewModel>();
                SelectedSoftwares = new System.Collections.ObjectModel.ObservableCollection<SoftwareConnectionViewModel>();
                return;
            }

            var allConnections = GetConnections(Device);

            // The empty collection is assigned first and then filled, so the view receives each
            // Add as a separate collection change.
            ExistingSoftwareViewModels = new System.Collections.ObjectModel.ObservableCollection<SoftwareConnectionViewModel>();
            foreach (var connection in allConnections)
            {
                // Passes true where the base class passes false for the same constructor argument.
                ExistingSoftwareViewModels.Add(new SoftwareConnectionViewModel(PopupService, connection, true, SolutionGraph, ProductService, TextAppComponent, LocaleAppComponent));
            }

            // The selection is always empty here, so ExecuteBusinessCommand is never reached from
            // this panel.
            SelectedSoftwares = new System.Collections.ObjectModel.ObservableCollection<SoftwareConnectionViewModel>();
        }
    }
}
