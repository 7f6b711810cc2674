/*
 * Builds the result devices for a configuration with a selected network component. It creates one
 * device and article for the component option, with the first selected antenna attached as an
 * accessory, plus a RemoteNetworksDevice for each antenna-cable or antenna row.
 * CreateObligatoryDevicesWithArticles validates protocol, network type and component option, in
 * that order, before anything is created. GetFirstAntennaMlfb walks the model from the first
 * antenna-cable row to its first antenna. All reads come from ResultCalculator.CurrentModel, and
 * all output goes to ResultCalculator.ResultSolutionGraph.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.DeviceCreators;

internal class S71200DeviceCreator : DeviceCreator
{
    private readonly ResultCalculatorBase _resultCalculator;

    public S71200DeviceCreator(ResultCalculatorBase resultCalculator)
        : base(resultCalculator)
    {
        _resultCalculator = resultCalculator;
    }

    /// <summary>
    /// Every row becomes a device of the fixed type RemoteNetworksDevice, whatever its article
    /// number, and that number becomes the device's article.
    /// </summary>
    private Device CreateComponent(string component)
    {
        var factory =
            _resultCalculator.ServiceWrapper.DeviceFactoryService.GetFactory(
                "RemoteNetworksDevice", ResultCalculator.ResultSolutionGraph);
        var device = CreateDevice(factory, "RemoteNetworksDevice");
        CreateArticle(factory, component);
        return device;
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

        // Antenna-cable rows win over antenna rows. With neither list, an empty row list reaches
        // CreateArticleRowsDevices.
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

        CreateArticleRowsDevices(networkItemsList, CreateComponent, true);
    }

    public override void CreateObligatoryDevicesWithArticles(BackgroundWorker worker)
    {
        // Each failed check adds exactly one error and stops, so one call reports at most one of
        // the three errors.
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

        // Cancellation is checked only after validation, so a cancelled run still records a
        // validation error.
        if (worker.CancellationPending)
        {
            return;
        }

        var factory = _resultCalculator.ServiceWrapper.DeviceFactoryService.GetFactory(DeviceType,
            ResultCalculator.ResultSolutionGraph);
        CreateDevice(factory, DeviceType);

        // The returned article is kept so the antenna can be added to it as an accessory.
        var article = CreateArticle(factory, networkComponentOption.Value);

        var antennaMlfb = GetFirstAntennaMlfb();

        // An empty or null article number, as when no antenna is selected, leaves the article
        // without accessories.
        if (!string.IsNullOrEmpty(antennaMlfb))
        {
            factory.AddAccessories(article, [antennaMlfb]);
        }
    }

    /// <summary>
    /// Follows only the first ordered antenna-cable row and that row's first ordered antenna. For
    /// example, with two cable rows and three antennas under the first, the result is the
    /// article-number option value of that first antenna. Returns an empty string when the first
    /// row has no antennas.
    /// </summary>
    private string? GetFirstAntennaMlfb()
    {
        var antennaCable =
            TelecontrolConfiguratorStructureHelper.GetAntennaCableListOption(ResultCalculator.CurrentModel);

        var antennaCableItem =
            UserSelectionConfiguratorListHelper.GetOrderedChildren(ResultCalculator.CurrentModel, antennaCable)
                .FirstOrDefault();

        var antennas =
            TelecontrolConfiguratorStructureHelper.GetAntennaItemAntennasList(ResultCalculator.CurrentModel,
                antennaCableItem);

        var antennaList = UserSelectionConfiguratorListHelper
            .GetOrderedChildren(ResultCalculator.CurrentModel, antennas).ToList();
            
        if (antennaList.Count > 0)
        {
            return ((UserSelectionConfiguratorOptionalValue<string>)TelecontrolConfiguratorStructureHelper
                .GetAntennaItemAntennasMlfbOption(ResultCalculator.CurrentModel,
                    antennaList.FirstOrDefault())).Value;
        }

        return string.Empty;
    }
}
