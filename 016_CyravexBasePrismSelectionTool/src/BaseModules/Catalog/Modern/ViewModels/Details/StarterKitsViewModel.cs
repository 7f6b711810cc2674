/*
 * Makes the folder view model non-selectable by direct selection. Compare, Filter and SmartFilter
 * come unchanged from FolderViewModel, together with its cache reset when Children changes. The
 * constructor forwards every service to the base unchanged and then sets the flag.
 */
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
    /// Only the IsDirectSelectable value set in the constructor sets this apart from a plain
    /// FolderViewModel.
    /// </summary>
    internal class StarterKitsViewModel : FolderViewModel
    {
        #region Constructors

        /// <summary>
        /// Takes the same services as FolderViewModel, in the same order, and adds no dependencies.
        /// </summary>
        public StarterKitsViewModel(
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
            // Set after the whole base constructor chain has run, so this value overrides any
            // value the base set for IsDirectSelectable.
            IsDirectSelectable = false;
        }
        #endregion
    }
}
