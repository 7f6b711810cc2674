/*
 * Shows the product family, product numbers and datasheet link for the current product and keeps
 * two visibility flags in step with the data. Initialize attaches to the controller's
 * ProductArticlesInformationChanged and starts the controller. Each event clears the shown data
 * and copies the new information in. The setters for DriveTrainDriveTrainNetworkId and
 * ProductArticlesInfo update DriveTrainVisible and ProductNumbersVisible whenever their value
 * actually changes. Deinitialize detaches, stops the controller and empties the network id.
 */
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Frontend;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Globalization;
using System;

namespace Desktop.Motor.UI.Frontend.ViewModels
{
    /// <summary>
    /// ViewModel for Product article view.
    /// </summary>
    public class ProductArticlesViewModel
        : BindableBase, IViewModel
    {
        private readonly IProductArticlesController _controller;
        private string _productFamily;
        private readonly ISizerGlobalization _globalization;
        private IDownloadableDatasheet _downloadableDatasheetLink;
        private bool _driveTrainVisible;
        private string _driveTrainDriveTrainNetworkId;
        private bool _productNumbersVisible;
        private ProductArticlesInformation _productArticlesInfo;

        public ProductArticlesViewModel(
            ISizerGlobalization globalization,
            IProductArticlesController controller,
            IDownloadableDatasheet downloadableDatasheetLink)
        {
            _globalization = globalization;
            _controller = controller; 
            DownloadableDatasheetLink = downloadableDatasheetLink;
        }

        /// <summary>
        /// Clears first, so a missing controller leaves the view empty rather than showing old
        /// data. ProductFamily is not cleared here; it is only overwritten.
        /// </summary>
        private void OnProductArticlesInformationChanged(object sender, EventArgs e)
        {
            Clear();

            if (_controller == null)
            {
                return;
            }

            ProductFamily = _controller.ProductArticlesInformation.ProductFamily;
            
            ProductArticlesInfo = _controller.ProductArticlesInformation;
        }

        /// <summary>
        /// Setting the network id to empty also sets DriveTrainVisible to false, and setting the
        /// info to null sets ProductNumbersVisible to false.
        /// </summary>
        private void Clear()
        {
            DriveTrainDriveTrainNetworkId = string.Empty;
            ProductArticlesInfo = null;
        }

        /// <summary>
        /// Get or sets the information about the drive train.
        /// </summary>
        public bool DriveTrainVisible
        {
            get { return _driveTrainVisible; }
            set { SetProperty(ref _driveTrainVisible, value, nameof(DriveTrainVisible)); }
        }
        
        public string DriveTrainDriveTrainNetworkId
        {
            get { return _driveTrainDriveTrainNetworkId; }
            set
            {
                // Visibility is updated only when SetProperty reports a change. Setting the same
                // id twice leaves DriveTrainVisible as it is.
                if (SetProperty(ref _driveTrainDriveTrainNetworkId, value, nameof(DriveTrainDriveTrainNetworkId)))
                {
                    DriveTrainVisible = !string.IsNullOrEmpty(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the product numbers are visible.
        /// </summary>
        public bool ProductNumbersVisible
        {
            get { return _productNumbersVisible; }
            set { SetProperty(ref _productNumbersVisible, value, nameof(ProductNumbersVisible)); }
        }
        
        /// <summary>
        /// Derived from ProductArticlesInfo and has no setter or change notification of its own in
        /// this class. It is null when no info is set.
        /// </summary>
        public string ProductNumbers => _productArticlesInfo?.ProductNumbers;
        
        public ProductArticlesInformation ProductArticlesInfo
        {
            get { return _productArticlesInfo; }
            set
            {
                // A null info or one with null or empty ProductNumbers hides the product numbers.
                if (SetProperty(ref _productArticlesInfo, value, nameof(ProductArticlesInfo)))
                {
                    ProductNumbersVisible = !string.IsNullOrEmpty(value?.ProductNumbers);
                }
            } 
        }

        /// <summary>
        /// Get or sets the product family.
        /// </summary>
        public string ProductFamily
        {
            get { return _productFamily; }
            set { SetProperty(ref _productFamily, value, nameof(ProductFamily)); }
        }

        /// <summary>
        /// Gets or sets the link to the downloadable datasheet.
        /// </summary>
        public IDownloadableDatasheet DownloadableDatasheetLink
        {
            get { return _downloadableDatasheetLink; }
            set { SetProperty(ref _downloadableDatasheetLink, value, nameof(DownloadableDatasheetLink)); }
        }

        /// <summary>
        /// Called when the view is not visible anymore.
        /// </summary>
        public void Deinitialize()
        {
            // Detaches before stopping the controller so no further change event reaches this view
            // model.
            _controller.ProductArticlesInformationChanged -= OnProductArticlesInformationChanged;
            _controller.Deinitialize();
            DriveTrainDriveTrainNetworkId = string.Empty;
        }

        /// <summary>
        /// Called when the view is shown.
        /// </summary>
        public void Initialize()
        {
            // Attaches before the controller's Initialize, so information published while it
            // starts is already received.
            _controller.ProductArticlesInformationChanged += OnProductArticlesInformationChanged;
            _controller.Initialize();
        }
    }
}
