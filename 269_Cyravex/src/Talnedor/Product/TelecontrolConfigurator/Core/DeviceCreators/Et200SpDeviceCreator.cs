/*
 * Builds the ET200SP configuration. It first validates protocol, network type, the telecontrol
 * component and, unless the component is the TIM article, the bus adapter. Then it creates the
 * main device with a fixed CPU article and its default accessories. The component goes either on a
 * separate Tim device or on the main device with the bus adapter as its accessory. Finally a
 * localized warning naming the component and the CPU is added to the calculator's WarningMessages.
 * Network components always become RemoteNetworksDevice devices, so the base antenna loop attaches
 * the antennas to them directly.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.DeviceCreators
{
    internal class Et200SpDeviceCreator : DeviceCreator
    {
        private readonly ResultCalculatorBase _resultCalculator;

        public Et200SpDeviceCreator(ResultCalculatorBase resultCalculator)
            : base(resultCalculator)
        {
            _resultCalculator = resultCalculator;
        }

        /// <summary>
        /// The device type is fixed here, unlike the other creators that derive it from the
        /// article. Because RemoteNetworksDevice accepts antennas directly, no extra
        /// NetworkSecurity devices are made per antenna.
        /// </summary>
        private Device CreateComponent(string component)
        {
            IDeviceFactory networkComponentDeviceFactory = _resultCalculator.ServiceWrapper.DeviceFactoryService.GetFactory(
                "RemoteNetworksDevice", ResultCalculator.ResultSolutionGraph);
            var device = CreateDevice(networkComponentDeviceFactory, "RemoteNetworksDevice");

            CreateArticle(networkComponentDeviceFactory, component);
            return device;
        }

        public override void CreateNetworkComponents(BackgroundWorker worker)
        {
            if (worker.CancellationPending)
                return;

            // A hidden network components page means no network component or antenna devices are
            // created.
            var networkComponentsPage = TelecontrolConfiguratorStructureHelper.GetPage(ResultCalculator.CurrentModel, "NetworkComponents");
            if (!networkComponentsPage.Visible)
                return;

            List<UserSelectionConfiguratorListElement> articleRows = new List<UserSelectionConfiguratorListElement>();

            var networkComponentAntennaItemsList = TelecontrolConfiguratorStructureHelper.GetNetworkComponentAntennaItemsList(ResultCalculator.CurrentModel);
            var antennaCableListOption = TelecontrolConfiguratorStructureHelper.GetAntennaCableListOption(ResultCalculator.CurrentModel);

            // The antenna cable list takes precedence. With neither list present the loop receives
            // no rows.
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
            // Protocol and NetworkType are the strings read by the base constructor. Either one
            // empty stops creation with its own error key.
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

            // The component must be both visible and set. Either gap is reported with the same
            // error key.
            if (!componentOption.Visible || !componentOption.HasValue)
            {
                ResultCalculator.ErrorMessages.Add("TelecontrolConfigurator.ErrorMessage.NoNetworkComponentForCp");
                return;
            }

            var busAdapterOption = TelecontrolConfiguratorStructureHelper.GetBusAdapterOption(ResultCalculator.CurrentModel);

            // Only check bus adapter if the component is not the TIM
            if (!componentOption.ValueIsEqualTo("6GK7543-1MX00-0XE0") && !busAdapterOption.IsVisibleAndHasValue())
            {
                ResultCalculator.ErrorMessages.Add("TelecontrolConfigurator.ErrorMessage.NoBusAdapterOptionAvailable");
                return;
            }

            // Cancellation is honoured only after all checks and before anything is created.
            if (worker.CancellationPending)
                return;

            var mainDeviceFactory = _resultCalculator.ServiceWrapper.DeviceFactoryService.GetFactory(DeviceType, ResultCalculator.ResultSolutionGraph);
            CreateDevice(mainDeviceFactory, DeviceType);

            // The article number is a non-empty constant, so CreateArticle goes through AddArticle
            // rather than returning null. The property marks this CPU as created automatically.
            var cpu = CreateArticle(mainDeviceFactory, "6ES7510-1DK03-0AB0");
            cpu.AddProperty("CpuAutomaticallyCreatedByTelecontrolAssistent", true);

            // Default accessories are added right after the CPU, before the component article is
            // built.
            mainDeviceFactory.AddDefaultAccessories(cpu);

            // The returned article is used for the warning text, whichever device it was placed
            // on.
            var componentArticle = BuildArticle(componentOption, mainDeviceFactory, busAdapterOption);
            // Add warning to result page

            var cpuWarning = _resultCalculator.ServiceWrapper.TextAppComponent.GetText("Telecontrol.Warning.Et200SpCpu");
            var component = GetArticleText(componentArticle.Mlfb);
            var cpuArticle = GetArticleText(cpu.Mlfb);

            // The component text is passed as the first format argument and the CPU text as the
            // second.
            var warningTextEt200SpCpu = string.Format(cpuWarning, component, cpuArticle);
            _resultCalculator.WarningMessages.Add(warningTextEt200SpCpu);
        }

        private Article BuildArticle(UserSelectionConfiguratorOptionalString componentOption, IDeviceFactory deviceFactory, UserSelectionConfiguratorOptionalString busAdapterOption)
        {
            Article networkComponent;
            // For this article number a separate Tim device is created and the component goes
            // there without a bus adapter. For any other component, the article goes on the main
            // factory with the bus adapter value as its single accessory.
            if (componentOption.ValueIsEqualTo("6GK7543-1MX00-0XE0"))
            {
                var timeDeviceFactory = _resultCalculator.ServiceWrapper.DeviceFactoryService.GetFactory("Tim", ResultCalculator.ResultSolutionGraph);
                CreateDevice(timeDeviceFactory, "Tim");
                networkComponent = CreateArticle(timeDeviceFactory, componentOption.Value);
            }
            else
            {
                networkComponent = CreateArticle(deviceFactory, componentOption.Value);
                deviceFactory.AddAccessories(networkComponent, new[] { busAdapterOption.Value });
            }

            return networkComponent;
        }

        private string GetArticleText(string mlfb)
        {
            // The article text is looked up in the current UI culture.
            return _resultCalculator.ServiceWrapper.ProductService.GetArticleText(mlfb, _resultCalculator.ServiceWrapper.LocaleAppComponent.CurrentCulture, null);
        }
    }
}
