using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Specific.Dc24Volt;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Popups;
using Cyravex.Talnedor.Product.NetworkConfigurator.Views.Commands;
using Microsoft.Practices.Prism.Commands;
using System.Collections.ObjectModel;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Properties;

/// <summary>
/// Property panel for a DC24V power supply device: consumption grid, redundancy module, error
/// state, info text, assistant and consumer auto-connect commands.
/// </summary>
internal class PowerSupplyPropertiesViewModel : InformationBaseViewModel
{
    private PowerSupplyDataGridViewModel _consumptionData;

    private Device _device;

    private readonly IPsuAssistantPresenter _psuAssistantPresenter;

    private string _deviceType;

    private string _errorStatus;

    private string _errorText;

    private bool _hasAutoRedundancy;

    private string infoText;

    private string powerSupplyMlfb;

    private int redundancyModuleCount;

    private string _redundancyModuleMlfb;

    private bool showInfoText;

    /// <summary>
    /// Initializes a new instance of the <see cref="PowerSupplyPropertiesViewModel" /> class.
    /// </summary>
    /// <param name="configuratorCore">The <see cref="ConfiguratorCore"/>.</param>
    /// <param name="device">A <see cref="Device"/> that is of the DC24V type.</param>
    /// <param name="psuAssistantPresenter">The <see cref="IPsuAssistantPresenter"/>.</param>
    public PowerSupplyPropertiesViewModel(ConfiguratorCore configuratorCore, Device device,
        IPsuAssistantPresenter psuAssistantPresenter) : base(configuratorCore, string.Empty)
    {
        _device = device;
        _psuAssistantPresenter = psuAssistantPresenter;
        // The subscription is moved to a new device in Refresh and removed in Reset; without that
        // the old device would keep calling into this view model.
        _device.ObjectChanged += OnDeviceChanged;
        PsuAssistantPopUpCommand = new DelegateCommand(OnPsuAssistantPopUpCommandExecute);
        ConnectConsumersCommand = new AutoConnectCommand(configuratorCore.ProductService);

        // Runs after the commands exist and the device is subscribed, so the first display already
        // holds calculated data.
        LoadPersistentProperties();

        var commands = configuratorCore.PluginRepository.GetCommandsFor(
            global::Cyravex.Plugin.ExtensionPoints.Dc24VPowerSupplyProperties);

        PluginCommands = new ObservableCollection<global::Cyravex.Plugin.PluginCommandPlacement>(commands);
    }

    /// <summary>
    /// Gets the command to automatically connect power supply devices to/from all/selected consumer devices
    /// </summary>
    /// <value>The connect consumers command.</value>
    public AutoConnectCommand ConnectConsumersCommand { get; }

    /// <summary>
    /// Gets the <see cref="AutoConnectCommandParameter"/> to connect all power supplies to all consuming devices.
    /// </summary>
    public AutoConnectCommandParameter AllParameter => CreateConnectCommandParameterFor(ConnectModes.All);

    /// <summary>
    /// Gets the <see cref="AutoConnectCommandParameter"/> to connect all 1 line and apparent power consumers to this power supply.
    /// </summary>
    public AutoConnectCommandParameter Dc24Volt1LParameter => CreateConnectCommandParameterFor(ConnectModes.Dc24Volt1L);

    /// <summary>
    /// Gets the <see cref="AutoConnectCommandParameter"/> to connect all 2 line and apparent power consumers to this power supply.
    /// </summary>
    public AutoConnectCommandParameter Dc24Volt2LParameter => CreateConnectCommandParameterFor(ConnectModes.Dc24Volt2L);

    /// <summary>
    /// Gets the plugin commands.
    /// </summary>
    /// <value>The plugin commands.</value>
    public ObservableCollection<global::Cyravex.Plugin.PluginCommandPlacement> PluginCommands { get; }

    /// <summary>
    /// A new parameter object is built on every property read, so it always carries the current
    /// _device.
    /// </summary>
    private AutoConnectCommandParameter CreateConnectCommandParameterFor(ConnectModes mode) =>
        new AutoConnectCommandParameter(_device, ConfiguratorCore.SolutionGraph, mode);

    /// <summary>
    /// Gets or sets the consumption data.
    /// </summary>
    /// <value>The consumption data.</value>
    public PowerSupplyDataGridViewModel ConsumptionData
    {
        get => _consumptionData;
        set
        {
            _consumptionData = value;
            RaisePropertyChanged("ConsumptionData");
        }
    }

    /// <summary>
    /// Gets or sets the name of the device.
    /// </summary>
    /// <value>The name of the device.</value>
    public string DeviceName
    {
        get => _device.Name;
        set
        {
            if (value == _device.Name)
            {
                return;
            }
            // Whitespace-only names are dropped silently and the old name stays; a null value
            // would throw here.
            if (value.Trim() == string.Empty)
            {
                return; // don't allow empty names
            }

            _device.Name = value;
            RaisePropertyChanged("DeviceName");
        }
    }

    /// <summary>
    /// Gets or sets the type of the device.
    /// </summary>
    /// <value>The type of the device.</value>
    public string DeviceType
    {
        get => _deviceType;
        set
        {
            if (value == _deviceType)
            {
                return;
            }

            _deviceType = value;
            RaisePropertyChanged("DeviceType");
        }
    }

    /// <summary>
    /// Gets the power supply pop up command.
    /// </summary>
    /// <value>The power supply pop up command.</value>
    public DelegateCommand PsuAssistantPopUpCommand { get; private set; }

    /// <summary>
    /// Gets or sets the error status.
    /// </summary>
    /// <value>The error status.</value>
    public string ErrorStatus
    {
        get => _errorStatus;
        set
        {
            // Null-aware comparison because the error status read from the device property can be
            // null.
            if (ObjectExtension.EqualsAllowNull(value, _errorStatus))
            {
                return;
            }

            _errorStatus = value;
            RaisePropertyChanged(nameof(ErrorStatus));
        }
    }

    /// <summary>
    /// Gets or sets the error text.
    /// </summary>
    /// <value>The error text.</value>
    public string ErrorText
    {
        get => _errorText;
        set
        {
            if (ObjectExtension.EqualsAllowNull(value, _errorText))
            {
                return;
            }

            _errorText = value;
            RaisePropertyChanged(nameof(ErrorText));
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance has an parameterized redundancy module.
    /// </summary>
    /// <value><c>true</c> if this instance has redundancy module; otherwise, <c>false</c>.</value>
    public bool HasAutoRedundancy
    {
        get => _hasAutoRedundancy;
        set
        {
            if (value == _hasAutoRedundancy)
            {
                return;
            }

            _hasAutoRedundancy = value;
            RaisePropertyChanged("HasAutoRedundancy");
        }
    }

    public string InfoText
    {
        get => infoText;
        set
        {
            if (value == infoText)
            {
                return;
            }

            infoText = value;
            RaisePropertyChanged(nameof(InfoText));
        }
    }

    public string PowerSupplyMlfb
    {
        get => powerSupplyMlfb;
        set
        {
            if (powerSupplyMlfb == value)
            {
                return;
            }

            powerSupplyMlfb = value;
            RaisePropertyChanged(nameof(PowerSupplyMlfb));
        }
    }

    /// <summary>
    /// Gets the count of the redundancy modules.
    /// </summary>
    /// <value>The count of the redundancy module.</value>
    public int RedundancyModuleCount
    {
        get => redundancyModuleCount;
        private set
        {
            if (value == redundancyModuleCount)
            {
                return;
            }

            redundancyModuleCount = value;
            RaisePropertyChanged("RedundancyModuleCount");
        }
    }

    /// <summary>
    /// Gets the name of the parameterized redundancy module.
    /// </summary>
    /// <value>The name of the redundancy module.</value>
    public string RedundancyModuleMlfb
    {
        get => _redundancyModuleMlfb;
        private set
        {
            if (value == _redundancyModuleMlfb)
            {
                return;
            }

            _redundancyModuleMlfb = value;
            RaisePropertyChanged(nameof(RedundancyModuleMlfb));
        }
    }

    public bool ShowInfoText
    {
        get => showInfoText;
        set
        {
            if (value == showInfoText)
            {
                return;
            }

            showInfoText = value;
            RaisePropertyChanged(nameof(ShowInfoText));
        }
    }

    private bool GetPersistentHasAutoRedundancy()
    {
        var redundancyFlag = _device?.GetProperty("HasAutoRedundancy") as string;

        // A missing or empty flag means false; any other text that is not "True" or "False" makes
        // bool.Parse throw.
        return !string.IsNullOrEmpty(redundancyFlag) && bool.Parse(redundancyFlag);
    }

    /// <summary>
    /// Loads the persistent properties.
    /// </summary>
    public void LoadPersistentProperties()
    {
        // The consumption grid is rebuilt from a fresh calculation on every load rather than
        // updated in place.
        var consumptionData = Dc24VoltUpdatePsPropertiesHelper.CalculateConsumptionData(
            ConfiguratorCore.Dc24VoltCalculationService, ConfiguratorCore.SolutionGraph, _device);
        ConsumptionData = new PowerSupplyDataGridViewModel(ConfiguratorCore.LocaleAppComponent.CurrentCulture,
            consumptionData);

        // The power supply article and type are read before redundancy, errors and info text;
        // those later steps do not depend on them.
        UpdateSelectedPowerSupply();
        UpdateRedundance();
        UpdateErrorStatus();
        UpdateInfoText();
    }

    /// <summary>
    /// Device property changes only refresh errors and redundancy; consumption data and the
    /// selected article wait for the next Refresh.
    /// </summary>
    private void OnDeviceChanged(object? sender, ObjectChangedEventArgs e)
    {
        UpdateErrorStatus();
        UpdateRedundance();
    }

    /// <inheritdoc />
    public override bool IsIdentifiableStillInGraph()
    {
        if (_device == null)
        {
            return false;
        }

        return ConfiguratorCore.SolutionGraph.ExistsIdentifiable(_device);
    }

    private void OnPsuAssistantPopUpCommandExecute()
    {
        _psuAssistantPresenter.OpenModal(_device, AssistantMode.UpdateSelected);
    }

    /// <inheritdoc />
    public override void Refresh(object? newObject)
    {
        base.Refresh(newObject);

        // Resubscribes only when a different device is passed; the same device keeps its single
        // handler, so it is never attached twice.
        if (newObject is Device device && device.Id != _device?.Id)
        {
            if (_device != null)
            {
                _device.ObjectChanged -= OnDeviceChanged;
            }
            _device = device;
            _device.ObjectChanged += OnDeviceChanged;
        }
        LoadPersistentProperties();
        RaisePropertyChanged(nameof(DeviceName));
        ConnectConsumersCommand.RaiseCanExecuteChanged();
    }

    /// <inheritdoc />
    public override void RefreshIfSameObject(object? newObject)
    {
        // Raised before the type check so the connect command state updates for any change,
        // including non-device objects.
        ConnectConsumersCommand.RaiseCanExecuteChanged();
        if (newObject is not Device device)
        {
            return;
        }

        if (device.Id != _device.Id)
        {
            // A change on another device that shares a network with this power supply is treated
            // as a change of this device, since its consumers may have changed.
            if (device.GetNetworks(ConfiguratorCore.SolutionGraph).Any(network =>
                    NetworkHelper.GetConnectedDevices(ConfiguratorCore.SolutionGraph, network).Contains(_device)))
            {
                device = _device;
            }
        }

        // Only placed devices trigger a refresh; an unplaced device leaves the panel as it is.
        if (device.Id == _device.Id && device.Dc24VoltProperties.IsPlaced)
        {
            Refresh(device);
        }
    }

    /// <inheritdoc />
    public override void Reset()
    {
        base.Reset();

        if (_device != null)
        {
            _device.ObjectChanged -= OnDeviceChanged;
        }

        // After Reset, _device is null and the update methods that use it without a null check
        // must not run until Refresh sets a device again.
        _device = null;
    }

    private void UpdateErrorStatus()
    {
        ErrorStatus = _device.GetProperty("Dc24VoltNetworkErrorStatus") as string;
        ErrorText = Dc24VoltNetworkHelper.GetDc24VoltNetworkErrorText(_device);
    }

    private void UpdateInfoText()
    {
        InfoText = _device.DeviceTypeId == "SitopPsu8600" ? TextProvider.GetText("SitopPsu8600.IntoText") : string.Empty;
        ShowInfoText = !string.IsNullOrEmpty(InfoText);
    }

    private void UpdateRedundance()
    {
        HasAutoRedundancy = GetPersistentHasAutoRedundancy();
        if (!HasAutoRedundancy)
        {
            return;
        }

        // Takes the first redundancy accessory on the order; if none is found, the previous Mlfb
        // and count are left unchanged.
        var redundancyArticle = _device.GetArticlesAllWithOrderOnly<Accessory>(ConfiguratorCore.SolutionGraph)
            .FirstOrDefault(Dc24VoltNetworkHelper.IsRedundancyModule);
        // When auto redundancy is off, the old module Mlfb and count are also kept, not cleared.
        if (redundancyArticle == null)
        {
            return;
        }

        RedundancyModuleMlfb = redundancyArticle.Mlfb;
        RedundancyModuleCount = redundancyArticle.ProposedOrderQuantity;
    }

    private void UpdateSelectedPowerSupply()
    {
        if (ConfiguratorCore == null || _device == null)
        {
            return;
        }

        var powerSupplyArticle = Dc24VoltNetworkHelper.GetPowerSupplyArticle(_device, ConfiguratorCore.SolutionGraph);
        // Without a power supply article the previously shown Mlfb stays.
        if (powerSupplyArticle != null)
        {
            PowerSupplyMlfb = powerSupplyArticle.Mlfb;
        }

        DeviceType = _device.DeviceTypeId;
    }
}
