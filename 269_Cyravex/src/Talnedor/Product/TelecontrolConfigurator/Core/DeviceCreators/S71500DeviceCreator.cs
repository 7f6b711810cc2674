/*
 * Builds the result devices for a configuration with a selected network component, using fixed
 * device types rather than DeviceType. CreateObligatoryDevicesWithArticles checks protocol,
 * network type and the component option, then creates one Tim device with the selected component
 * as its article. CreateNetworkComponents creates a RemoteNetworksDevice for each antenna-cable or
 * antenna row. Both read ResultCalculator.CurrentModel and write through factories into
 * ResultCalculator.ResultSolutionGraph.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.DeviceCreators;

internal class S71500DeviceCreator : DeviceCreator
{
    private readonly ResultCalculatorBase _resultCalculator;

    public S71500DeviceCreator(ResultCalculatorBase resultCalculator)
        : base(resultCalculator)
    {
        _resultCalculator = resultCalculator;
    }

    public override void CreateObligatoryDevicesWithArticles(BackgroundWorker worker)
    {
        // The checks run in this order, and the first failure adds its single error and returns.
        // Cancellation is checked afterwards, so validation errors are still recorded.
        if (string.IsNullOrEmpty(Protocol))
        {
            ResultCalculator.ErrorMessages.Add(Constants.Constants.ErrorMessages.NoProtocolAvailable);
            return;
        }

        if (string.IsNullOrEmpty(NetworkType))
        {
            ResultCalculator.ErrorMessages.Add(Constants.Constants.ErrorMessages.NoNetworkTypeAvailable);
            return;
        }

        var networkComponentOption =
            TelecontrolConfiguratorStructureHelper.GetTelecontrolComponentOption(ResultCalculator.CurrentModel);

        if (!networkComponentOption.Visible || !networkComponentOption.HasValue)
        {
            ResultCalculator.ErrorMessages.Add(Constants.Constants.ErrorMessages.NoNetworkComponentForCp);
            return;
        }

        if (worker.CancellationPending)
        {
            return;
        }

        // The device type is always Tim here, and no antenna accessory is added to the article.
        var factory = _resultCalculator.ServiceWrapper.DeviceFactoryService.GetFactory("Tim",
            ResultCalculator.ResultSolutionGraph);
        CreateDevice(factory, "Tim");

        var component = networkComponentOption.Value;
        CreateArticle(factory, component);
    }

    public override void CreateNetworkComponents(BackgroundWorker worker)
    {
        if (worker.CancellationPending)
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

        // An antenna-cable list takes precedence over the antenna list. With neither, an empty
        // list is passed on.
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

        // The lambda fixes the device type for every row. The last argument is false, as in
        // S400DeviceCreator and unlike S71200DeviceCreator.
        CreateArticleRowsDevices(networkItemsList,
            component => CreateComponent(component, "RemoteNetworksDevice"), false);
    }

    /// <summary>
    /// Resolves a factory for the given device type, then creates the device first and its article
    /// from the row's article number after it.
    /// </summary>
    private Device CreateComponent(string component, string deviceTypeId)
    {
        var factory =
            _resultCalculator.ServiceWrapper.DeviceFactoryService.GetFactory(deviceTypeId, ResultCalculator.ResultSolutionGraph);
        var device = CreateDevice(factory, deviceTypeId);
        CreateArticle(factory, component);

        return device;
    }
}
