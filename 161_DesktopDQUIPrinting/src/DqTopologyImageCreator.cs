using System;
using System.Windows;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.DQ.Infrastructure.Factories.Interfaces;
using Desktop.DQ.UI.Frontend.Commons.Factories;
using Desktop.DQ.UI.WiringEditor;
using Shared.Common.Infrastructure.Globalization;
using Shared.DQ.DomainServices;
using Shared.DQ.DomainServices.Interfaces.Database;

namespace Desktop.DQ.UI.Printing
{
    /// <summary>
    /// Generates a topology diagram image (as byte array) from DriveCliq topology data.
    /// Uses <see cref="WiringEditor"/> as the rendering source.
    /// </summary>
    public sealed class DqTopologyImageCreator : IDqTopologyImageCreator
    {
        #region Private Fields

        private readonly IFormatHelper _formatHelper;
        private readonly EndpointViewModelFactory _endpointVmFactory;
        private readonly ConnectionViewModelFactory _connectionVmFactory;

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DqTopologyImageCreator"/> class.
        /// </summary>
        /// <param name="formatHelper">Provides text and icon rendering for print generation.</param>
        /// <param name="globalization">Provides translated texts for the view models.</param>
        public DqTopologyImageCreator(IFormatHelper formatHelper, ISizerGlobalization  globalization)
        {
            _formatHelper = formatHelper;
            _endpointVmFactory = new EndpointViewModelFactory(globalization);
            _connectionVmFactory = new ConnectionViewModelFactory(globalization);
        }

        #endregion Constructors

        #region IDqTopologyImageCreator

        /// <inheritdoc/>
        public byte[] GetTopologyImage(Shared.DQ.DomainModel.DQTopologyData topology)
        {
            // The editor is built inside the render callback, so the format helper decides when it
            // is created relative to rendering; it is rendered at 96 DPI.
            return _formatHelper.RenderToByteArray(() => GetWiringEditor(topology), 96);
        }

        #endregion IDqTopologyImageCreator

        #region Private Methods

        private WiringEditor.WiringEditor GetWiringEditor(Shared.DQ.DomainModel.DQTopologyData topology)
         {
            // A null topology, or null Endpoints or Connections, falls back to empty arrays,
            // giving an empty diagram instead of an exception.
            var endpoints = _endpointVmFactory.Create(topology?.Endpoints ?? Array.Empty<Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqEndpoint>());
            var connections = _connectionVmFactory.Create(topology?.Connections ?? Array.Empty<Shared.DQ.DomainModel.ValidatedDriveCliqConnection>(), endpoints);

            // The port-state helper works on the raw domain data, not on the view models.
            var helper = new DriveCliqPortStateHelper(topology?.Endpoints ?? Array.Empty<Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqEndpoint>(), 
                                                      topology?.Connections ?? Array.Empty<Shared.DQ.DomainModel.ValidatedDriveCliqConnection>());

            // Port state must be applied before the endpoints are handed to the editor, so the
            // diagram shows each port's connection state.
            foreach (var endpoint in endpoints)
            {
                endpoint.UpdatePorts(helper);
            }

            var wiringEditor = new WiringEditor.WiringEditor
            {
                EndpointsSource = endpoints,
                ConnectionsSource = connections,
                EnableToolbar = false
            };

            // Host the editor in an off-screen window so its Loaded event fires and all visual sub-elements
            // (EndpointShape, ConnectorShape, etc.) are properly initialised before rendering.
            var host = new Window
            {
                Width = 0,
                Height = 0,
                WindowStyle = WindowStyle.None,
                ShowInTaskbar = false,
                ShowActivated = false,
                UseLayoutRounding = false,
                FontSize = 12,
                Content = wiringEditor
            };
            // Show is required; without a window in the tree the editor never loads and its child
            // shapes stay uninitialised.
            host.Show();

            // Wait for a background-priority dispatcher cycle so WPF processes the Loaded event
            // and pending render work for all child elements before rendering.
            wiringEditor.Dispatcher.Invoke(() => { }, System.Windows.Threading.DispatcherPriority.Background);

            // The editor is detached before the window closes, so the returned editor is no longer
            // the content of the closed window and can be rendered standalone.
            host.Content = null;
            host.Close();

            return wiringEditor;
        }


        #endregion Private Methods
    }
}
