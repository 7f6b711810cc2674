/*
 * Specialises the configurator state for DC 24 V networks. It narrows the supported network types
 * to the DC 24 V types, which restricts every query and region update inherited from the base
 * state. It also swaps in DC-specific property view models and takes placement data from the
 * device's Dc24VoltProperties. Opening a device shows the PSU assistant for power supplies or an
 * infeed settings popup for devices that support detailed calculation.
 */
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Views;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant;
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Base.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Properties;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Configurator;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Core
{
    internal class Dc24VoltConfiguratorState : ConfiguratorCoreState
    {
        #region Konstruktoren

        /// <summary>
        /// Fixes the configurator type to Dc24Volt and the placement location to the DC 24 V net
        /// view. The presenter is kept for power supply property views and for opening the
        /// assistant.
        /// </summary>
        public Dc24VoltConfiguratorState(IPsuAssistantPresenter psuAssistantPresenter) : base(ConfiguratorTypes.Dc24Volt, GlobalConstants.PlacementLocations.Dc24VoltNetview)
        {
            _psuAssistantPresenter = psuAssistantPresenter;
        }

        #endregion

        #region Eigenschaften (Properties)

        /// <summary>
        /// Replacing the base logical and physical list changes every filter in
        /// ConfiguratorCoreState.
        /// </summary>
        protected override IEnumerable<string> SupportedNetworkTypes
        {
            get { return NetworkTypes.Dc24VoltTypes; }
        }

        #endregion

        #region Methoden (Methods)

        /// <summary>
        /// The power supply check goes through the calculation service. Only power supplies receive
        /// the PSU assistant presenter.
        /// </summary>
        public override InformationBaseViewModel CreateDevicePropertiesViewModel(ConfiguratorCore configuratorCore, Device device)
        {
            if (IsPowerSupply(configuratorCore, device))
            {
                return new PowerSupplyPropertiesViewModel(configuratorCore, device, _psuAssistantPresenter);
            }
            else
            {
                return new Dc24VoltDevicePropertiesViewModel(configuratorCore, device);
            }
        }

        public override InformationBaseViewModel CreateNetworkInterfacePropertiesViewModel(ConfiguratorCore configuratorCore, NetworkInterface networkInterface)
        {
            return new Dc24VoltNetworkInterfacePropertiesViewModel(configuratorCore, networkInterface);
        }

        public override InformationBaseViewModel CreateNetworkPropertiesViewModel(ConfiguratorCore configuratorCore, Network network)
        {
            return new Dc24VoltNetworkPropertiesViewModel(configuratorCore, network);
        }

        /// <summary>
        /// Connected means a DC 24 V connection exists and has a network. A null connection gives
        /// false through the null-conditional operator.
        /// </summary>
        public override bool GetConnectionStatus(NetworkInterfaceViewModel networkInterfaceViewModel)
        {
            return networkInterfaceViewModel.Dc24VoltConnection?.Network != null;
        }

        /// <summary>
        /// Serves as the placement callback that the base state passes to the placement service.
        /// </summary>
        public override NetworkPlacement GetNetworkProperties(Device device)
        {
            return device.Dc24VoltProperties;
        }

        private static bool IsPowerSupply(ConfiguratorCore core, Device device)
        {
            return core.Dc24VoltCalculationService.IsPowerSupply(core.SolutionGraph, device);
        }

        /// <summary>
        /// Power supplies, recognised here by Dc24VoltNetworkHelper, open the assistant modally in
        /// network configurator mode. Other devices get the infeed popup only when detailed
        /// calculation is supported, otherwise nothing opens. A null PopupService also shows
        /// nothing.
        /// </summary>
        public override void OpenConfigurator(ConfiguratorCore core, Device device)
        {
            if (Dc24VoltNetworkHelper.IsPowerSupply(device))
            {
                _psuAssistantPresenter.OpenModal(device, AssistantMode.NetworkConfigurator);
            }
            else if (core.Dc24VoltCalculationService.SupportsDetailedCalculation(device))
            {
                var vm = new InfeedSettingsPopupViewModel(core, device);
                core.PopupService?.ShowModal<InfeedSettingsPopupView>(vm);
            }
        }

        #endregion

        #region Felder

        /// <summary>
        /// Set once in the constructor and shared by the property view models and OpenConfigurator.
        /// </summary>
        private readonly IPsuAssistantPresenter _psuAssistantPresenter;

        #endregion
    }
}
