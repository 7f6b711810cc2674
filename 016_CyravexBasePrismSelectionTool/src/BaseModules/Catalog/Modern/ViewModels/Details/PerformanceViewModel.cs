/*
 * Wraps a PerformanceItem in a catalog view model that shows its rating, the maximum rating, the
 * rating as a percentage, and the item's article name as text. Rating and maximum are read from
 * the item on every access and never cached.
 */
using System;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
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

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details
{
    /// <summary>
    /// Public, unlike the other detail view models, and the only one here that needs a data object
    /// besides the catalog item.
    /// </summary>
    public class PerformanceViewModel : CatalogItemViewModel
    {
        /// <summary>
        /// Set once in the constructor and read by every property below.
        /// </summary>
        private readonly PerformanceItem _performanceItem;

        #region Constructors

        /// <summary>
        /// The performance item is passed in first, before the same services the base view model
        /// takes.
        /// </summary>
        public PerformanceViewModel(PerformanceItem performanceItem,
                    ICatalogItem catalogItem, CatalogMetaInfos metaInfos,
                    IDialogService dialogService, IPopupService popupService, IProductService productService, ITextAppComponent textAppComponent,
                    ILocaleAppComponent localeAppComponent, IAppSettings appSettings,
                    ITextProvider<string> textProvider, IMessenger messenger, ISolutionGraph solutionGraph,
                    IStateMachineClientBusiness stateMachineClientBusiness, ICommercialService commercialService,
                    ITechnicalCompareService technicalCompareService, IAccessoryTypeService accessoryTypeService,
                    IStatisticsService statisticsService,
                    IUserSelectionService userSelectionService,
                    IChangeTrackingService changeTrackingService,
                    IInfoWaitingPopUpService waitingPopUpService,
                    IDeviceFactoryService deviceFactoryService)
            : base(catalogItem, metaInfos,
                   dialogService, popupService, productService, textAppComponent, localeAppComponent, appSettings,
                   textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService,
                   technicalCompareService, accessoryTypeService, statisticsService,
                   userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService)
        {
            _performanceItem = performanceItem;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Reads the item directly, so a null performance item throws here, while Text handles
        /// null.
        /// </summary>
        public double PerformanceRating => _performanceItem.PerformanceRating;
        public double PerformanceRatingMax => _performanceItem.PerformanceRatingMax;
        /// <summary>
        /// Rating over maximum times 100, rounded to two decimals: rating 3 and maximum 4 give "75
        /// %", rating 1 and maximum 3 give "33.33 %". A maximum of 0 gives infinity, or NaN when
        /// both are 0. The number is formatted with the current culture.
        /// </summary>
        public string PerformanceRatingPercent => $"{Math.Round(100d * ((double)PerformanceRating / (double)PerformanceRatingMax), 2)} %";
        /// <summary>
        /// Yields null when the performance item or its article is missing, instead of throwing.
        /// </summary>
        public override string Text => _performanceItem?.Article?.Name;
        #endregion

    }
}
