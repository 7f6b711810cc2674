/*
 * Supplies the option lists and catalog filtering for a network component configurator. A chosen
 * connection type yields its data transmission values, and a data transmission value picks router
 * articles through the static property mapping. Antennas and their accessories are chosen in a
 * modal catalog popup, and the result is then written back into the configurator graph as rows.
 * SetNewAntennaAccessoriesChild fills the first antenna row that has no Mlfb, then calls
 * SetAntennaAccessories, which rebuilds that row's accessory children. The only shared state is
 * the read-only mapping dictionary.
 */
using Cyravex.Business.SelectionTool.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Windows.Prism.Views;
using Cyravex.Business;
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Base.Locale;
using Cyravex.Messaging;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Text;

// ReSharper disable CheckNamespace
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Helpers
//  ReSharper restore CheckNamespace
{
    public static class NetworkComponentConfiguratorHelper
    {
        /// <summary>
        /// The key is a data transmission option value. Item1 names a property that an article must
        /// have (non-null) to be kept. Item2, when non-empty, names a property whose true value
        /// removes the article again. For Gsm, articles that have ScalanceMrouterGprs are kept,
        /// minus those where ScalanceMrouterGprsUmts reads true; Umts works the same way one step
        /// up.
        /// </summary>
        private static readonly Dictionary<string, Tuple<string, string>> DataTransmissionRouterMapping = new()
        {
            { "NetworkComponentConfigurator.DataTransmission.Adsl", new Tuple<string, string>("ScalanceMrouterAdsl", string.Empty) },
            { "NetworkComponentConfigurator.DataTransmission.Shdsl", new Tuple<string, string>("ScalanceMrouterShdsl", string.Empty) },
            { "NetworkComponentConfigurator.DataTransmission.Lte", new Tuple<string, string>("ScalanceMrouterGprsUmtsLte", string.Empty) },
            { "NetworkComponentConfigurator.DataTransmission.Ethernet", new Tuple<string, string>("CertificationAbs", string.Empty) },
            { "NetworkComponentConfigurator.DataTransmission.Umts", new Tuple<string, string>("ScalanceMrouterGprsUmts", "ScalanceMrouterGprsUmtsLte") },
            { "NetworkComponentConfigurator.DataTransmission.Gsm", new Tuple<string, string>("ScalanceMrouterGprs", "ScalanceMrouterGprsUmts") }
        };

        /// <summary>
        /// Builds the antenna catalog from serviceWrapper.ProductService, not from the
        /// productService parameter, which only goes to the presenter. It then shows the presenter
        /// in a modal popup and reads the catalog result. It returns null when the Antennas
        /// sub-catalog is missing, when the popup is not closed with OK, or when no final item was
        /// chosen. Otherwise it returns the antenna Mlfb and the Mlfbs of the chosen accessories.
        /// </summary>
        public static Tuple<string, IEnumerable<string>> ChooseAntennaAccessories(
            ServiceWrapperBase serviceWrapper,
            IDialogService dialogService,
            IPopupService popupService,
            Func<IEnumerable<ICatalogItem>, IEnumerable<ICatalogItem>> catalogFilter,
            IProductService productService,
            ITextAppComponent textAppComponent,
            ILocaleAppComponent localeAppComponent,
            IAppSettings settings,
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
            CatalogMetaInfos antennaAccessoriesCatalogMetaInfos = CreateAntennaAccessoriesCatalogMetaInfos(serviceWrapper.ProductService, catalogFilter);
            if (antennaAccessoriesCatalogMetaInfos == null)
            {
                return null;
            }

            ICatalogPresenter catalogPresenter = CatalogPresenterFactory.GetCatalogPresenter(antennaAccessoriesCatalogMetaInfos, dialogService, popupService, productService,
                                                                                             textAppComponent, localeAppComponent, settings, textProvider, commercialService,
                                                                                             technicalCompareService, messenger, solutionGraph, stateMachineClientBusiness,
                                                                                             groupService, catalogInfosService, accessoryTypeService, statisticsService, userSelectionService,
                                                                                             changeTrackingService, waitingPopUpService, deviceFactoryService);

            PopupServiceWrapperViewModel popupServiceWrapperViewModel = new PopupServiceWrapperViewModel("NetworkComponentConfigurator.AntennaAccessoriesPopupName", catalogPresenter,
                                                                                                         textAppComponent);
            // If serviceWrapper.PopupService is null, the null-conditional call yields null and
            // the method returns null, exactly as if the user had cancelled.
            PopupResult result = serviceWrapper.PopupService?.ShowModal<PopupServiceWrapperView>(popupServiceWrapperViewModel);
            if (result == null || result.ResultState != PopupCloseStates.OK)
            {
                return null;
            }

            string antennaMlfb = popupServiceWrapperViewModel.CatalogResult.FinalCatalogItem?.Mlfb;
            if (antennaMlfb == null)
            {
                return null;
            }

            // Select is deferred, so the accessory Mlfbs are read from CatalogResult.Accessories
            // only when the caller enumerates the sequence.
            IEnumerable<string> accessories = popupServiceWrapperViewModel.CatalogResult.Accessories.Select((catalogItem => catalogItem.Mlfb));
            return Tuple.Create(antennaMlfb, accessories);
        }

        /// <summary>
        /// Returns null only when GetSubCatalog finds no Antennas entry. Otherwise it returns meta
        /// infos with breadcrumb navigation and accessories enabled, and with the caller's filter
        /// passed through unchanged as the business filter.
        /// </summary>
        public static CatalogMetaInfos CreateAntennaAccessoriesCatalogMetaInfos(IProductService productService, Func<IEnumerable<ICatalogItem>, IEnumerable<ICatalogItem>> catalogFilter)
        {
            ICatalog subCatalog = productService.GetCatalog("RemoteNetworksDevice").GetSubCatalog("Antennas");
            if (subCatalog == null)
            {
                return null;
            }

            return new CatalogMetaInfos
            {
                NavigationBar = CatalogConstants.NavigationBars.BreadCrumb,
                Catalog = subCatalog,
                WithAccessories = true,
                BusinessFilter = catalogFilter
            };
        }

        /// <summary>
        /// Looks up the data transmission option for the given row. With no such option the result
        /// is empty, so no antennas are offered until the row has one; otherwise the antennas are
        /// narrowed by GetFilteredAntennas.
        /// </summary>
        public static IEnumerable<CatalogItem> FilterCatalog(
            IProductService productService,
            IGraph graph,
            UserSelectionConfiguratorListElement networkUnitRow,
            IEnumerable<CatalogItem> catalogItemList)
        {
            var dataTransmissionOption = StructureHelper.GetDataTransmissionOption(graph, networkUnitRow);
            return dataTransmissionOption != null
                ? GetFilteredAntennas(catalogItemList, dataTransmissionOption, productService)
                : Enumerable.Empty<CatalogItem>();
        }

        /// <summary>
        /// Without a selected device this returns nothing. The candidates are RemoteNetworksDevice
        /// articles in the Accessory group that are also KPlug or CPlug members and are not in
        /// Siplus. ToList evaluates these group checks once, before the device properties are read.
        /// </summary>
        public static IEnumerable<string> GetAccessoriesValues(UserSelectionConfiguratorOptionalString deviceUnit, IProductService productService)
        {
            if (!deviceUnit.HasValue)
            {
                return Enumerable.Empty<string>();
            }

            var cnetAccessoriesList = productService.GetArticlesForDeviceType("RemoteNetworksDevice", false, EditionsFilterMode.None)
                                                    .Where(mlfb => productService.IsMemberOfArticleGroup(mlfb, "Accessory"))
                                                    .Where(mlfb => productService.IsMemberOfArticleGroup(mlfb, "KPlug")
                                                                   || productService.IsMemberOfArticleGroup(mlfb, "CPlug"))
                                                    .Where(accessory => !productService.IsMemberOfArticleGroup(accessory, "Siplus"))
                                                    .ToList();

            // A device whose CPlugPort property is present and false gets no accessories at all.
            // When the property is absent (IsNull), the method goes on to the KPlug check.
            var cPlugPort = productService.GetArticlePropertyValue(deviceUnit.Value, "CPlugPort");
            if (!cPlugPort.IsNull && !cPlugPort.AsBool())
            {
                return Enumerable.Empty<string>();
            }

            // The KPlug accessories are kept only when the device needs a KPlug for Braridex Remote.
            // Otherwise only the CPlug accessories remain.
            var needKPlugForBraridexRemote = productService.GetArticlePropertyValue(deviceUnit.Value, "NeedKPlugForBraridexRemote").AsBool();
            return needKPlugForBraridexRemote ? cnetAccessoriesList : cnetAccessoriesList.Where(accessory => !productService.IsMemberOfArticleGroup(accessory, "KPlug"));
        }

        /// <summary>
        /// Multiplies the per-article VpnConnection value by counter. For example, a value of 4
        /// with counter 3 gives 12.
        /// </summary>
        public static int GetAvailableVpn(int counter, string braridexRemoteMlfb, IProductService productService)
        {
            return productService.GetPropertyValueById(braridexRemoteMlfb, "VpnConnection").AsInt() * counter;
        }

        /// <summary>
        /// For Lte or Umts, this keeps only items that are articles and whose GsmOnly property does
        /// not read true, so non-article entries are also dropped in these two cases. For every
        /// other value, including an unset one, the input is returned unchanged.
        /// </summary>
        public static IEnumerable<CatalogItem> GetFilteredAntennas(IEnumerable<CatalogItem> catalogItems, UserSelectionConfiguratorOptionalString dataTransmission, IProductService productService)
        {
            return (dataTransmission.ValueIsEqualTo("NetworkComponentConfigurator.DataTransmission.Lte")
                    || dataTransmission.ValueIsEqualTo("NetworkComponentConfigurator.DataTransmission.Umts"))
                       ? catalogItems.Where(catalogItem => catalogItem.IsArticle && !productService.GetPropertyValueById(catalogItem.Mlfb, "GsmOnly").AsBool())
                       : catalogItems;
        }

        /// <summary>
        /// filteredIn keeps the Mlfbs whose Item1 property exists. When Item2 is empty, no
        /// exclusion step runs. Otherwise the Mlfbs with Item2 set to true are removed. Except also
        /// collapses duplicates, and both queries are deferred, so the property lookups run again
        /// on each enumeration.
        /// </summary>
        private static IEnumerable<string> GetFilteredMlfbs(IEnumerable<string> allMlfbs, Tuple<string, string> property, IBaseProductService productService)
        {
            var filteredIn = allMlfbs.Where(mlfb => !productService.GetPropertyValueById(mlfb, property.Item1).IsNull);
            if (string.IsNullOrEmpty(property.Item2))
            {
                return filteredIn;
            }

            var filteredOut = allMlfbs.Where(mlfb => productService.GetPropertyValueById(mlfb, property.Item2).AsBool());
            return filteredIn.Except(filteredOut);
        }

        public static IEnumerable<string> GetUnitConnectionValues()
        {
            return new[]
                   {
                       "NetworkComponentConfigurator.ConnectionType.Mobile",
                       "NetworkComponentConfigurator.ConnectionType.Wired"
                   };
        }

        private static IEnumerable<string> GetUnitDataTransmissionMobile()
        {
            return new[]
                   {
                       "NetworkComponentConfigurator.DataTransmission.Gsm",
                       "NetworkComponentConfigurator.DataTransmission.Umts",
                       "NetworkComponentConfigurator.DataTransmission.Lte",
                   };
        }

        /// <summary>
        /// Maps Mobile to Gsm/Umts/Lte and Wired to Adsl/Shdsl/Ethernet. A missing or unknown
        /// connection value yields an empty list.
        /// </summary>
        public static IEnumerable<string> GetUnitDataTransmissionValues(UserSelectionConfiguratorOptionalString connectionOption)
        {
            if (!connectionOption.HasValue)
            {
                return Enumerable.Empty<string>();
            }

            switch (connectionOption.Value)
            {
                case "NetworkComponentConfigurator.ConnectionType.Mobile":
                    return GetUnitDataTransmissionMobile();
                case "NetworkComponentConfigurator.ConnectionType.Wired":
                    return GetUnitDataTransmissionWired();
                default:
                    return Enumerable.Empty<string>();
            }
        }

        private static IEnumerable<string> GetUnitDataTransmissionWired()
        {
            return new[]
                   {
                       "NetworkComponentConfigurator.DataTransmission.Adsl",
                       "NetworkComponentConfigurator.DataTransmission.Shdsl",
                       "NetworkComponentConfigurator.DataTransmission.Ethernet",
                   };
        }

        /// <summary>
        /// Both options must be set, but connectionOption is only checked for presence; the device
        /// list depends on dataTransmission alone.
        /// </summary>
        public static IEnumerable<string> GetUnitDeviceValues(UserSelectionConfiguratorOptionalString connectionOption, UserSelectionConfiguratorOptionalString dataTransmission, IProductService productService)
        {
            if (!dataTransmission.HasValue)
            {
                return Enumerable.Empty<string>();
            }

            if (!connectionOption.HasValue)
            {
                return Enumerable.Empty<string>();
            }

            IEnumerable<string> cnetDeviceList = productService.GetArticlesForDeviceType("RemoteNetworksDevice", false, EditionsFilterMode.None);
            // Only ScalanceS600 members of the NetworkSecurity type join the RemoteNetworksDevice
            // articles. Union drops any Mlfb that appears in both lists.
            IEnumerable<string> networkSecurityFamilies =
                productService.GetArticlesForDeviceType("NetworkSecurity", false, EditionsFilterMode.None).Where(mlfb => productService.IsMemberOfArticleGroup(mlfb, "ScalanceS600"));
            IEnumerable<string> allMlfbs = cnetDeviceList.Union(networkSecurityFamilies);

            // A data transmission value with no entry in the mapping yields no devices instead of
            // the unfiltered list.
            if (!DataTransmissionRouterMapping.TryGetValue(dataTransmission.Value, out var deviceFilterName))
            {
                return Enumerable.Empty<string>();
            }

            var filteredMlfbs = GetFilteredMlfbs(allMlfbs, deviceFilterName, productService);
            return filteredMlfbs;
        }
        
        /// <summary>
        /// Replaces the accessory rows under the given composition with one row per Mlfb, keeping
        /// the list order. Existing rows are always removed first, so a null list leaves the
        /// composition with no accessory rows.
        /// </summary>
        public static void SetAntennaAccessories(IUserSelectionConfiguratorCore core, IGraph model, UserSelectionConfiguratorComposition compositionModel, List<string> accessoryMlfbList)
        {
            UserSelectionConfiguratorList antennaAccessories = StructureHelper.GetAntennaAccessoriesAccessoriesOption(model, compositionModel);

            var antennaAccessoriesRows = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, antennaAccessories).ToList();

            foreach (UserSelectionConfiguratorListElement row in antennaAccessoriesRows)
            {
                core.RemoveListElement(row);
            }

            // ToList copies the list, so the row count is fixed before any rows are added. The
            // values assigned later are still read from accessoryMlfbList by index.
            var mlfbListCopy = accessoryMlfbList?.ToList();
            if (mlfbListCopy == null)
            {
                return;
            }

            // Rows are added empty first, then the children are read again in order, and the i-th
            // row gets the i-th Mlfb. For example, with 2 old rows and 3 Mlfbs, 2 rows are
            // removed, 3 are added, and positions 0 to 2 are filled.
            for (int i = 0; i < mlfbListCopy.Count; i++)
            {
                core.AddNewListElement(antennaAccessories);
            }

            antennaAccessoriesRows = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, antennaAccessories).ToList();

            for (int i = 0; i < mlfbListCopy.Count; i++)
            {
                StructureHelper.GetAntennaAccessoryMlfbOption(model, antennaAccessoriesRows[i]).Value = accessoryMlfbList[i];
            }
        }

        /// <summary>
        /// Reads the antenna unit list through compositionModel cast to a list element; the as-cast
        /// yields null when compositionModel is not a list element. In that list it takes the first
        /// row, in order, whose Mlfb option has no value. If every row already has one, nothing
        /// changes.
        /// </summary>
        public static void SetNewAntennaAccessoriesChild(IUserSelectionConfiguratorCore core, IGraph model, UserSelectionConfiguratorComposition compositionModel, Tuple<string, IEnumerable<string>> antennaAccessories)
        {
            UserSelectionConfiguratorList runtimeEquipmentOptions = StructureHelper.GetAntennaAccessoriesUnitList(model, compositionModel as UserSelectionConfiguratorListElement);

            var newAntennaAccessories = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, runtimeEquipmentOptions).ToList()
                                                                           .FirstOrDefault(element => !StructureHelper.GetAntennaAccessoriesMlfbOption(model, element).HasValue);

            if (newAntennaAccessories == null)
            {
                return;
            }

            // The antenna Mlfb goes into the empty row. That row is then passed on as the
            // composition whose accessory rows are rebuilt from Item2.
            StructureHelper.GetAntennaAccessoriesMlfbOption(model, newAntennaAccessories).Value = antennaAccessories.Item1;

            SetAntennaAccessories(core, model, newAntennaAccessories, antennaAccessories.Item2.ToList());
        }
    }
}
