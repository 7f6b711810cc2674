using Cyravex.ServiceLocation;
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism.Popup;
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern;

/// <summary>
/// Factory for creating a catalog presenter.
/// </summary>
public static class CatalogPresenterFactory
{
    /// <summary>
    /// Creates a new catalog presenter.
    /// </summary>
    /// <param name="metaInfos">The catalog meta informations.</param>
    /// <param name="dialogService">The dialog service.</param>
    /// <param name="popupService">The popup service.</param>
    /// <param name="productService">The product service.</param>
    /// <param name="textAppComponent">The text component.</param>
    /// <param name="localeAppComponent">The locale component.</param>
    /// <param name="appSettings">The application settings.</param>
    /// <param name="textProvider">The text provider.</param>
    /// <param name="commercialService">The commercial service.</param>
    /// <param name="technicalCompareService">The technical compare service.</param>
    /// <param name="messenger">The messenger.</param>
    /// <param name="solutionGraph">The solution graph.</param>
    /// <param name="stateMachineClientBusiness">The stateMachineClientBusiness.</param>
    /// <param name="groupService">The group service.</param>
    /// <param name="catalogInfosService">the catalogInfoService.</param>
    /// <param name="accessoryTypeService">The accessory type service.</param>
    /// <param name="statisticsService">The statistics Service</param>
    /// <param name="userSelectionService">The user selection service</param>
    /// <param name="changeTrackingService">The change tracking service</param>
    /// <param name="waitingPopUpService">The waiting pop up service</param>
    /// <returns>A new catalog presenter.</returns>
    /// <exception cref="CatalogPresenterException">No catalog source defined.</exception>
    public static ICatalogPresenter GetCatalogPresenter(CatalogMetaInfos metaInfos, IDialogService dialogService, IPopupService popupService,
        IProductService productService, ITextAppComponent textAppComponent,
        ILocaleAppComponent localeAppComponent, IAppSettings appSettings, ITextProvider<string> textProvider, ICommercialService commercialService,
        ITechnicalCompareService technicalCompareService, IMessenger messenger, ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness, IGroupService groupService, ICatalogInfosService catalogInfosService, IAccessoryTypeService accessoryTypeService, IStatisticsService statisticsService,
        IUserSelectionService userSelectionService, IChangeTrackingService changeTrackingService, IInfoWaitingPopUpService waitingPopUpService, IDeviceFactoryService deviceFactoryService, IConfigurationWizardService configurationWizardService = null)
    {
        // Only metaInfos is checked for null; the services are handed on unchecked.
        ArgumentNullException.ThrowIfNull(metaInfos);

        // A missing catalog and a catalog without a root both end in the same exception.
        var rootItem = metaInfos.Catalog?.Root;

        if (rootItem == null)
        {
            throw new CatalogPresenterException("The catalog root is not set.");
        }

        // Accessory edit mode forces accessories on and writes that into the caller's metaInfos
        // object; other modes leave the flag as it was.
        if (metaInfos.EditMode == CatalogConstants.EditModes.Accessories)
        {
            metaInfos.WithAccessories = true;
        }

        // Always returns a MasterViewModel; the arguments are passed on in the same order as
        // declared, so adding a service means changing both lists.
        return new MasterViewModel(metaInfos, dialogService, popupService, productService, textAppComponent,
            localeAppComponent, appSettings, textProvider, commercialService, technicalCompareService, messenger, solutionGraph, stateMachineClientBusiness, groupService, catalogInfosService, accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService,
            configurationWizardService ?? ServiceLocator.Current.GetInstance<IConfigurationWizardService>());
    }
}
