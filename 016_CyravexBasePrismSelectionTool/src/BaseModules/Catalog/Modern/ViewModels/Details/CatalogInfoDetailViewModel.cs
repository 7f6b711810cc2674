/*
 * Shows one catalog information page: header, content, links and an image taken from the catalog
 * item, plus a localized more-info label. A link is opened by handing its string to a process
 * start, and failures are logged as warnings. Selecting the page records a statistics event with
 * the page name. Loading its sub catalog only marks it loaded and adds no children.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.ValueObjects.CatalogInfos;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Logging;
using Cyravex.Messaging;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;


namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;

public class CatalogInfoDetailViewModel : CatalogItemViewModel
{
    private readonly IStatisticsService _statisticsService;

    /// <summary>
    /// Text key looked up through TextProvider for MoreInfoText.
    /// </summary>
    private const string AdditionalinfoId = "CatalogInfo.AdditionalInfo";

    public CatalogInfoDetailViewModel(ICatalogItem catalogItem, CatalogMetaInfos metaInfos, IDialogService dialogService,
        IPopupService popupService, IProductService productService, ITextAppComponent textAppComponent, ILocaleAppComponent localeAppComponent, IAppSettings appSettings,
        ITextProvider<string> textProvider, IMessenger messenger, ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness, ICommercialService commercialService,
        ITechnicalCompareService technicalCompareService, IAccessoryTypeService accessoryTypeService, IStatisticsService statisticsService, IUserSelectionService userSelectionService,
         IChangeTrackingService changeTrackingService, IInfoWaitingPopUpService waitingPopUpService, IDeviceFactoryService deviceFactoryService)
        : base(catalogItem, metaInfos, dialogService, popupService, productService, textAppComponent, localeAppComponent, appSettings, textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService, accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService)
    {
        _statisticsService = statisticsService;

        OpenLinkCommand = new DelegateCommand<object>(OnOpenLinkExecute, OnOpenLinkCanExecute);
    }

    /// <summary>
    /// Content, Header and Links cast CatalogItem to CatalogInfoItem, so they throw
    /// InvalidCastException for any other item type.
    /// </summary>
    public string Content => ((CatalogInfoItem)CatalogItem).Content;

    /// <inheritdoc />
    public override string? Description => CatalogItem.Description;

    public string Header => ((CatalogInfoItem)CatalogItem).Header;

    /// <summary>
    /// Null when the graphic has no image.
    /// </summary>
    public string? ImagePath => CatalogItem.Graphic.Image?.ToString();

    public IEnumerable<CatalogInfoData.CatalogInfoLink> Links => ((CatalogInfoItem)CatalogItem).Links;

    public string MoreInfoText => TextProvider.GetText(AdditionalinfoId);

    public DelegateCommand<object> OpenLinkCommand { get; }

    /// <summary>
    /// Nothing to load: the flag is set so callers treat the page as loaded without any child view
    /// models being created.
    /// </summary>
    public override void LoadSubCatalog() => SubCatalogLoaded = true;

    /// <summary>
    /// Links can always be opened; unusable parameters are filtered in the execute method.
    /// </summary>
    private bool OnOpenLinkCanExecute(object parameter) => true;

    private void OnOpenLinkExecute(object parameter)
    {
        // Only string parameters are opened; anything else, including null, is ignored.
        if (parameter is not string path)
        {
            return;
        }

        try
        {
            ProcessHelper.StartProcess(path);
        }
        catch (Exception ex)
        {
            // A link that cannot be started is logged instead of escaping the command.
            this.Warning(ex);
        }
    }

    /// <inheritdoc />
    internal override void OnSelected()
    {
        // The page's Text is sent under the Name key, so statistics identify the page by its
        // display text.
        _statisticsService.RecordAsync(StatisticsEventIds.SelectionToolCatalogInfosPageSelected,
            new Dictionary<string, string>
            {
                { "Name", CatalogItem.Text }
            });
    }
}
