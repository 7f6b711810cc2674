/*
 * Builds the result devices and articles for a configuration whose network component option is
 * selected in the current model. CreateObligatoryDevicesWithArticles turns the selected component
 * option into one device and article. CreateNetworkComponents turns the ordered antenna-cable or
 * antenna rows into further devices through CreateComponent. Both read
 * ResultCalculator.CurrentModel, write into ResultCalculator.ResultSolutionGraph through factories
 * from the shared device factory service, and stop early when the worker asks for cancellation.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.DeviceCreators;

internal class S400DeviceCreator : DeviceCreator
{
    private readonly ResultCalculatorBase _resultCalculator;

    public S400DeviceCreator(ResultCalculatorBase resultCalculator)
        : base(resultCalculator)
    {
        _resultCalculator = resultCalculator;
    }

    /// <summary>
    /// Returns null and creates nothing when the base class finds no device type for the article
    /// number. Otherwise the device type picks the factory, and the article number becomes the
    /// device's article.
    /// </summary>
    private Device? CreateComponent(string networkComponent)
    {
        var productcode = GetNetworkComponentDeviceType(networkComponent);

        if (string.IsNullOrEmpty(productcode))
        {
            return null;
        }

        var factory = _resultCalculator.ServiceWrapper.DeviceFactoryService.GetFactory(productcode,
            ResultCalculator.ResultSolutionGraph);
        var device = CreateDevice(factory, productcode);
        CreateArticle(factory, networkComponent);

        return device;
    }

    public override void CreateNetworkComponents(BackgroundWorker worker)
    {
        if (worker.CancellationPending)
        {
            return;
        }

        // With no network type there are no network component rows, so the method returns without
        // adding an error.
        if (string.IsNullOrEmpty(NetworkType))
        {
            return;
        }

        var networkComponentsPage = TelecontrolConfiguratorStructureHelper.GetPage(ResultCalculator.CurrentModel,
            "NetworkComponents");

        if (!networkComponentsPage.Visible)
        {
            return;
        }

        var networkItemsList = new List<UserSelectionConfiguratorListElement>();
        
        var antennaList = TelecontrolConfiguratorStructureHelper.GetNetworkComponentAntennaItemsList(
            ResultCalculator.CurrentModel);

        var antennaCableList =
            TelecontrolConfiguratorStructureHelper.GetAntennaCableListOption(ResultCalculator.CurrentModel);

        // Antenna-cable rows take precedence, and the antenna list is used only when no
        // antenna-cable list exists. If neither exists, an empty list is passed on.
        if (antennaCableList != null)
        {
            networkItemsList.AddRange(
                UserSelectionConfiguratorListHelper.GetOrderedChildren(ResultCalculator.CurrentModel, antennaCableList));
        }
        else if (antennaList != null)
        {
            networkItemsList.AddRange(
                UserSelectionConfiguratorListHelper.GetOrderedChildren(ResultCalculator.CurrentModel, antennaList));
        }

        CreateArticleRowsDevices(networkItemsList, CreateComponent, false);
    }

    public override void CreateObligatoryDevicesWithArticles(BackgroundWorker worker)
    {
        if (worker.CancellationPending)
        {
            return;
        }

        var networkComponentOption =
            TelecontrolConfiguratorStructureHelper.GetTelecontrolComponentOption(ResultCalculator.CurrentModel);

        // A hidden or empty component option adds NoNetworkComponentForCp and creates no device.
        // Protocol and network type are not checked in this method.
        if (!networkComponentOption.Visible || !networkComponentOption.HasValue)
        {
            ResultCalculator.ErrorMessages.Add(Constants.Constants.ErrorMessages.NoNetworkComponentForCp);
            return;
        }

        // This one article number is built with the Tim device type instead of DeviceType. The
        // early return keeps the general path below from adding a second device.
        if (networkComponentOption.ValueIsEqualTo("6GK7543-1MX00-0XE0"))
        {
            var accessoryFactory = _resultCalculator.ServiceWrapper.DeviceFactoryService.GetFactory("Tim",
                ResultCalculator.ResultSolutionGraph);

            CreateDevice(accessoryFactory, "Tim");

            CreateArticle(accessoryFactory, networkComponentOption.Value);

            return;
        }
        
        var factory = _resultCalculator.ServiceWrapper.DeviceFactoryService.GetFactory(DeviceType,
            ResultCalculator.ResultSolutionGraph);

        CreateDevice(factory, DeviceType);
        CreateArticle(factory, networkComponentOption.Value);
    }
}
