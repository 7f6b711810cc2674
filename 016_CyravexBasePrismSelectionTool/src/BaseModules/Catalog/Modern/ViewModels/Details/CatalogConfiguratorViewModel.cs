/*
 * Wraps a plugin configurator as a folder in the catalog detail view; every dependency goes
 * straight to FolderViewModel and nothing else is set up. Configurator entries below it find the
 * configurator item through the catalog item parent chain, not through this view model.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.Plugin.Catalog;
using Cyravex.Base.Services;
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


namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;

internal class CatalogConfiguratorViewModel : FolderViewModel
{
    /// <summary>
    /// Accepts only a PluginCatalogConfigurator as its catalog item.
    /// </summary>
    public CatalogConfiguratorViewModel(PluginCatalogConfigurator catalogItem, CatalogMetaInfos metaInfos, IDialogService dialogService, IPopupService popupService, IProductService productService,
        ITextAppComponent textAppComponent, ILocaleAppComponent localeAppComponent, IAppSettings appSettings, ITextProvider<string> textProvider,
        IMessenger messenger, ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness, ICommercialService commercialService, ITechnicalCompareService technicalCompareService,
        IAccessoryTypeService accessoryTypeService, IStatisticsService statisticsService, IUserSelectionService userSelectionService, IChangeTrackingService changeTrackingService, IInfoWaitingPopUpService waitingPopUpService, IDeviceFactoryService deviceFactoryService)
        : base(catalogItem, metaInfos, dialogService, popupService, productService, textAppComponent, localeAppComponent, appSettings, textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService, accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService)
    {
    }

    /// <summary>
    /// Has no initializer and is not assigned in the constructor, so it reads false.
    /// </summary>
    public bool ShowConfigurator { get; }
}
