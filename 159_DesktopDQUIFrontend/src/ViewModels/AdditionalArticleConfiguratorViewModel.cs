using System;
using System.ComponentModel;
using System.Linq;
using Desktop.Common.UI.Frontend;
using Desktop.DQ.UI.Backend.Controllers;
using Desktop.DQ.UI.Backend.EnumMappers;
using Desktop.DQ.UI.Backend.Helpers;
using Desktop.DQ.UI.Backend.Models;
using Microsoft.Practices.Prism.Mvvm;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.Infrastructure.Globalization;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqCableByConfig;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqCableOptions;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessory;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessoryOptions;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;
using Siemens.Sizer.Significance;

namespace Desktop.DQ.UI.Frontend.ViewModels
{
    /// <summary>
    /// The <see cref="AdditionalArticleConfiguratorViewModel"/>.
    /// </summary>
    public class AdditionalArticleConfiguratorViewModel : BindableBase, IViewModel, IDisposable
    {
        private AdditionalArticleConfiguratorController _controller;
        private readonly DriveCliqResultProductFactory _resultFactory;
        private readonly string _selectedArticleOrderNumber;

        private string _selectedArticleType;
        private string _selectedModuleEnd;
        private string _selectedMotorEnd;
        private string _selected24VCores;
        private string _selectedTrailingType;
        private string _selectedProduct;
        private double _length;

        private string _resultLength;

        private bool _showOriginalCable;

        private readonly ConnectionTypeEnumMapper _connectionTypeEnumMapper;
        private readonly DriveCliqConnectorEnumMapper _driveCliqConnectorEnumMapper;
        private readonly ProductEnumMapper _productEnumMapper;

        /// <summary>
        /// Gets the available types of connection.
        /// </summary>
        /// <value>
        /// The available types of connection.
        /// </value>
        public BindingList<string> AvailableConnectionTypes { get; private set; }

        /// <summary>
        /// Gets the available module ends.
        /// </summary>
        /// <value>
        /// The available module ends.
        /// </value>
        public BindingList<string> AvailableModuleEnds { get; private set; }

        /// <summary>
        /// Gets the available motor ends.
        /// </summary>
        /// <value>
        /// The available motor ends.
        /// </value>
        public BindingList<string> AvailableMotorEnds { get; private set; }

        /// <summary>
        /// Gets the available 24v cores.
        /// </summary>
        /// <value>
        /// The available 24v cores.
        /// </value>
        public BindingList<string> Available24VCores { get; private set; }

        /// <summary>
        /// Gets the available trailing types.
        /// </summary>
        /// <value>
        /// The available trailing types.
        /// </value>
        public BindingList<string> AvailableTrailingTypes { get; private set; }

        /// <summary>
        /// Gets the available products.
        /// </summary>
        /// <value>
        /// The available products.
        /// </value>
        public BindingList<string> AvailableProducts { get; private set; }

        /// <summary>
        /// Gets the result products.
        /// </summary>
        /// <value>
        /// The result products.
        /// </value>
        public BindingList<DriveCliqResultProduct> ResultProducts { get; set; }

        /// <summary>
        /// Gets the result length.
        /// </summary>
        /// <value>
        /// The result length.
        /// </value>
        public string ResultLength
        {
            get { return _resultLength; }
            set { SetProperty(ref _resultLength, value); }
        }

        /// <summary>
        /// Gets the globalization.
        /// </summary>
        /// <value>
        /// The globalization.
        /// </value>
        public ISizerGlobalization Globalization { get; }

        /// <summary>
        /// Occurs when [result changed].
        /// </summary>
        public event EventHandler ResultChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="AdditionalArticleConfiguratorViewModel" /> class.
        /// </summary>
        /// <param name="getDriveCliqConfigCableService">The required application service to get the configured driveCliq cable.</param>
        /// <param name="getDriveCliqCableOptions">The required application service to get the options of the driveCliq cable based on the configuration</param>
        /// <param name="getDriveCliqAccessory">The required application service to get the configured driveCliq accessory.</param>
        /// <param name="getDriveCliqAccessoryOptions">The required application service to get the options of the driveCliq accessory based on the configuration</param>
        /// <param name="globalization">The globalization.</param>
        /// <param name="resultFactory">The result factory.</param>
        /// <param name="selectedArticleOrderNumber">The order number of the selected article. Is used for know which article should be configured.</param>
        /// <param name="filterLength">The required length given by filter.</param>
        /// <param name="logger">The logger.</param>
        public AdditionalArticleConfiguratorViewModel(ISS_GetDriveCliqCableByConfig getDriveCliqConfigCableService,
            ISS_GetDriveCliqCableOptions getDriveCliqCableOptions,
            ISS_GetDriveCliqAccessory getDriveCliqAccessory,
            ISS_GetDriveCliqAccessoryOptions getDriveCliqAccessoryOptions,
            ISizerGlobalization globalization,
            DriveCliqResultProductFactory resultFactory,
            string selectedArticleOrderNumber,
            SZDouble filterLength,
            ISizerLogger logger)
        {
            _selectedArticleOrderNumber = selectedArticleOrderNumber;
            Globalization = globalization;
            _resultFactory = resultFactory;
            _controller = new AdditionalArticleConfiguratorController(
                getDriveCliqConfigCableService, getDriveCliqCableOptions,
                getDriveCliqAccessory, getDriveCliqAccessoryOptions, logger);

            _connectionTypeEnumMapper = new ConnectionTypeEnumMapper();
            _driveCliqConnectorEnumMapper = new DriveCliqConnectorEnumMapper();
            _productEnumMapper = new ProductEnumMapper();

            // The order of the setters below matters: setting the article type to Cable runs
            // IsArticleTypeCable, which already sets the module and motor ends and Length to 5
            // before the explicit defaults further down.
            AvailableConnectionTypes = new BindingList<string>(_connectionTypeEnumMapper.GetAllUITextId());
            SelectedArticleType = _connectionTypeEnumMapper.GetUITextIdFromEnum(DriveCliqArticleType.Cable);

            AvailableModuleEnds = new BindingList<string>(_driveCliqConnectorEnumMapper.GetTextIdsForModuleEnds());
            SelectedModuleEnd = _driveCliqConnectorEnumMapper.GetUITextIdFromEnum(DriveCliqConnector.RJ45PlugIP20);

            AvailableMotorEnds = new BindingList<string>(_driveCliqConnectorEnumMapper.GetTextIdsForMotorEnds());
            SelectedMotorEnd =
                _driveCliqConnectorEnumMapper.GetUITextIdFromEnum(DriveCliqConnector.M17SpeedConnectPlugIP67);

            Available24VCores = new BindingList<string>
            {
                "ID_DriveCliq24VCores_With",
                "ID_DriveCliq24VCores_Without"
            };
            Selected24VCores = "ID_DriveCliq24VCores_Without";

            AvailableTrailingTypes = new BindingList<string>
            {
                "ID_DriveCliqTrailingTypes_Trailing",
                "ID_DriveCliqTrailingTypes_Fixed"
            };
            SelectedTrailingType = "ID_DriveCliqTrailingTypes_Fixed";

            AvailableProducts = new BindingList<string>(_productEnumMapper.GetAllUITextId());

            // The product defaults to the cabinet bushing (this tree's accessory kinds hold no mechanical
            // silicone). It is only used when the article type is not Cable.
            SelectedProduct = _productEnumMapper.GetUITextIdFromEnum(DriveCliqAccessoryType.CabinetBushing);

            ResultProducts = new BindingList<DriveCliqResultProduct>();

            // The filter length is set last and overrides the 5 that the Cable default put in
            // place.
            Length = filterLength.Value;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is article type custom.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is article type custom; otherwise, <c>false</c>.
        /// </value>
        private bool _isArticleTypeOther;
        public bool IsArticleTypeOther
        {
            get { return _isArticleTypeOther; }
            set { SetProperty(ref _isArticleTypeOther, value); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is article type cable.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is article type cable; otherwise, <c>false</c>.
        /// </value>
        private bool _isArticleTypeBasic;
        public bool IsArticleTypeCable
        {
            get { return _isArticleTypeBasic; }
            set
            {
                SetProperty(ref _isArticleTypeBasic, value);
                // Choosing Cable resets both connector ends and the length to the cable defaults;
                // any other article type keeps the current values.
                if (!value) { return; }
                SelectedModuleEnd = _driveCliqConnectorEnumMapper.GetUITextIdFromEnum(DriveCliqConnector.RJ45PlugIP20);
                SelectedMotorEnd =
                    _driveCliqConnectorEnumMapper.GetUITextIdFromEnum(DriveCliqConnector.M17SpeedConnectPlugIP67);

                // The cable default length is 5, which replaces any length taken from the filter
                // or typed before.
                Length = 5;
            }
        }

        /// <summary>
        /// Gets a value indicating whether 24V cores is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if 24V cores is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool Is24VCoresEnabled
        {
            get
            {
                // An IP67 connector at either end turns 24V cores on. The getter writes
                // Selected24VCores, so each binding read can change the controller's 24V option.
                bool result = _driveCliqConnectorEnumMapper.GetIp67Connectors().Contains(SelectedModuleEnd)
                  || _driveCliqConnectorEnumMapper.GetIp67Connectors().Contains(SelectedMotorEnd);
                if (result)
                {
                    Selected24VCores = "ID_DriveCliq24VCores_With";
                }

                return result;
            }
        }

        /// <summary>
        /// Gets or sets the selected type of the article.
        /// </summary>
        /// <value>
        /// The selected type of the article.
        /// </value>
        public string SelectedArticleType
        {
            get { return _selectedArticleType; }
            set
            {
                // SetProperty returns false when the value is unchanged, so the controller and the
                // readonly flags are only updated on real changes.
                if (!SetProperty(ref _selectedArticleType, value)) { return; }

                _controller.ArticleType = _connectionTypeEnumMapper.GetEnumFromUITextId(_selectedArticleType);
                UpdateReadonlyInputs();
            }
        }

        /// <summary>
        /// Gets or sets the selected module end.
        /// </summary>
        /// <value>
        /// The selected module end.
        /// </value>
        public string SelectedModuleEnd
        {
            get { return _selectedModuleEnd; }
            set
            {
                // Changing a connector end raises a change for Is24VCoresEnabled, whose getter may
                // then force 24V cores on.
                if (!SetProperty(ref _selectedModuleEnd, value)) { return; }

                _controller.ModuleEnd = _driveCliqConnectorEnumMapper.GetEnumFromUITextId(_selectedModuleEnd);
                OnPropertyChanged(nameof(Is24VCoresEnabled));
            }
        }

        /// <summary>
        /// Gets or sets the selected motor end.
        /// </summary>
        /// <value>
        /// The selected motor end.
        /// </value>
        public string SelectedMotorEnd
        {
            get { return _selectedMotorEnd; }
            set
            {
                if (!SetProperty(ref _selectedMotorEnd, value)) { return; }

                _controller.MotorEnd = _driveCliqConnectorEnumMapper.GetEnumFromUITextId(_selectedMotorEnd);
                OnPropertyChanged(nameof(Is24VCoresEnabled));
            }
        }

        /// <summary>
        /// Gets or sets the selected optional 24V cores.
        /// </summary>
        /// <value>
        /// The selected optional 24V cores.
        /// </value>
        public string Selected24VCores
        {
            get { return _selected24VCores; }
            set
            {
                if (!SetProperty(ref _selected24VCores, value)) { return; }
                // Any text id other than the "With" id means no 24V cores.
                _controller.Option24VCores = _selected24VCores.Equals("ID_DriveCliq24VCores_With");
            }
        }

        /// <summary>
        /// Gets or sets the selected optional trailing type.
        /// </summary>
        /// <value>
        /// The selected optional trailing type.
        /// </value>
        public string SelectedTrailingType
        {
            get { return _selectedTrailingType; }
            set
            {
                if (!SetProperty(ref _selectedTrailingType, value)) { return; }
                // Any text id other than the "Trailing" id means fixed laying.
                _controller.IsTrailable = _selectedTrailingType.Equals("ID_DriveCliqTrailingTypes_Trailing");
            }
        }

        /// <summary>
        /// Gets or sets the length.
        /// </summary>
        /// <value>
        /// The length.
        /// </value>
        public double Length
        {
            get { return _length; }
            set
            {
                if (!SetProperty(ref _length, value)) { return; }
                _controller.Length = _length;
            }
        }

        /// <summary>
        /// Gets or sets the selected product.
        /// </summary>
        /// <value>
        /// The selected product.
        /// </value>
        public string SelectedProduct
        {
            get { return _selectedProduct; }
            set
            {
                if (!SetProperty(ref _selectedProduct, value)) { return; }
                _controller.Product = _productEnumMapper.GetEnumFromUITextId(_selectedProduct);
            }
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Initialize()
        {
            // The controller is initialized before the handlers are attached, so any events it
            // raises while initializing do not reach this view model.
            _controller.Initialize();
            _controller.AccessoryResultChanged += OnAccessoryResultChanged;
            _controller.CableResultChanged += OnCableResultChanged;
            _controller.ConfigurationHasBeenUpdated += OnConfigurationHasBeenUpdated;

            // The flag must be set only around SetDefaultConfiguration so that the result events
            // it raises pick the preselected article rather than the first match; later user
            // changes use the first match.
            _showOriginalCable = true;
            _controller.SetDefaultConfiguration(_selectedArticleOrderNumber);
            _showOriginalCable = false;

            // Raised after the flag is cleared so this pass looks up results for the restored
            // configuration in the normal way.
            _controller.RaiseConfigurationHasChanged();
        }

        /// <summary>
        /// Fire if the default configuration is set, to get the original if inserted.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnConfigurationHasBeenUpdated(object sender, EventArgs e)
        {
            // Only the article type goes through its setter, so the controller's type and the
            // readonly flags are updated; the other fields are written directly so their setters
            // do not push values back into the controller that it has just supplied.
            SelectedArticleType = _connectionTypeEnumMapper.GetUITextIdFromEnum(_controller.ArticleType);
            _selectedModuleEnd = _driveCliqConnectorEnumMapper.GetUITextIdFromEnum(_controller.ModuleEnd);
            _selectedMotorEnd = _driveCliqConnectorEnumMapper.GetUITextIdFromEnum(_controller.MotorEnd);
            _selected24VCores =
                _controller.Option24VCores ? "ID_DriveCliq24VCores_With" : "ID_DriveCliq24VCores_Without";
            _selectedTrailingType = _controller.IsTrailable
              ? "ID_DriveCliqTrailingTypes_Trailing" : "ID_DriveCliqTrailingTypes_Fixed";
            _selectedProduct = _productEnumMapper.GetUITextIdFromEnum(_controller.Product);
            _length = _controller.Length;
            // An empty property name tells bindings that every property changed, which refreshes
            // all fields written directly above.
            OnPropertyChanged(string.Empty);
            // Asks the controller for results again once the view model mirrors the restored
            // configuration.
            _controller.RaiseConfigurationHasChanged();
        }

        /// <summary>
        /// Called when [cable result changed] is fired.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnCableResultChanged(object sender, EventArgs e)
        {
            ResultProducts.Clear();
            ResultLength = null;
            // With _showOriginalCable set (only during SetDefaultConfiguration in Initialize), the
            // cable whose order number matches the article being edited is shown; otherwise the
            // first result is taken.
            DriveCliqConfiguratorCableResult result = _showOriginalCable
              ? _controller?.CableResults?.FirstOrDefault(x => x.Cable.OrderNumber.Equals(_selectedArticleOrderNumber))
              : _controller?.CableResults?.FirstOrDefault();

            // Listeners are notified even when no cable matched, so they see the cleared result
            // list and null ResultLength.
            if (result == null) { ResultChanged?.Invoke(this, EventArgs.Empty); return; }

            // Order numbers are stored without hyphens and shown with them; GetOrderNumber removes
            // them again.
            string mlfb = ArticleWithQuantity.AddHyphens(result.Cable.OrderNumber);
            ResultProducts.Add(_resultFactory.Create(mlfb));

            var cableResult = result;
            // Lengths are compared as decimal so that binary double noise does not count as a
            // difference; a result of 5 for a requested 5 shows no extra length.
            if ((decimal)cableResult.Length != (decimal)_controller.Length)
            {
                // Shown only when the delivered cable length differs from the requested one, formatted
                // in the current UI culture, for example a requested 4.2 giving "5".
                ResultLength = ((decimal)cableResult.Length).ToString(Globalization.GetCurrentCulture());
            }

            ResultChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called when [accessory result changed] is fired.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnAccessoryResultChanged(object sender, EventArgs e)
        {
            ResultProducts.Clear();
            ResultLength = null;
            // Same selection rule as for cables: during the default setup the accessory matching
            // the preselected order number is chosen, otherwise the first one.
            DriveCliqConfiguratorResult result = _showOriginalCable
              ? _controller?.AccessoryResults?.FirstOrDefault(x => x.OrderNumber.Equals(_selectedArticleOrderNumber))
              : _controller?.AccessoryResults?.FirstOrDefault();

            if (result == null) { ResultChanged?.Invoke(this, EventArgs.Empty); return; }

            string mlfb = ArticleWithQuantity.AddHyphens(result.OrderNumber);
            ResultProducts.Add(_resultFactory.Create(mlfb));
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Deinitializes this instance.
        /// </summary>
        public void Deinitialize()
        {
            // Handlers are detached before the controller is deinitialized so that nothing it
            // raises while shutting down reaches this view model.
            _controller.AccessoryResultChanged -= OnAccessoryResultChanged;
            _controller.CableResultChanged -= OnCableResultChanged;
            _controller.ConfigurationHasBeenUpdated -= OnConfigurationHasBeenUpdated;
            _controller.Deinitialize();
        }

        /// <summary>
        /// Gets the order number of the preselected Product of the named article as a string.
        /// </summary>
        public string GetOrderNumber()
        {
            // Returns the first result's order number without hyphens; when there is no result the
            // value passed to RemoveHyphens is null.
            string mlfb = ResultProducts?.FirstOrDefault()?.Mlfb;
            return ArticleWithQuantity.RemoveHyphens(mlfb);
        }

        /// <summary>
        /// Gets the length.
        /// </summary>
        /// <returns>The length.</returns>
        public SZDouble GetLength()
        {
            // Returns the stored length, which can be the requested length rather than the actual
            // cable length shown in ResultLength.
            return new SZDouble(_length);
        }

        /// <summary>
        /// Updates the readonly inputs.
        /// </summary>
        private void UpdateReadonlyInputs()
        {
            // Other and Cable are mutually exclusive flags; an article type that is neither clears
            // both.
            IsArticleTypeOther = _controller.ArticleType == DriveCliqArticleType.Accessories;
            IsArticleTypeCable = _controller.ArticleType == DriveCliqArticleType.Cable;
        }

        /// <summary>
        /// Dispose controller.
        /// </summary>
        public void Dispose()
        {
            _controller?.Dispose();
            // Cleared after disposing, so other members that use _controller without a null check
            // will fail if they are called after Dispose.
            _controller = null;
        }
    }
}
