/*
 * Builds the S7-300 configuration. It validates protocol, network type and the telecontrol
 * component, then creates either a lone Tim device or an S7_300 device carrying the component
 * article. Network components and their antennas go through the shared base row loop.
 * CreateComponent derives each component's device type from the article's allowed device types.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;
using System.Collections.Generic;
using System.ComponentModel;
using Cyravex.Business.SelectionTool.Services;


namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.DeviceCreators
{
    internal class S300DeviceCreator : DeviceCreator
    {
        private readonly ResultCalculatorBase _resultCalculator;

        public S300DeviceCreator(ResultCalculatorBase resultCalculator)
            : base(resultCalculator)
        {
            _resultCalculator = resultCalculator;
        }

        private Device CreateComponent(string component)
        {
            // An article that matches none of the known device types gives an empty type string,
            // which is passed to GetFactory and CreateDevice unchanged.
            string componentDeviceType = GetNetworkComponentDeviceType(component);
            IDeviceFactory networkComponentDeviceFactory = _resultCalculator.ServiceWrapper.DeviceFactoryService.GetFactory(
                componentDeviceType, ResultCalculator.ResultSolutionGraph);
            Device device = CreateDevice(networkComponentDeviceFactory, componentDeviceType);
            // The article is added through the factory that just created the device, and only the
            // device is returned for the antennas to use.
            CreateArticle(networkComponentDeviceFactory, component);

            return device;
        }

        public override void CreateNetworkComponents(BackgroundWorker worker)
        {
            if (worker.CancellationPending)
                return;

            var networkComponentsPage = TelecontrolConfiguratorStructureHelper.GetPage(ResultCalculator.CurrentModel, "NetworkComponents");
            if (!networkComponentsPage.Visible)
                return;

            List<UserSelectionConfiguratorListElement> articleRows = new List<UserSelectionConfiguratorListElement>();

            var networkComponentAntennaItemsList = TelecontrolConfiguratorStructureHelper.GetNetworkComponentAntennaItemsList(ResultCalculator.CurrentModel);
            var antennaCableListOption = TelecontrolConfiguratorStructureHelper.GetAntennaCableListOption(ResultCalculator.CurrentModel);

            // Rows come from the antenna cable list if present, otherwise from the network
            // component antenna items list.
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
            // Each failed check adds one error key and returns before any device is created.
            if (string.IsNullOrEmpty(Protocol))
            {
                ResultCalculator.ErrorMessages.Add("TelecontrolConfigurator.ErrorMessage.NoProtocolAvailable");
                return;
            }

            if (string.IsNullOrEmpty(NetworkType))
            {
                ResultCalculator.ErrorMessages.Add("TelecontrolConfigurator.ErrorMessage.NoNetworkTypeAvailable");
                return;
            }

            var componentOption = TelecontrolConfiguratorStructureHelper.GetTelecontrolComponentOption(ResultCalculator.CurrentModel);

            // A hidden option counts as missing, just like a visible option without a value.
            if (!componentOption.Visible || !componentOption.HasValue)
            {
                ResultCalculator.ErrorMessages.Add("TelecontrolConfigurator.ErrorMessage.NoNetworkComponentForCp");
                return;
            }

            // Cancellation is checked after validation and before creation.
            if (worker.CancellationPending)
                return;

            // For this component article only a Tim device with that article is created, and the
            // method returns without creating any S7_300 device.
            if (componentOption.ValueIsEqualTo("6GK7543-1MX00-0XE0"))
            {
                var timeDeviceFactory = _resultCalculator.ServiceWrapper.DeviceFactoryService.GetFactory("Tim", ResultCalculator.ResultSolutionGraph);
                CreateDevice(timeDeviceFactory, "Tim");
                CreateArticle(timeDeviceFactory, componentOption.Value);
                return;
            }

            // The factory and device type are the literal "S7_300" rather than the DeviceType
            // property.
            var mainDeviceFactory = _resultCalculator.ServiceWrapper.DeviceFactoryService.GetFactory("S7_300", ResultCalculator.ResultSolutionGraph);
            CreateDevice(mainDeviceFactory, "S7_300");

            CreateArticle(mainDeviceFactory, componentOption.Value);
        }
    }
}
