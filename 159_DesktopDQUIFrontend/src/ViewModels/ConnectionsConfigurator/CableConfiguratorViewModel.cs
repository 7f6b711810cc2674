/*
 * Lets the user pick a cable configuration option for a connection and shows product images for
 * its module end and motor end. The controller supplies the options that fit the current endpoint
 * data and holds the image ids, announcing new ones through its ProductImagesHaveChanged event.
 * The view model subscribes in Initialize, asks the controller for images when ports are selected,
 * and copies the ids into its own bindable properties when the event fires. Deinitialize must be
 * called to detach that handler again.
 */
using Desktop.Common.UI.Frontend;
using Desktop.DQ.UI.Backend.Controllers.ConnectionsConfigurator;
using Desktop.DQ.UI.Backend.Models;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;
using System;
using System.Collections.ObjectModel;

namespace Desktop.DQ.UI.Frontend.ViewModels.ConnectionsConfigurator
{
    public class CableConfiguratorViewModel : ConnectionConfiguratorViewModelBase, IViewModel
    {
        private readonly CableConfiguratorController _controller;

        /// <summary>
        /// Gates image requests: while this is false, RaiseUpdateProductImages asks the controller
        /// for nothing and the current image ids stay as they are.
        /// </summary>
        private bool _arePortsSelected;
        public bool ArePortsSelected
        {
            get => _arePortsSelected;

            set => SetProperty(ref _arePortsSelected, value);
        }
        /// <summary>
        /// This is the input the controller filters options by, so replace it before calling
        /// UpdateConfigurationOptions for a change to take effect.
        /// </summary>
        public EndpointConfigurationData EndpointConfigurationData { get; set; }

        public CableConfiguratorViewModel(CableConfiguratorController controller, bool arePortsSelected, EndpointConfigurationData endpointConfigurationData, DriveCliqConnection? currentDriveCliqConnection) : base(null)
        {
            _arePortsSelected = arePortsSelected;
            _controller = controller;
            EndpointConfigurationData = endpointConfigurationData;
            // The backing field is set directly so that construction does not notify the mediator;
            // with no current connection or cable configuration the selection starts at Basic.
            _selectedCableConfigurationOption = currentDriveCliqConnection?.CableConnectorsConfiguration?.CableConfigurationOption ?? CableConfigurationOptions.Basic;
        }

        public void Initialize()
        {
            // Subscribing before the first request lets OnProductImagesHaveChanged receive the
            // event if ChangeProductImages raises it during that request.
            _controller.ProductImagesHaveChanged += OnProductImagesHaveChanged;
            RaiseUpdateProductImages();
        }

        public void Deinitialize()
        {
            // Without this the controller's event keeps a reference to this view model and keeps
            // updating it.
            _controller.ProductImagesHaveChanged -= OnProductImagesHaveChanged;
        }
        private ObservableCollection<CableConfigurationOptions> _availableCableConfigurationOptions;
        public ObservableCollection<CableConfigurationOptions> AvailableCableConfigurationOptions
        {
            get => _availableCableConfigurationOptions;
            private set => SetProperty(ref _availableCableConfigurationOptions, value);
        }

        private CableConfigurationOptions _selectedCableConfigurationOption;
        public CableConfigurationOptions SelectedCableConfigurationOption
        {
            get => _selectedCableConfigurationOption;
            set
            {
                SetProperty(ref _selectedCableConfigurationOption, value);
                // The mediator is notified on every assignment, including the reset in
                // UpdateConfigurationOptions, and not only on user selection.
                _mediator.Notify(this, ConfigurationSelectionType.CableConfiguration);
            }
        }

        private string _motorEndImageId;
        public string MotorEndImageId
        {
            get => _motorEndImageId;
            set => SetProperty(ref _motorEndImageId, value);
        }

        private string _moduleEndImageId;
        public string ModuleEndImageId
        {
            get => _moduleEndImageId;
            set => SetProperty(ref _moduleEndImageId, value);
        }

        /// <summary>
        /// Setting either end id does not refresh images by itself; they are read only when
        /// RaiseUpdateProductImages runs.
        /// </summary>
        public string ModuleEndId { get; set; }

        public string MotorEndId { get; set; }

        public void UpdateConfigurationOptions()
        {
            // Each call replaces the whole collection instance rather than editing it, so bindings
            // see a new list.
            AvailableCableConfigurationOptions = new ObservableCollection<CableConfigurationOptions>(_controller.GetCableConfigurationOptions(EndpointConfigurationData));
            // A selection that the new option list no longer offers is reset to Basic, which
            // also notifies the mediator.
            if (!AvailableCableConfigurationOptions.Contains(SelectedCableConfigurationOption))
            {
                SelectedCableConfigurationOption = CableConfigurationOptions.Basic;
            }
            RaiseUpdateProductImages();
        }

        private void OnProductImagesHaveChanged(object sender, EventArgs e)
        {
            // Only copies ids the controller already holds.
            ModuleEndImageId = _controller.ModuleEndImageId;
            MotorEndImageId = _controller.MotorEndImageId;
        }

        private void RaiseUpdateProductImages()
        {
            // For example, with ArePortsSelected false, neither Initialize nor
            // UpdateConfigurationOptions changes the images.
            if (ArePortsSelected)
            {
                _controller.ChangeProductImages(ModuleEndId, MotorEndId);
            }
        }
    }
}
