// CombinedCatalogFolderViewModel: one folder standing for several catalog folders with the same id (written from
// ViewModelFactory and GroupingItemConverter, which merge such folders into a CombinedCatalogItem).
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Converters;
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
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details
{
    /// <summary>A folder whose content is the content of all the folders it combines, in their order.</summary>
    internal class CombinedCatalogFolderViewModel : FolderViewModel
    {
        /// <summary>
        /// Every dependency is handed unchanged to FolderViewModel; this class adds no state and
        /// changes only where the folder's children come from.
        /// </summary>
        public CombinedCatalogFolderViewModel(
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
            : base(catalogItem, metaInfos, dialogService, popupService, productService, textAppComponent, localeAppComponent, appSettings,
                   textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService,
                   accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService)
        {
        }

        /// <summary>
        /// Lists the children shown in this folder. For a CombinedCatalogItem they are the children
        /// of every folder it combines, in the order of CatalogItems and each folder's own child
        /// order. Children found in more than one folder appear more than once, because nothing
        /// removes duplicates. Any other catalog item falls back to the base behaviour, so the
        /// class also works when handed a plain folder.
        /// </summary>
        protected override IEnumerable<ICatalogItem> GetSubCatalogItems()
        {
            // SelectMany is deferred, so GetChildren is called again each time the result is
            // enumerated, not once when this method returns.
            return CatalogItem is CombinedCatalogItem combined
                ? combined.CatalogItems.SelectMany(item => item.GetChildren())
                : base.GetSubCatalogItems();
        }
    }
}
