/*
 * Shows a DC 24 V network's name, its required load and peak currents, its supplying power supply
 * and its error state, and offers a command that creates a connected power supply. All values are
 * computed in UpdateProperties and stored in backing fields whose setters raise a change only when
 * the text differs. The view model subscribes to the network's ObjectChanged event, so each change
 * on the network recomputes everything. The Network setter moves that subscription when Refresh
 * switches to a network with a different Id, and Reset removes it. A change to a device connected
 * to the network also triggers a refresh.
 */
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Properties
{
    /// <summary>
    /// ViewModel for the properties of a DC 24 V configuration.
    /// </summary>
    internal class Dc24VoltNetworkPropertiesViewModel : InformationBaseViewModel
    {
        #region Fields / Backing fields

        private string _errorStatus;
        private string _errorText;
        /// <summary>
        /// Current network. The ObjectChanged handler is attached to whichever object this field
        /// holds and must be detached before the field is replaced or cleared.
        /// </summary>
        private Network _network;
        private string _networkName;
        private string _powerSupplyName;
        private string _requiredLoadCurrent;
        private string _requiredPeakCurrent;

        #endregion

        #region Constructor

        public Dc24VoltNetworkPropertiesViewModel(ConfiguratorCore configuratorCore, Network network)
            :base(configuratorCore, string.Empty)
        {
            _network = network;
            // Subscribing before the first UpdateProperties keeps the displayed values current
            // when the network changes later.
            _network.ObjectChanged += _network_ObjectChanged;

            CreatePowerSupplyCommand = new DelegateCommand(OnCreatePowerSupplyExecute, OnCreatePowerSupplyCanExecute);

            UpdateProperties();
        }

        #endregion

        #region Public methods / properties

        public DelegateCommand CreatePowerSupplyCommand { get; }

        public string ErrorStatus
        {
            get
            {
                return _errorStatus;
            }
            set
            {
                // The comparison goes through EqualsAllowNull, called on value even when it is
                // null; a change is raised only when it reports a difference.
                if (value.EqualsAllowNull(_errorStatus))
                {
                    return;
                }

                _errorStatus = value;
                RaisePropertyChanged(nameof(ErrorStatus));
            }
        }

        public string ErrorText
        {
            get
            {
                return _errorText;
            }
            set
            {
                if (value.EqualsAllowNull(_errorText))
                {
                    return;
                }

                _errorText = value;
                RaisePropertyChanged(nameof(ErrorText));
            }
        }

        private Network Network
        {
            get { return _network; }
            set
            {
                // The handler is removed from the old network first, so that network no longer
                // triggers updates here.
                _network.ObjectChanged -= _network_ObjectChanged;

                _network = value;

                // A null network is stored without subscribing or updating.
                if (null != _network)
                {
                    _network.ObjectChanged += _network_ObjectChanged;
                    UpdateProperties();
                }
            }
        }

        public string NetworkName
        {
            get { return _networkName; }
            set
            {
                if (value == _networkName)
                {
                    return;
                }

                _networkName = value;
                RaisePropertyChanged(nameof(NetworkName));
            }
        }

        public string PowerSupplyName
        {
            get { return _powerSupplyName; }
            set
            {
                if (value == _powerSupplyName)
                {
                    return;
                }

                _powerSupplyName = value;
                RaisePropertyChanged(nameof(PowerSupplyName));
            }
        }

        public string RequiredLoadCurrent
        {
            get
            {
                return _requiredLoadCurrent;
            }
            set
            {
                if (value == _requiredLoadCurrent)
                {
                    return;
                }

                _requiredLoadCurrent = value;
                RaisePropertyChanged(nameof(RequiredLoadCurrent));
            }
        }

        public string RequiredPeakCurrent
        {
            get
            {
                return _requiredPeakCurrent;
            }
            set
            {
                if (value == _requiredPeakCurrent)
                {
                    return;
                }

                _requiredPeakCurrent = value;
                RaisePropertyChanged(nameof(RequiredPeakCurrent));
            }
        }

        #endregion

        #region Private methods

        void _network_ObjectChanged(object sender, Cyravex.ComponentModel.ObjectChangedEventArgs e)
        {
            UpdateProperties();
        }

        private bool OnCreatePowerSupplyCanExecute()
        {
            // Re-evaluated at the end of each UpdateProperties, so the command's availability
            // follows network changes.
            return Dc24VoltConfiguratorHelper.CanCreateConnectedPowerSupply(this.ConfiguratorCore, this.Network);
        }

        private void OnCreatePowerSupplyExecute()
        {
            Dc24VoltConfiguratorHelper.CreateConnectedPowerSupply(this.ConfiguratorCore, this.Network);
        }

        /// <inheritdoc />
        public override bool IsIdentifiableStillInGraph()
        {
            if (Network == null)
            {
                return false;
            }

            return ConfiguratorCore.SolutionGraph.ExistsIdentifiable(Network);
        }

        /// <inheritdoc />
        public override void Refresh(object newObject)
        {
            base.Refresh(newObject);
            Network network = newObject as Network;

            if (null != network && network.Id != Network.Id)
            {
                Network = network;
            }

            UpdateProperties();
        }

        /// <inheritdoc />
        public override void RefreshIfSameObject(object newObject)
        {
            Network network = newObject as Network;

            // A change to this network itself causes a full refresh.
            if (null != network && network.Id == Network.Id)
            {
                Refresh(network);
            }

            Device device = newObject as Device;

            // A change to any device in the network's connected device list also refreshes the
            // network's values.
            if (null != device && NetworkHelper.GetConnectedDevices(ConfiguratorCore.SolutionGraph, Network).Contains(device))
            {
                Refresh(Network);
            }
        }

        /// <inheritdoc />
        public override void Reset()
        {
            base.Reset();

            // The handler is removed after the base reset and the field is cleared, so network
            // events no longer reach this instance.
            _network.ObjectChanged -= _network_ObjectChanged;
            _network = null;
        }

        private void UpdatePoweredProperty()
        {
            // The error status is read from the network's property bag; a value that is not a
            // string shows as null.
            ErrorStatus = _network.GetProperty("Dc24VoltNetworkErrorStatus") as string;
            ErrorText = Dc24VoltNetworkHelper.GetDc24VoltNetworkErrorText(_network);
        }

        private void UpdateProperties()
        {
            var networkTypeText = ConfiguratorCore.LocaleText.GetText(Network.NetworkType);
            // Combines the name with the localized network type text, so a network "Net 1" shows
            // as "Net 1 (" followed by that text and ")".
            NetworkName = Network.Name + " (" + networkTypeText + ")";

            var peakCurrent = ConfiguratorCore.Dc24VoltCalculationService.GetCurrentConsumptionMax(ConfiguratorCore.SolutionGraph, Network);
            var loadCurrent = ConfiguratorCore.Dc24VoltCalculationService.GetCurrentConsumption(ConfiguratorCore.SolutionGraph, Network);
   
            var culture = ConfiguratorCore.LocaleAppComponent.CurrentCulture;

            // Both currents use one decimal in the current culture, so a load current of 3.24
            // shows as "3.2 A".
            RequiredLoadCurrent = string.Format(culture, "{0:F1} A", loadCurrent);
            RequiredPeakCurrent = string.Format(culture, "{0:F1} A", peakCurrent);

            var powerSupply = Dc24VoltNetworkInterfaceHelper.GetSupplyingPowerSupplyDevice(ConfiguratorCore.ProductService, ConfiguratorCore.SolutionGraph, Network);

            // When no supplying power supply is found, PowerSupplyName keeps its previous text and
            // is not cleared.
            if (null != powerSupply)
            {
                PowerSupplyName = Dc24VoltConfiguratorHelper.CreatePowerSupplyNameWithDeviceType(ConfiguratorCore, powerSupply);
            }

            UpdatePoweredProperty();
            // The command's availability is queried last, once all values reflect the current
            // network.
            CreatePowerSupplyCommand.RaiseCanExecuteChanged();
        }
        #endregion
    }
}
