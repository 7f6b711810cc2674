/*
 * Builds the IWlan configurator model. CreatePages adds a device page, an accessory page and an
 * empty overview page under the root, each with its option and list nodes. The constructor also
 * hands the base class the triggered actions that react to option changes and the article actions
 * for the device and accessory pages. Both are supplied as iterator sequences, so the action
 * objects are created only when those sequences are enumerated.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator.ArticleActions;
using Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator.TriggeredActions;
using Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator.TriggeredActions.AntennaSelector;
using Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator.TriggeredActions.AntennaSelector.Visibility;
using Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator.TriggeredActions.DeviceSelector;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator;

internal class IwlanConfiguratorFactory : IwlanConfiguratorFactoryBase
{
    public IwlanConfiguratorFactory(ServiceWrapper serviceWrapper, IStateMachineClientBusiness stateMachineClientBusiness)
        : base(serviceWrapper, stateMachineClientBusiness)
    {
        // Because both methods are iterators, each enumeration creates fresh action objects, and
        // ModelInitializer is read at enumeration time rather than in this constructor.
        TriggeredActions = GetTriggeredActions(serviceWrapper);
        ArticleActions = GetArticleActions(serviceWrapper);
    }

    /// <summary>
    /// Name of the root node passed to the base class.
    /// </summary>
    protected override string RootNodeName => "IwlanConfigurator";

    protected override void CreatePages(IGraph model, UserSelectionConfiguratorComposition root)
    {
        // The pages are added to root in this order.
        CreateDevicePage(model, root);
        CreateAccessoryPage(model, root);
        CreateOverviewPage(model, root);
    }

    private static IEnumerable<IArticleAction> GetArticleActions(ServiceWrapper serviceWrapper)
    {
        // DevicePageArticles needs the service wrapper; AccessoryArticles takes no arguments.
        yield return new DevicePageArticles(serviceWrapper);
        yield return new AccessoryArticles();
    }

    /// <summary>
    /// This is an instance method because every action receives ModelInitializer from the base. The
    /// groups are device-page warnings, antenna selector setup with the visibility of its
    /// cable-length options, device selector and accessory page setup, and handlers for SFP and
    /// mounting-kit changes.
    /// </summary>
    private IEnumerable<ITriggeredAction> GetTriggeredActions(ServiceWrapper serviceWrapper)
    {
        yield return new SetInterfaceAndAntennaCount(serviceWrapper, ModelInitializer);
        yield return new AntennaEnable(serviceWrapper, ModelInitializer);
        yield return new KeyPlugWarning(serviceWrapper, ModelInitializer);
        yield return new AntennaConnectionCountWarning(serviceWrapper, ModelInitializer);

        yield return new InitializeAntennaSelectorValues(serviceWrapper, ModelInitializer);
        yield return new CabinetBushingChanged(serviceWrapper, ModelInitializer);
        yield return new CableLengthBushingAntennaVisible(serviceWrapper, ModelInitializer);
        yield return new CableLengthClientAntennaVisible(serviceWrapper, ModelInitializer);
        yield return new CableLengthClientBushingVisible(serviceWrapper, ModelInitializer);
        yield return new CableLengthClientLpVisible(serviceWrapper, ModelInitializer);
        yield return new CableLengthSsdLpVisible(serviceWrapper, ModelInitializer);
        yield return new CableLengthLpAntennaVisible(serviceWrapper, ModelInitializer);

        yield return new InitializeDeviceSelectorValues(serviceWrapper, ModelInitializer);
        yield return new InitializeAccessoryPage(serviceWrapper, ModelInitializer);

        yield return new SfpDeviceOptionsChanged(serviceWrapper, ModelInitializer);
        yield return new MontageKitOptionChanged(serviceWrapper, ModelInitializer);
    }

    private void CreateDevicePage(IGraph model, UserSelectionConfiguratorComposition root)
    {
        // The two warning flags sit directly on the page. Interface, device, accessory, SFP and
        // mounting-kit options sit one level down, in the DeviceComposition child.
        var page = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "DevicePage", root);

        //optionen die sich direkt an der Seite befinden
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "AntennaConnectionCountWarning", page, ModelInitializer);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "KeyPlugWarning", page, ModelInitializer);

        //Listen und Optionen auf der Seite
        var deviceComposition = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "DeviceComposition", page);
        UserSelectionConfiguratorCompositionHelper.AddList(model, "InterfaceList", deviceComposition, ModelInitializer);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Device", deviceComposition, ModelInitializer);
        UserSelectionConfiguratorCompositionHelper.AddList(model, "AccessoryList", deviceComposition, ModelInitializer);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SfpPortsCount", deviceComposition, ModelInitializer);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SfpPortFirst", deviceComposition, ModelInitializer);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SfpPortSecond", deviceComposition, ModelInitializer);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "MontageKit", deviceComposition, ModelInitializer);
    }

    private void CreateAccessoryPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
        // Holds one info text option and six article lists, all placed directly on the page.
        var page = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "AccessoryPage", root);

        //optionen die sich direkt an der Seite befinden
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "TopologyInfoText", page, ModelInitializer);

        //Listen und Optionen auf der Seite
        UserSelectionConfiguratorCompositionHelper.AddList(model, "CableList", page, ModelInitializer);
        UserSelectionConfiguratorCompositionHelper.AddList(model, "SmallPartList", page, ModelInitializer);
        UserSelectionConfiguratorCompositionHelper.AddList(model, "PowerSupplyList", page, ModelInitializer);
        UserSelectionConfiguratorCompositionHelper.AddList(model, "RcoaxAccessoryList", page, ModelInitializer);
        UserSelectionConfiguratorCompositionHelper.AddList(model, "SfpAccessoryList", page, ModelInitializer);
        UserSelectionConfiguratorCompositionHelper.AddList(model, "PlugsList", page, ModelInitializer);
    }

    /// <summary>
    /// Adds only an empty composition; it can be static because it needs no ModelInitializer.
    /// </summary>
    protected static void CreateOverviewPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
        UserSelectionConfiguratorCompositionHelper.AddComposition(model, "OverviewPage", root);
    }
}
