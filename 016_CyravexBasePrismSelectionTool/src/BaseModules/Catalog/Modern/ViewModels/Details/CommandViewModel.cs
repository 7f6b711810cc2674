/*
 * Routes a catalog entry's selection and info actions to a command object found at run time. Every
 * ICatalogCommand registered with the service locator is enumerated on each call. The first
 * command whose Id matches this item's Id, ignoring case, is chosen, and the selection or the info
 * action is forwarded to it. When no command matches, both actions do nothing. The constructor
 * only passes its services on to CatalogItemViewModel.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Abstractions;
using System;
using System.Linq;
using Cyravex.Messaging;
using Cyravex.Text;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.ValueObjects.CatalogInfos;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details
{
    internal class CommandViewModel : CatalogItemViewModel
    {
        #region Constructors

        public CommandViewModel(ICatalogItem catalogItem, 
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
            IAccessoryTypeService accessoryTypeService,
            IStatisticsService statisticsService,
            IUserSelectionService userSelectionService,
            IChangeTrackingService changeTrackingService, 
            IInfoWaitingPopUpService waitingPopUpService,
            IDeviceFactoryService deviceFactoryService)
            : base (catalogItem,
                metaInfos,
                dialogService,
                popupService,
                productService,
                textAppComponent,
                localeAppComponent,
                appSettings,
                textProvider,
                messenger,
                solutionGraph,
                stateMachineClientBusiness,
                commercialService,
                technicalCompareService,
                accessoryTypeService,
                statisticsService,
                userSelectionService, 
                changeTrackingService, 
                waitingPopUpService,
                deviceFactoryService)
        {
        }

        #endregion


        #region Methods

        /// <summary>
        /// Selecting the entry runs the matched command with the catalog item and this view model;
        /// for example, an item Id "abc" matches a command whose Id is "ABC".
        /// </summary>
        internal override void OnSelected()
        {
            GetCatalogCommandById(CatalogItem.Id)?.OnExecute(CatalogItem, this);
        }

        protected override void OnShowInfoCommandExecute(CatalogItemViewModel catalogItem)
        {
            // The lookup uses this view model's own CatalogItem.Id, not the id of the view model
            // passed in; OnShowInformation receives both the item and the passed view model.
            GetCatalogCommandById(CatalogItem.Id)?.OnShowInformation(CatalogItem, catalogItem);
        }

        private ICatalogCommand GetCatalogCommandById(string id)
        {
            // When several commands share an Id, the first in the locator's enumeration order
            // wins. No match gives null, which the callers' ?. turns into no action.
            return AllCatalogCommands().FirstOrDefault(x => string.Equals(x.Id, id, StringComparison.OrdinalIgnoreCase));
        }

        private static System.Collections.Generic.IEnumerable<ICatalogCommand> AllCatalogCommands()
        {
            // Resolved anew on every lookup with nothing cached, so the set is whatever the
            // locator returns at that moment.
            return Cyravex.ServiceLocation.ServiceLocator.Current.GetAllInstances<ICatalogCommand>();
        }


        #endregion
    }
}
