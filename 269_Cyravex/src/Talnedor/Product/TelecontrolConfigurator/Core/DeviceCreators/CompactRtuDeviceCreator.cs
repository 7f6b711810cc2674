/*
 * Turns the user's Compact RTU selections in the configurator model into devices and articles in
 * the result project. CreateObligatoryDevicesWithArticles checks protocol, RTU option, RTU type
 * and network type in that order. It stops with one error key at the first gap. Otherwise it
 * creates the main device and adds the RTU article picked by GetCompactRtuArticleNumber.
 * CreateNetworkComponents collects antenna rows and hands them to the base class's row loop,
 * passing CreateComponent as the callback that builds each network component device.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.DeviceCreators
{
    internal class CompactRtuDeviceCreator : DeviceCreator
    {
        /// <summary>
        /// Holds the same calculator instance that the base constructor stores in ResultCalculator.
        /// </summary>
        private readonly ResultCalculatorBase _resultCalculator;

        public CompactRtuDeviceCreator(ResultCalculatorBase resultCalculator)
            : base(resultCalculator)
        {
            _resultCalculator = resultCalculator;
        }

        private Device CreateComponent(string component)
        {
            // The device type comes from the types the product service allows for the article. If
            // none of the three known types match it is an empty string, and that is passed to
            // GetFactory unchanged.
            string componentDeviceType = GetNetworkComponentDeviceType(component);
            IDeviceFactory networkComponentDeviceFactory = _resultCalculator.ServiceWrapper.DeviceFactoryService.GetFactory(
                componentDeviceType, ResultCalculator.ResultSolutionGraph);
            // The device is created before its article is added through the same factory, and only
            // the device is returned. The base loop then uses it as the host for antennas.
            Device device = CreateDevice(networkComponentDeviceFactory, componentDeviceType);
            CreateArticle(networkComponentDeviceFactory, component);

            return device;
        }

        public override void CreateNetworkComponents(BackgroundWorker worker)
        {
            if (worker.CancellationPending)
                return;

            // When the network components page is hidden, no component or antenna devices are
            // created at all.
            var networkComponentsPage = TelecontrolConfiguratorStructureHelper.GetPage(ResultCalculator.CurrentModel, "NetworkComponents");
            if (!networkComponentsPage.Visible)
                return;

            List<UserSelectionConfiguratorListElement> articleRows = new List<UserSelectionConfiguratorListElement>();

            var networkComponentAntennaItemsList = TelecontrolConfiguratorStructureHelper.GetNetworkComponentAntennaItemsList(ResultCalculator.CurrentModel);
            var antennaCableListOption = TelecontrolConfiguratorStructureHelper.GetAntennaCableListOption(ResultCalculator.CurrentModel);

            // The antenna cable list wins over the network component antenna items list. When both
            // are null, the row list stays empty and the base loop creates nothing.
            if (antennaCableListOption != null)
            {
                articleRows.AddRange(UserSelectionConfiguratorListHelper.GetOrderedChildren(ResultCalculator.CurrentModel, antennaCableListOption));
            }
            else if (networkComponentAntennaItemsList != null)
            {
                articleRows.AddRange(UserSelectionConfiguratorListHelper.GetOrderedChildren(ResultCalculator.CurrentModel, networkComponentAntennaItemsList));
            }

            CreateArticleRowsDevices(articleRows, CreateComponent);
        }

        public override void CreateObligatoryDevicesWithArticles(BackgroundWorker worker)
        {
            // An empty or missing protocol is reported as an error, and nothing is created.
            var useExternalModem = (string.IsNullOrEmpty(Protocol));

            if (useExternalModem)
            {
                ResultCalculator.ErrorMessages.Add("TelecontrolConfigurator.ErrorMessage.NoProtocolAvailable");
                return;
            }

            var rtuOption = TelecontrolConfiguratorStructureHelper.TryGetValueFromOption(
                ResultCalculator.CurrentModel, "System",
                "CompactRtuOption");

            if (string.IsNullOrEmpty(rtuOption))
            {
                ResultCalculator.ErrorMessages.Add("TelecontrolConfigurator.ErrorMessage.NoRtuOptionAvailable");
                return;
            }

            var rtuType = TelecontrolConfiguratorStructureHelper.TryGetValueFromOption(
                ResultCalculator.CurrentModel, "System", "RtuType");

            if (string.IsNullOrEmpty(rtuType))
            {
                ResultCalculator.ErrorMessages.Add("TelecontrolConfigurator.ErrorMessage.NoRtuOptionAvailable");
                return;
            }

            var networkTypeOption = TelecontrolConfiguratorStructureHelper.GetNetworkTypeOption(ResultCalculator.CurrentModel);

            // A hidden network type option passes this check; only a visible option with no value
            // stops creation.
            if (networkTypeOption.Visible && !networkTypeOption.HasValue)
            {
                ResultCalculator.ErrorMessages.Add("TelecontrolConfigurator.ErrorMessage.NoNetworkTypeAvailable");
                return;
            }

            // Cancellation is checked only after validation, so a cancelled run may still have
            // added error messages but never creates devices.
            if (worker.CancellationPending)
                return;

            var mainDeviceFactory = _resultCalculator.ServiceWrapper.DeviceFactoryService.GetFactory(DeviceType, ResultCalculator.ResultSolutionGraph);
            CreateDevice(mainDeviceFactory, DeviceType);

            // This can throw for an unknown RTU option, and by then the main device has already
            // been created.
            var rtuArticle = GetCompactRtuArticleNumber(rtuOption, rtuType);

            CreateArticle(mainDeviceFactory, rtuArticle);
        }

        private string GetCompactRtuArticleNumber(string rtuOption, string rtuType)
        {
            // The RTU option value selects how the article number is found: the router case uses a
            // fixed article, the modem case uses the RTU type value itself as the article number,
            // and any other value throws ArgumentOutOfRangeException.
            switch (rtuOption)
            {
                case "TelecontrolConfigurator.CompactRtuOptions.RtuExternalRouter":
                    return "6NH3112-0BB00-0XX0"; //CP for external router is fix
                case "TelecontrolConfigurator.CompactRtuOptions.RtuInternalModem":
                    return rtuType;
                default:
                    throw new ArgumentOutOfRangeException(nameof(rtuOption), rtuOption, $"Invalid value of RTU option (Value:'{rtuOption}')");
            }
        }
    }
}
