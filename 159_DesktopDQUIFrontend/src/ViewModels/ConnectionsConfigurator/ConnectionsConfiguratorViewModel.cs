using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.Frontend;
using Desktop.DQ.UI.Backend.ControllerContext.Factories;
using Desktop.DQ.UI.Backend.Controllers.ConnectionsConfigurator;
using Desktop.DQ.UI.Backend.Interfaces;
using Desktop.DQ.UI.Backend.Models;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Globalization;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Siemens.Sizer.UnitHandling.Ids;
using Shared.Common.ApplicationServices.General.SS_GetImageId;

namespace Desktop.DQ.UI.Frontend.ViewModels.ConnectionsConfigurator;

/// <summary>
/// Is used for the <see cref="DriveCliqConfigurationWindow" />.
/// Reads parameters for a DriveCliq-Connection from the user through the
/// user interface, checks parameter validity and provides resulting copmonents.
/// </summary>
public sealed class ConnectionsConfiguratorViewModel : BindableBase, IViewModel, IConnectionConfiguratorMediator
{
    #region Fields

    private readonly ConnectionsConfiguratorController _controller;
    private readonly ISizerGlobalization _sizerGlobalization;

    private ProductsResultViewModel _productsDataContext;
    private LengthCheckViewModel _lengthCheckDataContext;

    #endregion


    #region Properties

    /// <summary>
    /// The <see cref="DriveCliqConnection" /> for which to select aggregates and which is used to predefine
    /// the settings by a previous configuration.
    /// </summary>
    public DriveCliqConnection Connection { get; }

    /// <summary>
    /// Infos about whether all required cables are currently selected.
    /// </summary>
    public bool AllCablesSelected => CablesSelector.AreCablesSelected();

    /// <summary>
    /// Gets the port selection view model.
    /// </summary>
    public DevicePortSelectorViewModel DevicePortSelector { get; private set; }

    /// <summary>
    /// Gets the cable configurator controller for the Configurator View.
    /// </summary>
    public CableConfiguratorController CableConfiguratorController { get; private set; }

    /// <summary>
    /// Gets the cable configurator view model for the Configurator View.
    /// </summary>
    public CableConfiguratorViewModel CableConfigurator { get; private set; }

    /// <summary>
    /// Gets the cable selector controller view model for the Configurator View.
    /// </summary>
    public CablesSelectorController CablesSelectorController { get; private set; }

    /// <summary>
    /// Gets the cable selector view model for the Configurator View.
    /// </summary>
    public CablesSelectorViewModel CablesSelector { get; private set; }

    #endregion

    #region Events

    /// <summary>
    /// Occurs whenever the result model changed.
    /// </summary>
    public event EventHandler ResultChanged;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ConnectionsConfiguratorViewModel" /> class.
    /// </summary>
    /// <param name="driveCliqDbAdapter">The database adapter.</param>
    /// <param name="getImageId">
    /// Used to get the image from the server.
    /// </param>
    /// <param name="sizerGlobalization">
    /// The Sizer globalization.
    /// </param>
    /// <param name="getCableByConfigControllerStrategyFactory">
    /// The strategy-based factory for selecting cables.
    /// </param>
    /// <param name="cableProvider">The provider for cable models.</param>
    /// <param name="topologyData">The data representation of the Drive-CLiQ topology.</param>
    /// <param name="currentDriveCliqConnection">The current Drive-CLiQ Connection.</param>
    public ConnectionsConfiguratorViewModel(
        IDBAdapterForDriveCliq driveCliqDbAdapter,
        ISS_GetImageId getImageId,
        Common.Infrastructure.Globalization.ISizerDesktopGlobalization sizerGlobalization,
        IGetDQCableByConfigControllerStrategyFactory getCableByConfigControllerStrategyFactory,
        ICableProvider cableProvider,
        DQTopologyData topologyData,
        DriveCliqConnection currentDriveCliqConnection)
    {
        // Kept unchanged so the sub view models and the selector data all start from the same
        // earlier configuration.
        Connection = currentDriveCliqConnection;

        // A null topology yields empty endpoint and connection lists, so the selectors start with
        // nothing to offer instead of failing.
        var portSelector = new DevicePortSelectorController(new DevicePortSelectorData(
            topologyData?.Endpoints ?? [], topologyData?.Connections ?? [], currentDriveCliqConnection));
        DevicePortSelector = new DevicePortSelectorViewModel(portSelector, sizerGlobalization, currentDriveCliqConnection);

        CableConfiguratorController = new CableConfiguratorController(
            driveCliqDbAdapter, topologyData?.Endpoints ?? [], sizerGlobalization, getImageId);
        // Port state and endpoint data are read once here; SelectedDeviceChanged refreshes both
        // later, after the user picks devices.
        CableConfigurator = new CableConfiguratorViewModel(CableConfiguratorController,
            DevicePortSelector.ArePortsSelected, GetEndpointConfigurationData(), currentDriveCliqConnection);

        CablesSelectorController = new CablesSelectorController(
            driveCliqDbAdapter, getCableByConfigControllerStrategyFactory, cableProvider,
            topologyData?.Endpoints ?? [], topologyData?.Connections ?? [], currentDriveCliqConnection);
        CablesSelector = new CablesSelectorViewModel(sizerGlobalization, CablesSelectorController,
            DevicePortSelector.ArePortsSelected, currentDriveCliqConnection, GetEndpointConfigurationData());

        ProductsDataContext = new ProductsResultViewModel();

        // Shares the accessory list of the cables selector controller, so result products and
        // accessory order numbers come from the same list.
        _controller = new ConnectionsConfiguratorController(
            getImageId, CablesSelectorController.DriveCliqAccessories);

        _sizerGlobalization = sizerGlobalization;
    }

    #endregion

    #region Implemented Interfaces

    #region IViewModel

    /// <summary>
    /// Does the initialization of the controller and view model.
    /// </summary>
    public void Initialize()
    {
        // Mediators must be set before the children initialize, because their initialization may
        // already call Notify on this object.
        DevicePortSelector.SetMediator(this);
        CableConfigurator.SetMediator(this);
        CablesSelector.SetMediator(this);
        ProductsDataContext.SetMediator(this);

        // The controller is initialized before the children, so its data is ready when their first
        // notifications arrive.
        _controller.Initialize();

        DevicePortSelector.Initialize();
        CableConfigurator.Initialize();
        CablesSelector.Initialize();

        // Pushes the initial port state into the cable configurator and selector once everything
        // is wired, as if the user had just picked devices.
        SelectedDeviceChanged();
    }

    public void Deinitialize()
    {
        _controller.Deinitialize();

        DevicePortSelector.Deinitialize();
        CableConfigurator.Deinitialize();
        CablesSelector.Deinitialize();
    }

    #endregion

    #endregion

    #region Properties

    #region ViewModels Exposed to View

    /// <summary>
    /// Controls sub view model for the product results.
    /// </summary>
    public ProductsResultViewModel ProductsDataContext
    {
        get => _productsDataContext;
        set => SetProperty(ref _productsDataContext, value);
    }

    /// <summary>
    /// Controls sub view model for the length check.
    /// </summary>
    public LengthCheckViewModel LengthCheckDataContext
    {
        get => _lengthCheckDataContext;
        set => SetProperty(ref _lengthCheckDataContext, value);
    }

    #endregion ViewModels Exposed to View

    #endregion

    #region Methods

    /// <summary>
    /// Gets the order number for a specific <see cref="DriveCliqAccessoryType" />.
    /// </summary>
    /// <param name="accessoryType">The type of accessory to get the order number for.</param>
    /// <returns>The order number as string.</returns>
    public string GetOrderNumberOfAccessory(DriveCliqAccessoryType accessoryType)
    {
        // When no accessory of this type exists, a null order number is passed on to AddHyphens.
        return ArticleWithQuantity.AddHyphens(CablesSelectorController.DriveCliqAccessories
            .FirstOrDefault(x => x.Type == accessoryType)?.OrderNumber);
    }

    #endregion

    #region IConnectionConfiguratorMediator

    /// <summary>
    /// Is called whenever something changed in a sub view model.
    /// </summary>
    /// <param name="sender">The sender that called this method.</param>
    /// <param name="type">The type of information that has changed.</param>
    public void Notify(object sender, ConfigurationSelectionType type)
    {
        // Any other selection type is ignored on purpose and raises no ResultChanged.
        switch (type)
        {
            case ConfigurationSelectionType.PortSelection:
                SelectedDeviceChanged();
                break;

            case ConfigurationSelectionType.CableConfiguration:
                CableConfigurationChanged();
                break;

            case ConfigurationSelectionType.CableSelection:
                SelectedCableChanged();
                break;
        }
    }

    /// <summary>
    /// Products are rebuilt before the length check, and ResultChanged is raised once here in
    /// addition to the raise inside UpdateLengthCheckData.
    /// </summary>
    private void SelectedCableChanged()
    {
        UpdateResultProducts();
        UpdateLengthCheckData();

        ResultChanged?.Invoke(this, EventArgs.Empty);
    }

    private void CableConfigurationChanged()
    {
        // The selector keeps its own copy of the chosen option, so it is copied over before the
        // selector recomputes its cable choices.
        CablesSelector.SelectedCableConfigurationOption = CableConfigurator.SelectedCableConfigurationOption;
        CablesSelector.CableConfigurationOptionChanged();
    }

    private void SelectedDeviceChanged()
    {
        // Both children get fresh endpoint data each time, because device and port choices decide
        // which configurations and cables are valid.
        CableConfigurator.ArePortsSelected = DevicePortSelector.ArePortsSelected;
        CableConfigurator.EndpointConfigurationData = GetEndpointConfigurationData();

        CablesSelector.ArePortsSelected = DevicePortSelector.ArePortsSelected;
        CablesSelector.EndpointConfigurationData = GetEndpointConfigurationData();
        // Runs before the branch, so the basic cable input length is refreshed even when the ports
        // are not complete.
        CablesSelector.UpdateBasicCableInputLength();
        if (DevicePortSelector.ArePortsSelected)
        {
            // The device Ids are read only inside this branch, because the selected devices may be
            // null when the ports are incomplete.
            CableConfigurator.ModuleEndId = DevicePortSelector.SelectedModuleEndDevice.Id as string;
            CableConfigurator.MotorEndId = DevicePortSelector.SelectedMotorEndDevice.Id as string;

            CableConfigurator.UpdateConfigurationOptions();
            CablesSelector.RaiseCableConfigurationsHaveChanged();
        }
        else
        {
            // Without complete ports the results are cleared and the configuration is set back to
            // Basic, so no stale cables remain.
            CablesSelector.ResetResults();
            CableConfigurator.SelectedCableConfigurationOption = CableConfigurationOptions.Basic;
        }
    }

    /// <summary>
    /// A new object is built on every call, and any missing device or port gives null values rather
    /// than an exception.
    /// </summary>
    private EndpointConfigurationData GetEndpointConfigurationData()
    {
        return new EndpointConfigurationData
        {
            ModuleEndDeviceId = DevicePortSelector.SelectedModuleEndDevice?.Id as string,
            ModuleEndPort = PortConverter.ToPort(DevicePortSelector.SelectedModuleEndPort?.Id as string),
            MotorEndDeviceId = DevicePortSelector.SelectedMotorEndDevice?.Id as string,
            MotorEndPort = PortConverter.ToPort(DevicePortSelector.SelectedMotorEndPort?.Id as string),
        };
    }

    private void UpdateResultProducts()
    {
        var cables = new CableSelectionData
        {
            ConnectorsConfiguration = CablesSelector.GetConnectorsConfiguration(),

            BasicCableOrderNumber = CablesSelector.SelectedBasicCable?.OrderNumber,
            IsBasicCableBundled = CablesSelector.SelectedBasicCable?.IsBundled ?? false,

            FirstExtensionCableOrderNumber = CablesSelector.SelectedFirstExtensionCable?.OrderNumber,

            SecondExtensionCableOrderNumber = CablesSelector.SelectedSecondExtensionCable?.OrderNumber,
        };

        // Materialized before clearing, so the bound collection is emptied and refilled only once
        // the new results are complete.
        var results = _controller.CreateResultProducts(cables).ToArray();

        ProductsDataContext.ResultProducts.Clear();
        ProductsDataContext.ResultProducts.AddRange(results);
    }

    private void UpdateLengthCheckData()
    {
        // A missing cable counts as length 0 and not trailable, so the check still runs with
        // partial selections.
        var lengthCheckResultModel = ConnectionsConfiguratorController.GetLengthCheckResult(
            CablesSelector.SelectedBasicCable?.Length?.DomainValue?.Value ?? 0,
            CablesSelector.SelectedBasicCable?.IsTrailable ?? false,
            CablesSelector.SelectedFirstExtensionCable?.Length?.DomainValue?.Value ?? 0,
            CablesSelector.SelectedFirstExtensionCable?.IsTrailable ?? false,
            CablesSelector.SelectedSecondExtensionCable?.Length?.DomainValue?.Value ?? 0,
            CablesSelector.SelectedSecondExtensionCable?.IsTrailable ?? false,
            CablesSelector.GetConnectorsConfiguration());

        // When there is no cabinet wall crossing length, the first extension length is shown in
        // that place instead.
        var crossingCabinetWallLength = lengthCheckResultModel.CabinetWallCrossingLength?.Value ??
                                        lengthCheckResultModel.FirstExtensionLength?.Value;

        // The basic cable defaults to 0 while the other lengths stay null, so only the basic cable
        // row always shows a value.
        LengthCheckDataContext = new LengthCheckViewModel(_sizerGlobalization,
            GetNumericOutputValue(
                CablesSelector.SelectedBasicCable?.Length?.DomainValue?.Value,
                0d),
            GetNumericOutputValue(crossingCabinetWallLength),
            CablesSelector.SelectedFirstExtensionCable?.Length,
            GetNumericOutputValue(lengthCheckResultModel.SecondExtensionLength?.Value),
            CablesSelector.SelectedSecondExtensionCable?.Length,
            GetNumericOutputValue(lengthCheckResultModel.EffectiveLength.Value),
            GetNumericOutputValue(100d),
            lengthCheckResultModel.ValidationResult);

        ResultChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Same as the base class helper, but static, because this class derives from BindableBase and
    /// not from that base class.
    /// </summary>
    private static NumericOutputValue GetNumericOutputValue(double? value, double? defaultValue = null)
    {
        if ((value ?? defaultValue) is not { } resultValue)
        {
            return null;
        }

        return new NumericOutputValue(resultValue, 2, UnitGroupId.Length);
    }
    #endregion
}
