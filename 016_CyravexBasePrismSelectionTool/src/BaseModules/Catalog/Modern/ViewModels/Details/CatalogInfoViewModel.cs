/*
 * Represents a catalog information node whose children are created by ViewModelFactory from the
 * catalog item's children. It also takes a group service and a catalog infos service, passes them
 * to the base and keeps them with the other services, so each child is built with the same
 * dependencies. Selecting the node records the catalog-infos page statistics event, using a
 * statistics service obtained from the service locator.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism;
using Cyravex.Collections;


namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;

public class CatalogInfoViewModel : CatalogItemViewModel
{
    /// <summary>
    /// Kept only to be forwarded to ViewModelFactory when children are rebuilt.
    /// </summary>
    private readonly IGroupService _groupService;
    private readonly ICatalogInfosService _catalogInfosService;
    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IStatisticsService _statisticsService;
    private readonly IUserSelectionService _userSelectionService;
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly IInfoWaitingPopUpService _waitingPopUpService;
    private readonly IDeviceFactoryService _deviceFactoryService;


    public CatalogInfoViewModel(ICatalogItem catalogItem, CatalogMetaInfos metaInfos, IDialogService dialogService,
        IPopupService popupService, IProductService productService, ITextAppComponent textAppComponent, ILocaleAppComponent localeAppComponent, IAppSettings appSettings,
        ITextProvider<string> textProvider, IMessenger messenger, ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness, ICommercialService commercialService,
        ITechnicalCompareService technicalCompareService, IGroupService groupService, ICatalogInfosService catalogInfosService, IAccessoryTypeService accessoryTypeService, IStatisticsService statisticsService, IUserSelectionService userSelectionService,
        IChangeTrackingService changeTrackingService, IInfoWaitingPopUpService waitingPopUpService, IDeviceFactoryService deviceFactoryService)
        : base(catalogItem, metaInfos, dialogService, popupService, productService, textAppComponent, localeAppComponent, appSettings, textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService, accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService, groupService, catalogInfosService)
    {
        _groupService = groupService;
        _catalogInfosService = catalogInfosService;
        _accessoryTypeService = accessoryTypeService;
        _statisticsService = statisticsService;
        _userSelectionService = userSelectionService;
        _changeTrackingService = changeTrackingService;
        _waitingPopUpService = waitingPopUpService;
        _deviceFactoryService = deviceFactoryService;
    }

    /// <inheritdoc />
    public override string? Description => CatalogItem.Description;

    public string? ImagePath => CatalogItem.Graphic.Image?.ToString();


    public override void LoadSubCatalog()
    {
        // The new children are built completely before the old ones are touched, so an exception
        // from the factory leaves the current children in place. Items for which the factory
        // returns null get no child view model.
        var temp = CatalogItem.GetChildren()
            .Select(item => ViewModelFactory.GetInstance(item, MetaInfos, DialogService, PopupService, ProductService, TextAppComponent, LocaleAppComponent, AppSettings, TextProvider, Messenger, SolutionGraph, BusinessStateClient, CommercialService, TechnicalCompareService, _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService, _waitingPopUpService, _deviceFactoryService))
            .Where(item => item != null)
            .ToList();
        
        // Old children are disposed through a parallel query before Clear drops them, so Dispose
        // of different children may run at the same time.
        Children.AsParallel().ForEach(child => child.Dispose());

        Children.Clear();
        // Calling LoadSubCatalog again replaces the children instead of appending to them, because
        // the list was cleared first.
        Children.AddRange(temp);
        SubCatalogLoaded = true;
    }

    /// <inheritdoc />
    internal override void OnSelected()
    {
        // Resolves the statistics service from the locator at call time instead of using the
        // injected field; the page Text is recorded under the Name key.
        ServiceLocator.Current.GetInstance<IStatisticsService>().RecordAsync(StatisticsEventIds.SelectionToolCatalogInfosPageSelected,
            new Dictionary<string, string>
            {
                { "Name", CatalogItem.Text }
            });
    }
}
