/*
 * Lets the user pick an antenna in a modal popup from the "Antennas" sub-catalog of the
 * "NetworkSecurity" catalog, and returns the chosen catalog result or null. ChooseAntenna builds
 * catalog meta data with CreateCatalogMetaInfos and hands it, with the services, to the catalog
 * presenter factory. It then wraps the presenter in a popup view model and shows it modally. The
 * meta data carries accessory input options read from the configuration graph, and FilterCatalog
 * as the business filter. FilterCatalog keeps only items whose order number is listed for the
 * current component in one of three lookup tables and, for railway applications, only items that
 * report a railway property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Windows.Prism.Views;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Messaging;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;
using Cyravex.Business.SelectionTool.Constants;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.ViewModels.BaseViewModels;

internal static class AntennaCatalog
{
    #region Fields + Properties + Events

    private const string Antenna = "Antennas";

    /// <summary>
    /// Keys under which graph option values reach the catalog as accessory input options.
    /// </summary>
    private const string NetworkComponentOptionName = "NetworkComponentMlfb";

    private const string RailwayApplicationOptionName = "RailwayApplication";

    #endregion Fields + Properties + Events

    #region Methods + Commands

    public static CatalogResult ChooseAntenna(ServiceWrapperBase services, IDialogService dialogService,
        IAppSettings appSettings,
        IGraph model, Cyravex.Text.ITextProvider<string> textProvider, ICommercialService commercialService,
        ITechnicalCompareService technicalCompareService, IMessenger messenger, ISolutionGraph solutionGraph,
        IStateMachineClientBusiness stateMachineClientBusiness, IGroupService groupService,
        ICatalogInfosService catalogInfosService, IAccessoryTypeService accessoryTypeService,
        IStatisticsService statisticsService, IUserSelectionService userSelectionService,
        IChangeTrackingService changeTrackingService, IInfoWaitingPopUpService waitingPopUpService,
        IDeviceFactoryService deviceFactoryService, IConfigurationWizardService configurationWizardService)
    {
        // The lambda calls FilterCatalog, which reads the graph when the filter runs, so the
        // filter follows the configuration as it is at that moment and not at this call.
        var catalogMetaInfos = CreateCatalogMetaInfos(services, c => FilterCatalog(c, model, services.ProductService), model);

        // Null means the antenna sub-catalog could not be obtained, and no popup is shown.
        if (catalogMetaInfos == null)
        {
            return null;
        }

        var catalogPresenter = CatalogPresenterFactory.GetCatalogPresenter(catalogMetaInfos, dialogService,
            services.PopupService, services.ProductService, services.TextAppComponent,
            services.LocaleAppComponent, appSettings, textProvider, commercialService, technicalCompareService,
            messenger, solutionGraph, stateMachineClientBusiness, groupService, catalogInfosService,
            accessoryTypeService, statisticsService, userSelectionService, changeTrackingService,
            waitingPopUpService, deviceFactoryService, configurationWizardService);

        var selectionPopupViewModel = new Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.PopupServiceWrapperViewModel(
            "TelecontrolConfigurator.AntennaChooserPopup.Name", catalogPresenter, services.TextAppComponent);

        // With no popup service this yields null, and the check below then returns null just as
        // for a cancelled dialog.
        var catalogPopupResult = services.PopupService?.ShowModal<PopupServiceWrapperView>(selectionPopupViewModel);

        // Any close state other than Ok discards the selection, and so does a missing popup
        // result.
        if (catalogPopupResult?.ResultState is not Cyravex.Windows.Prism.Popup.PopupCloseStates.Ok)
        {
            return null;
        }

        var resultCatalogResult = selectionPopupViewModel.CatalogResult;
        return resultCatalogResult;
    }

    private static CatalogMetaInfos CreateCatalogMetaInfos(ServiceWrapperBase serviceWrapper,
        Func<IEnumerable<ICatalogItem>, IEnumerable<ICatalogItem>> filterFunc,
        IGraph model)
    {
        var catalog = GetCatalog(serviceWrapper.ProductService);

        if (catalog is null)
        {
            return null;
        }

        // Only options that have a value are added, so the list can be empty.
        var networkComponentOption = TelecontrolConfiguratorStructureHelper.GetNetworkComponentOption(model);

        var accessoriesInputOptions = new List<KeyValuePair<string, object>>();

        if (networkComponentOption.HasValue)
        {
            accessoriesInputOptions.Add(new KeyValuePair<string, object>(
                NetworkComponentOptionName, networkComponentOption.Value));
        }

        var rtuTypeOption = TelecontrolConfiguratorStructureHelper.GetRtuTypeOption(model);

        if (rtuTypeOption.HasValue)
        {
            // The RTU type uses the same key as the network component, so when both have values
            // the list holds two entries with that key.
            accessoriesInputOptions.Add(new KeyValuePair<string, object>(
                NetworkComponentOptionName, rtuTypeOption.Value));
        }

        // Unlike the two options above, the railway option is passed only when it is visible as
        // well as set.
        var railwayApplicationOption = TelecontrolConfiguratorStructureHelper.GetRailwayApplicationOption(model);

        if (railwayApplicationOption.IsVisibleAndHasValue())
        {
            accessoriesInputOptions.Add(new KeyValuePair<string, object>(
                RailwayApplicationOptionName, railwayApplicationOption.Value));
        }

        // The filter is stored here and not applied; it travels to the presenter as
        // BusinessFilter, together with add mode and accessories turned on.
        return new CatalogMetaInfos
        {
            NavigationBar = CatalogConstants.NavigationBars.BreadCrumb,
            Catalog = catalog,
            EditMode = CatalogConstants.EditModes.Add,
            WithAccessories = true,
            BusinessFilter = filterFunc,
            AccessoriesInputOptions = accessoriesInputOptions
        };
    }

    public static ICatalog GetCatalog(IProductService productService) => productService.GetCatalog("NetworkSecurity").GetSubCatalog(Antenna);

    /// <summary>
    /// Resolves one component value and checks three tables in a fixed order: network components,
    /// then communication processors, then compact RTUs. The first table that contains the value
    /// decides the allowed order numbers. For example, a value listed only in CompactRtusToAntenna
    /// fails the first two lookups and uses the third list. A value found in none of the tables
    /// yields an empty result, so the catalog then offers no antennas.
    /// </summary>
    public static IEnumerable<CatalogItem> FilterCatalog(IEnumerable<ICatalogItem> catalogItems, IGraph model, IProductService productService)
    {
        var networkComponentOption = GetComponentOptionValue(model);
        var railwayApplication = GetRailwayApplication(model);

        if (Constants.Constants.NetworkComponentToAntenna.TryGetValue(networkComponentOption, out var antennaList))
        {
            return GetFilteredCatalogItems(catalogItems, antennaList, railwayApplication, productService);
        }

        if (Constants.Constants.CommunicationProcessorsToAntenna.TryGetValue(networkComponentOption, out antennaList))
        {
            return GetFilteredCatalogItems(catalogItems, antennaList, railwayApplication, productService);
        }

        if (Constants.Constants.CompactRtusToAntenna.TryGetValue(networkComponentOption, out antennaList))
        {
            return GetFilteredCatalogItems(catalogItems, antennaList, railwayApplication, productService);
        }

        return Enumerable.Empty<CatalogItem>();
    }

    /// <summary>
    /// Falls back from the network component option to the telecontrol component option and then to
    /// the RTU type option, moving on whenever the current option is hidden or unset. The RTU type
    /// value is returned even when that option is also hidden or unset.
    /// </summary>
    private static string GetComponentOptionValue(IGraph model)
    {
        var option = TelecontrolConfiguratorStructureHelper.GetNetworkComponentOption(model);

        if (!option.IsVisibleAndHasValue())
        {
            option = TelecontrolConfiguratorStructureHelper.GetTelecontrolComponentOption(model);
        }

        if (!option.IsVisibleAndHasValue())
        {
            option = TelecontrolConfiguratorStructureHelper.GetRtuTypeOption(model);
        }

        return option.Value;
    }

    private static IEnumerable<CatalogItem> GetFilteredCatalogItems(IEnumerable<ICatalogItem> catalogItems, IEnumerable<string> antennas, bool railwayApplication, IProductService productService)
    {
        // ToList runs the filter at once, so the product property lookups in
        // MatchesRailwayRequirement happen during this call. The result holds the Item of each
        // entry that is kept.
        return catalogItems.Where(c => antennas.Contains(c.Mlfb))
            .Where(c => MatchesRailwayRequirement(c, railwayApplication, productService))
            .Select(c => c.Item)
            .ToList();
    }

    /// <summary>
    /// Without a railway application every item passes. Otherwise two product properties of the
    /// item's order number are read, and the item passes when either one is true.
    /// </summary>
    private static bool MatchesRailwayRequirement(ICatalogItem catalogItem, bool railwayApplication, IProductService productService)
    {
        if (!railwayApplication)
        {
            return true;
        }

        var hasRailway = productService.GetPropertyValueById(catalogItem.Mlfb, "PMD_ACH475_001_000", true).AsBool();
        var hasRailwayAlternative = productService.GetPropertyValueById(catalogItem.Mlfb, "PMD_ABQ750_001_000", true).AsBool();

        return hasRailway | hasRailwayAlternative;
    }

    /// <summary>
    /// True only when the railway option is visible, has a value, and that value is true.
    /// </summary>
    private static bool GetRailwayApplication(IGraph model)
    {
        var option = TelecontrolConfiguratorStructureHelper.GetRailwayApplicationOption(model);
        return option.IsVisibleAndHasValue() && option.Value;
    }

    #endregion Methods + Commands
}
