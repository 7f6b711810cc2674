/*
 * Backs the 24V DC link structure sidebar by copying lists from an ISidebarController into
 * bindable lists and tracking article information and the selected device's details. The
 * constructor fills the lists once from the controller. Initialize attaches list and controller
 * handlers, starts the controller, then reads ArticlesInfo. When the controller reports changed
 * suitability details, the three lists are cleared and refilled in place, and they stay empty for
 * a chassis. The ListChanged handlers turn those edits into notifications for the visibility
 * flags. Deinitialize detaches the same handlers and stops the controller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.DCLink.UI.Backend.DcLink24V;
using Desktop.DCLink.UI.Backend.Models;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.UI.Backend.Suitability;
using Shared.DCLink.DomainModel.DcLink24V;

namespace Desktop.DCLink.UI.Frontend.ViewModels.DcLink24V
{
    /// <summary>
    /// ViewModel of the 24V DC LINK structure sidebar. It is yet not a general purpose sidebar view model.
    /// </summary>
    public sealed class SidebarViewModel : BindableBase, IViewModel
    {
        private readonly ISidebarController _controller;
        /// <summary>
        /// These lists are only filled and cleared in place, never replaced, so the ListChanged
        /// handlers attached in Initialize stay attached to the lists the view shows.
        /// </summary>
        private BindingList<SuitabilityDetail> _suitabilities = new();
        private BindingList<SuitabilityDetail> _terminalAdapterSuitability = new();
        private BindingList<string> _devicesWithoutConnector = new();
        private DeviceDetailsModelFor24V _deviceDetailsModel;
        private ProductArticlesInformation _articlesInfo;

        /// <summary>
        /// Group Current Ratings
        /// </summary>
        public BindingList<SuitabilityDetail> Suitabilities
        {
            get => _suitabilities;
            private set => SetProperty(ref _suitabilities, value);
        }

        /// <summary>
        /// Is Group Currents visible
        /// </summary>
        public bool IsSuitabilitiesVisible => Suitabilities.Count > 0;

        /// <summary>
        /// Terminal Adapter Quantity
        /// </summary>
        public BindingList<SuitabilityDetail> TerminalAdapterQuantity
        {
            get => _terminalAdapterSuitability;
            private set => SetProperty(ref _terminalAdapterSuitability, value);
        }

        /// <summary>
        /// Devices With No Connector
        /// </summary>
        public BindingList<string> DevicesWithoutConnector
        {
            get => _devicesWithoutConnector;
            private set => SetProperty(ref _devicesWithoutConnector, value);
        }

        /// <summary>
        /// Model for the details of a device
        /// </summary>
        public DeviceDetailsModelFor24V DeviceDetailsModel
        {
            get => _deviceDetailsModel;
            private set => SetProperty(ref _deviceDetailsModel, value);
        }

        /// <summary>
        /// Is Devices With No Connector visible
        /// </summary>
        public bool ShowDevicesWithoutConnector => DevicesWithoutConnector.Count > 0;

        /// <summary>
        /// Show Devices With No Connector Group
        /// </summary>
        public bool ShowDevicesWithoutConnectorGroup => _controller.HasItems;

        /// <summary>
        /// Gets the Articles for the structure.
        /// </summary>
        public ProductArticlesInformation ArticlesInfo
        {
            get => _articlesInfo;
            private set => SetProperty(ref _articlesInfo, value);
        }

        /// <summary>
        /// Gets a link to the downloadable datasheet.
        /// </summary>
        public IDownloadableDatasheet DownloadableDatasheetLink { get; }

        /// <summary>Initializes a new instance of the <see cref="SidebarViewModel"/> class.</summary>
        /// <param name="controller">ViewController Element.</param>
        /// <param name="downloadableDatasheetLink">DownloadableDatasheetLink element.</param>
        public SidebarViewModel(ISidebarController controller, IDownloadableDatasheet downloadableDatasheetLink)
        {
            _controller = controller;

            // The lists are filled before Initialize, so bindings show data from the start. No
            // chassis check is made here, unlike in OnSuitabilityDetailsChanged.
            _suitabilities.AddRange(_controller.GroupCurrents);
            _terminalAdapterSuitability.AddRange(_controller.TerminalAdapterSuitabilities);
            _devicesWithoutConnector.AddRange(_controller.DevicesWithoutConnector);

            // Starts with empty texts and no articles, so ArticlesInfo is not null before
            // Initialize reads the controller's value.
            _articlesInfo = new ProductArticlesInformation(string.Empty, string.Empty, Array.Empty<ArticleInformation>());
            DownloadableDatasheetLink = downloadableDatasheetLink;
        }

        /// <summary>
        /// Initialize
        /// </summary>
        public void Initialize()
        {
            // All handlers are attached before the controller is initialized, so change events it
            // raises during its own initialization are already handled.
            Suitabilities.ListChanged += OnCurrentChecksChanged;
            DevicesWithoutConnector.ListChanged += OnDevicesWithoutConnectorChanged;
            _controller.SuitabilityDetailsChanged += OnSuitabilityDetailsChanged;
            _controller.ArticlesChanged += OnArticlesChanged;
            _controller.Initialize();
            // Read after the controller's Initialize, so it reflects the initialized state. Later
            // updates arrive through OnArticlesChanged.
            ArticlesInfo = _controller.ArticlesInfo;
        }

        /// <summary>
        /// Deinitialize
        /// </summary>
        public void Deinitialize()
        {
            // Detaches exactly the handlers attached in Initialize, so repeated Initialize and
            // Deinitialize cycles do not stack subscriptions.
            Suitabilities.ListChanged -= OnCurrentChecksChanged;
            DevicesWithoutConnector.ListChanged -= OnDevicesWithoutConnectorChanged;
            _controller.SuitabilityDetailsChanged -= OnSuitabilityDetailsChanged;
            _controller.ArticlesChanged -= OnArticlesChanged;
            _controller.Deinitialize();
        }

        /// <summary>
        /// Only Suitabilities drives this flag. TerminalAdapterQuantity has no ListChanged handler.
        /// </summary>
        private void OnCurrentChecksChanged(object sender, System.EventArgs e)
        {
            OnPropertyChanged(nameof(IsSuitabilitiesVisible));
        }

        /// <summary>
        /// Both flags are raised on any edit of DevicesWithoutConnector.
        /// ShowDevicesWithoutConnectorGroup reads the controller's HasItems, yet it is re-announced
        /// only when this list changes.
        /// </summary>
        private void OnDevicesWithoutConnectorChanged(object sender, System.EventArgs e)
        {
            OnPropertyChanged(nameof(ShowDevicesWithoutConnector));
            OnPropertyChanged(nameof(ShowDevicesWithoutConnectorGroup));
        }

        private void OnSuitabilityDetailsChanged(object sender, System.EventArgs e)
        {
            // Clearing a BindingList raises ListChanged, so the visibility flags update even when
            // nothing is added back.
            Suitabilities.Clear();
            TerminalAdapterQuantity.Clear();
            DevicesWithoutConnector.Clear();

            // For a chassis the three lists stay empty after the clear, so IsSuitabilitiesVisible
            // and ShowDevicesWithoutConnector both turn false.
            if (!_controller.IsChassis)
            {
                Suitabilities.AddRange(_controller.GroupCurrents);
                TerminalAdapterQuantity.AddRange(_controller.TerminalAdapterSuitabilities);
                DevicesWithoutConnector.AddRange(_controller.DevicesWithoutConnector);
            }
        }
        private void OnArticlesChanged(object sender, System.EventArgs e)
        {
            // The whole object is replaced, and SetProperty notifies the view of the new articles.
            ArticlesInfo = _controller.ArticlesInfo;
        }

        /// <summary>
        /// Sets the model for the structure detail view.
        /// </summary>
        /// <param name="selectedItem">The selected device.</param>
        public void UpdateDeviceDetails(DcLink24VConsumer selectedItem)
        {
            // The controller builds the detail model for the selected consumer, and the sidebar
            // stores whatever it returns and raises the change.
            DeviceDetailsModel = _controller.GetDeviceDetailsModel(selectedItem);
        }
    }
}
