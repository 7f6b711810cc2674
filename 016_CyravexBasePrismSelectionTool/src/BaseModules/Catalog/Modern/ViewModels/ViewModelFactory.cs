/*
 * Maps a catalog item to the view model that presents it. The class is chosen from the item's
 * CatalogItemType string and, for folders, from its Id. The single static method takes every
 * service any of those view models may need and forwards to each constructor the subset it
 * accepts, so callers hand over one full set and never pick a class themselves. Most branches
 * share one argument list; a few add the group and catalog-info services or a trailing flag, and
 * the two configurator branches cast the item to a plugin type. An unknown type string ends in an
 * exception rather than a fallback view model.
 */
using System;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Filters;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.Plugin.Catalog;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Services;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels
{
    /// <summary>
    /// The class holds no state, so calls are independent. Each successful call builds a new view
    /// model, and nothing is reused between calls for the same item.
    /// </summary>
    internal static class ViewModelFactory
    {
        /// <summary>
        /// Only catalogItem and metaInfos are checked for null; the services are forwarded as
        /// given, so a null service surfaces only in a constructor that uses it. groupService and
        /// catalogInfosService reach only the DeviceFamilies, Filter and CatalogInfo branches and
        /// are ignored for every other type.
        /// </summary>
        public static CatalogItemViewModel GetInstance(
            ICatalogItem catalogItem,
            CatalogMetaInfos metaInfos,
            IDialogService dialogService,
            IPopupService popupService,
            IProductService productService,
            ITextAppComponent textAppComponent,
            ILocaleAppComponent localeAppComponent,
            IAppSettings appSettings,
            ITextProvider<string> textProvider,
            IMessenger messenger,
            ISolutionGraph solutionGraph,
            IStateMachineClientBusiness stateMachineClientBusiness,
            ICommercialService commercialService,
            ITechnicalCompareService technicalCompareService,
            IGroupService groupService,
            ICatalogInfosService catalogInfosService,
            IAccessoryTypeService accessoryTypeService,
            IStatisticsService statisticsService,
            IUserSelectionService userSelectionService,
            IChangeTrackingService changeTrackingService,
            IInfoWaitingPopUpService waitingPopUpService,
            IDeviceFactoryService deviceFactoryService)
        {
            // These checks run before the switch, so a null item throws ArgumentNullException
            // rather than failing on the CatalogItemType read below.
            ArgumentNullException.ThrowIfNull(catalogItem, nameof(catalogItem));
            ArgumentNullException.ThrowIfNull(metaInfos, nameof(metaInfos));
            // The switch compares strings exactly and case-sensitively, so "article" or "Article "
            // does not match "Article" and falls through to the exception. A null CatalogItemType
            // also reaches the default branch.
            var cat = catalogItem.CatalogItemType;
            switch (cat)
            {
                // DeviceFamily and DeviceFamilies are separate type strings with separate view
                // models; only the plural one also receives the catalog-info and group services.
                case "DeviceFamily":
                    return new DeviceFamilyViewModel(catalogItem, metaInfos, dialogService, popupService, productService,
                        textAppComponent, localeAppComponent, appSettings, textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService, accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService);
                // Here the extra services go last, catalogInfosService then groupService. The
                // Filter and CatalogInfo branches instead insert groupService then
                // catalogInfosService right after technicalCompareService, so keep each order when
                // changing a constructor.
                case "DeviceFamilies":
                    return new DeviceFamilesViewModel(catalogItem, metaInfos, dialogService, popupService, productService,
                        textAppComponent, localeAppComponent, appSettings, textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService, accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService, catalogInfosService, groupService);
                // Grouping is the only branch that passes a trailing literal true; its meaning is
                // defined by the GroupingViewModel constructor.
                case "Grouping":
                    return new GroupingViewModel(catalogItem, metaInfos, dialogService, popupService, productService,
                        textAppComponent, localeAppComponent, appSettings, textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService, accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService, true);
                // Article items get the shared argument list with no extra services.
                case "Article":
                    return new ArticleViewModel(catalogItem, metaInfos, dialogService, popupService, productService,
                        textAppComponent, localeAppComponent, appSettings, textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService, accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService);
                // Two type strings share one view model: an ExtensibleGroup item is presented
                // exactly like a DeviceType item.
                case "DeviceType":
                case "ExtensibleGroup":
                    return new DeviceTypeViewModel(catalogItem, metaInfos, dialogService, popupService, productService,
                        textAppComponent, localeAppComponent, appSettings, textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService, accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService);
                // Filter items also need group and catalog-info lookups, which this constructor
                // takes right after technicalCompareService.
                case "Filter":
                    return new FilterViewModel(catalogItem, metaInfos, dialogService,
                        popupService, productService, textAppComponent, localeAppComponent, appSettings, textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService, groupService, catalogInfosService, accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService);
                // Folders are split again by the item's Id, using the same exact string match. Any
                // Id not listed here, null included, gets the plain FolderViewModel.
                case "Folder":
                    switch (catalogItem.Id)
                    {
                        // Only an Id of exactly "StarterKits" reaches this view model; the type
                        // string must still be Folder.
                        case "StarterKits": //StarterKitsViewModel
                            return new StarterKitsViewModel(catalogItem, metaInfos, dialogService, popupService,
                                productService, textAppComponent, localeAppComponent, appSettings, textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService, accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService);
                        case "SIPLUS": //SiplusViewModel
                            return new SiplusViewModel(catalogItem, metaInfos, dialogService, popupService,
                                productService, textAppComponent, localeAppComponent, appSettings, textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService, accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService);
                        case "INOX": //InoxViewModel
                            return new InoxViewModel(catalogItem, metaInfos, dialogService, popupService,
                                productService, textAppComponent, localeAppComponent, appSettings, textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService, accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService);
                        // CombinedFolder is matched as a folder Id, not as a type string, so an
                        // item whose CatalogItemType is "CombinedFolder" would reach the default
                        // branch and throw.
                        case "CombinedFolder":
                            return new CombinedCatalogFolderViewModel(catalogItem, metaInfos, dialogService,
                                popupService, productService, textAppComponent, localeAppComponent, appSettings, textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService, accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService);
                        // This is the fallback for every other folder Id, so a new special folder
                        // needs its own case above this line.
                        default:
                            return new FolderViewModel(catalogItem, metaInfos, dialogService, popupService,
                                productService, textAppComponent, localeAppComponent, appSettings, textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService, accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService);
                    }
                // Command items use the shared argument list, like most branches.
                case "Command":
                    return new CommandViewModel(catalogItem, metaInfos, dialogService, popupService,
                        productService, textAppComponent, localeAppComponent, appSettings, textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService, accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService);
                // CatalogInfo takes groupService and catalogInfosService in the same position as
                // Filter. CatalogInfoDetail below uses the shared list without them.
                case "CatalogInfo":
                    return new CatalogInfoViewModel(catalogItem, metaInfos, dialogService, popupService, productService, textAppComponent, localeAppComponent, appSettings, textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService, groupService, catalogInfosService, accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService);
                case "CatalogInfoDetail":
                    return new CatalogInfoDetailViewModel(catalogItem, metaInfos, dialogService, popupService, productService, textAppComponent, localeAppComponent, appSettings, textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService, accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService);
                // "Other" is a literal type string like the rest, not a catch-all; unmatched
                // strings still reach the exception at the end.
                case "Other":
                    return new OtherViewModel(catalogItem, metaInfos, dialogService, popupService,
                        productService, textAppComponent, localeAppComponent, appSettings, textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService, accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService);
                // The cast requires the item to be a PluginCatalogConfiguratorItem instance. A
                // ConfiguratorItem type string on any other ICatalogItem class throws
                // InvalidCastException here instead of the range exception.
                case "ConfiguratorItem":
                    return new CatalogConfiguratorItemViewModel((PluginCatalogConfiguratorItem)catalogItem,
                        metaInfos, dialogService, popupService, productService, textAppComponent, localeAppComponent, appSettings, textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService, accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService);
                // As above, the item must be a PluginCatalogConfigurator instance, or the cast
                // throws InvalidCastException.
                case "Configurator":
                    return new CatalogConfiguratorViewModel((PluginCatalogConfigurator)catalogItem, metaInfos,
                        dialogService, popupService, productService, textAppComponent, localeAppComponent, appSettings, textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService, accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService);
                // Any other value, null included, throws ArgumentOutOfRangeException with the
                // parameter name CatalogItemType, since nameof yields only the last member name.
                // The offending value appears both as ActualValue and in the message, where a null
                // type shows as empty text.
                default:
                    throw new ArgumentOutOfRangeException(nameof(catalogItem.CatalogItemType),
                        catalogItem.CatalogItemType, "Invalied value of catalog item type (VALUE: " + 
                                                     catalogItem.CatalogItemType + ")");
            }
        }
    }
}
