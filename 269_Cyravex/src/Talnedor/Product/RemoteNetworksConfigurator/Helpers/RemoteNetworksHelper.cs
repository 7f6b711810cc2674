/*
 * Helpers for the Braridex remote-connect part of the remote-networks configurator.
 * ChooseBraridexRemoteConnect opens a modal catalog popup limited to the remote-connect grouping
 * and returns the chosen item's Mlfb. It passes its services straight through to the catalog
 * presenter factory. The other methods compute VPN capacity from a product's VpnConnection
 * property, list the allowed option values, and write a chosen product into the first Braridex
 * unit row that has none.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Helpers;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Windows.Prism.Views;
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Messaging;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Constants;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Helpers
{
    public static class RemoteNetworksHelper
    {
        /// <summary>
        /// Returns null when the popup closes with Cancel or when no final catalog item or item was
        /// chosen. Otherwise it returns the chosen item's Mlfb.
        /// </summary>
        public static string? ChooseBraridexRemoteConnect(
            ServiceWrapperBase serviceWrapper,
            IDialogService dialogService,
            IPopupService popupService,
            IAppSettings appSettings,
            ITextProvider<string> textProvider,
            ICommercialService commercialService,
            ITechnicalCompareService technicalCompareService,
            IMessenger messenger,
            ISolutionGraph solutionGraph,
            IStateMachineClientBusiness stateMachineClientBusiness,
            IGroupService groupService,
            ICatalogInfosService catalogInfosService,
            IAccessoryTypeService accessoryTypeService,
            IStatisticsService statisticsService,
            IUserSelectionService userSelectionService,
            IChangeTrackingService changeTrackingService,
            IInfoWaitingPopUpService waitingPopUpService,
            IDeviceFactoryService deviceFactoryService)
        {
            var catalogMetaInfos = CreateBraridexRemoteConnectCatalogMetaInfos(serviceWrapper.ProductService);

            if (catalogMetaInfos == null)
            {
                return null;
            }

            // The presenter gets the catalog restriction together with the wrapper's product, text
            // and locale components and every passed-in service.
            var presenter = CatalogPresenterFactory.GetCatalogPresenter(
                catalogMetaInfos,
                dialogService,
                popupService,
                serviceWrapper.ProductService,
                serviceWrapper.TextAppComponent,
                serviceWrapper.LocaleAppComponent,
                appSettings,
                textProvider,
                commercialService,
                technicalCompareService,
                messenger,
                solutionGraph,
                stateMachineClientBusiness,
                groupService,
                catalogInfosService,
                accessoryTypeService,
                statisticsService,
                userSelectionService,
                changeTrackingService,
                waitingPopUpService,
                deviceFactoryService);

            var viewModel = new PopupServiceWrapperViewModel("RemoteNetworksConfigurator.BraridexRemotePopupName", presenter, serviceWrapper.TextAppComponent);
            // If the wrapper has no PopupService, result is null. That is not treated as a cancel,
            // so the method goes on to read the view model's catalog result.
            var result = serviceWrapper.PopupService?.ShowModal<PopupServiceWrapperView>(viewModel);

            return result?.ResultState == PopupCloseStates.Cancel ? null : viewModel.CatalogResult.FinalCatalogItem?.Item?.Mlfb;
        }

        /// <summary>
        /// Uses breadcrumb navigation over the restricted sub-catalog.
        /// </summary>
        public static CatalogMetaInfos? CreateBraridexRemoteConnectCatalogMetaInfos(IProductService productService)
        {
            // Limits the catalog to the BraridexRemoteConnectGrouping sub-catalog of the "Family"
            // catalog.
            var catalog = productService.GetCatalog("Family").GetSubCatalog("BraridexRemoteConnectGrouping");

            return new CatalogMetaInfos
            {
                NavigationBar = CatalogConstants.NavigationBars.BreadCrumb,
                Catalog = catalog,
            };
        }

        /// <summary>
        /// Multiplies the product's VpnConnection value by the unit count. For example, counter 3
        /// and VpnConnection 4 give 12.
        /// </summary>
        public static int GetAvailableVpn(int counter, string braridexRemoteMlfb, IProductService productService)
        {
            var productInfo = productService.GetPropertyValueById(braridexRemoteMlfb, "VpnConnection", false).AsInt();
            return productInfo * counter;
        }

        /// <summary>
        /// These strings are the option values offered for the connection-type choice, in display
        /// order.
        /// </summary>
        public static IEnumerable<string> GetRemoteNetworksTypeValues()
        {
            return new[]
            {
                "RemoteNetworksConfigurator.ConnectionType.Product",
                "RemoteNetworksConfigurator.ConnectionType.Services",
            };
        }

        /// <summary>
        /// The Scalance value is the same literal the configurator host compares against to skip
        /// its VPN check.
        /// </summary>
        public static IEnumerable<string> GetRemoteNetworksValues()
        {
            return new[]
            {
                "RemoteNetworksConfigurator.RemoteNetworks.Scalance",
                "RemoteNetworksConfigurator.RemoteNetworks.Braridex",
            };
        }

        /// <summary>
        /// Places the chosen product in the first Braridex unit row whose UnitProducts option is
        /// unset. If the list is empty or every row already has a product, nothing changes.
        /// </summary>
        public static void SetBraridexRemoteConnectItem(IUserSelectionConfiguratorCore core, IGraph model, UserSelectionConfiguratorComposition compositionModel, string braridexRemoteConnect)
        {
            var unitsList = StructureHelper.GetBraridexProductUnitsList(model);
            var element = UserSelectionConfiguratorListHelper
                .GetOrderedChildren(model, unitsList)
                .Cast<UserSelectionConfiguratorListElement>()
                .ToList()
                .FirstOrDefault(item => StructureHelper.GetBraridexUnitProductsOption(model, item).HasValue == false);

            // The row type is a reference type, so this is a null check on FirstOrDefault's "not
            // found" result.
            if (element == default(UserSelectionConfiguratorListElement))
            {
                return;
            }

            // Assigning Value fills the row's empty UnitProducts option with the chosen product.
            StructureHelper.GetBraridexUnitProductsOption(model, element).Value = braridexRemoteConnect;
        }
    }
}
