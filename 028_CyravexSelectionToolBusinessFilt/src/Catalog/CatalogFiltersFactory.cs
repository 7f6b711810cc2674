/*
 * Maps a device type to the catalog filter that governs it. A new filter is created on every call,
 * and services come from the service locator where a filter needs them. Family catalog items get
 * the family filter regardless of device type. Unlisted device types fall back first to the IPC
 * software package filter, then to the generic Scalance filter, then to the default filter. A
 * separate iterator supplies the feature flag filters built around the feature service.
 */
using System.Collections.Generic;
using Cyravex.Business.App;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IPC;
using Cyravex.Business.SelectionTool.Specific.SimocodeDerating;
using Cyravex.Business.SelectionTool.Specific.SimocodeDerating.Factory;
using Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Filters;
using Cyravex.SelectionTool.Business.Filters.Helper;
using Cyravex.ServiceLocation;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Business.Filters.Catalog
{
    public static class CatalogFiltersFactory
    {
        /// <summary>
        /// The switch matches deviceTypeId exactly and case-sensitively; an id differing only in
        /// case ends in the default branch.
        /// </summary>
        public static ICatalogFilter GetCatalogFilter( string deviceTypeId, CatalogItem catalogItem, IProductService productService )
        {
            // Checked before the device type, so a Family item never reaches a device-specific
            // filter.
            if ( catalogItem.Source == "Family" )
                return new CatalogFilterFamilies( ServiceLocator.Current.GetInstance<IApplicationMode>() );

            switch ( deviceTypeId )
            {
                case "LOGO8":
                    return new CatalogFilterLogo();
                case "S7_300":
                    return new CatalogFilterS7300();
                case "S7_400":
                    return new CatalogFilterS7400();
                case "S7_1200":
                    return new CatalogFilterS71200();
                case "S7_1200_G2":
                    return new CatalogFilterS71200G2();
                case "S7_1500":
                    // CpuLoadStatusCatalogFilter is resolved anew from the service locator on each
                    // use.
                    return new CatalogFilterS71500( CpuLoadStatusCatalogFilter );
                case "S7_1500_Drive_Controller":
                    return new CatalogFilterS71500DriveController( CpuLoadStatusCatalogFilter );
                case "ET200_AL":
                    return new CatalogFilterEt200Al();
                case "ET200_MP":
                    return new CatalogFilterEt200Mp();
                case "ET200_M":
                    return new CatalogFilterEt200M();
                case "ET200_S":
                    return new CatalogFilterEt200S();
                case "ET200_SP":
                    return new CatalogFilterEt200Sp( CpuLoadStatusCatalogFilter );
                case "ET200_BL":
                    return new CatalogFilterEt200Bl( productService );
                case "ET200_SP_HA":
                    return new CatalogFilterEt200SpHa();
                case "ET200_ISP":
                    return new CatalogFilterEt200Isp();
                case "ET200_PRO":
                    return new CatalogFilterEt200Pro( CpuLoadStatusCatalogFilter, ServiceLocator.Current.GetInstance<IFailsafeService>() );
                case "ET200_ECOPN":
                    return new CatalogFilterEt200EcoPn();
                case "ET200_CLEAN":
                    return new CatalogFilterEt200Clean();
                case "ScalanceXC200":
                    return new CatalogFilterScalanceXc200();
                case "ScalanceXF200":
                    return new CatalogFilterScalanceXf200();
                case "ScalanceX300":
                    return new CatalogFilterScalanceX300();
                case "ScalanceXR300":
                    return new CatalogFilterScalanceXr300();
                case "ScalanceXC300":
                // ScalanceXC300, ScalanceXCM300 and ScalanceXCH300 all map to the same filter
                // class.
                case "ScalanceXCM300":
                case "ScalanceXCH300":
                    return new CatalogFilterScalanceXC_300();
                case "ScalanceXC-400":
                    return new CatalogFilterScalanceXc400();
                case "ScalanceXM400":
                    return new CatalogFilterScalanceXm400();
                case "ScalanceX500":
                    return new CatalogFilterScalanceX500();
                case "SimocodeProS":
                case "SimocodeProV":
                    // The Simocode configuration table is rebuilt from the CSV data provider each
                    // time this branch runs, so every call reads the data and builds the table
                    // again.
                    return new CatalogFilterSimocode(
                        new SimocodeConfigurationTableFactory( productService ).CreateFrom( new SimocodeCsvDataProvider( ServiceLocator.Current.GetInstance<IConfiguration>() ).GetDataAsDataTable() ),
                        productService );
                case "DALRILIN_3RB2":
                    return new CatalogFilterDalrilin3RB2();
                case "NetworkSecurity":
                    return new CatalogFilterNetworkSecurity();
                case "SitopPsu8600":
                    return new CatalogFilterSitopPsu8600();
                case "PanelIpc477DPro":
                case "PanelIpc477EPro":
                case "PanelIpc277Gpro":
                case "PanelIpcPX-39APro":
                case "IndustrialFlatPanelPro":
                case "IndustrialThinClients":
                    // Panel IPC types wrap a software package filter; plain IPC types in the
                    // default branch get the software package filter alone.
                    return new CatalogFilterPanelIpc( new CatalogFilterIpcSoftwarePackages( ServiceLocator.Current.GetInstance<IIpcSoftwarePackageService>() ) );
                case "IpcSoftwarePackages":
                    return new CatalogFilterIpcSoftwarePackages( ServiceLocator.Current.GetInstance<IIpcSoftwarePackageService>() );
                default:
                    // IPC membership is checked before Scalance membership, so a type in both sets
                    // gets the software package filter.
                    if ( DeviceTypes.Ipc.AllIncludingNonDatabase.Contains( deviceTypeId ) )
                        return new CatalogFilterIpcSoftwarePackages( ServiceLocator.Current.GetInstance<IIpcSoftwarePackageService>() );

                    // Scalance types with their own case never get here; all other Scalance types
                    // get the shared base class that the XF200, XM400 and XR300 filters also
                    // derive from.
                    if ( DeviceTypes.IndustrialCommunication.GetAllScalance().Contains( deviceTypeId ) )
                        return new CatalogFilterScalanceBase();

                    return new CatalogFilterDefault();
            }
        }

        /// <summary>
        /// An iterator: each enumeration creates seven new filter instances in the listed order,
        /// all sharing the given feature service.
        /// </summary>
        public static IEnumerable<ICatalogFilter> GetCatalogFeatureFilters( IFeatureService featureService )
        {
            yield return new LoggedInFilterFeatureCatalogFilter( featureService );
            yield return new FilterChinaIpcsFeatureCatalogFilter( featureService );
            yield return new TstEcadCompatibleArticlesFeatureCatalogFilter( featureService );
            yield return new DalrilinInfeedConfiguratorInNewDeviceFeatureCatalogFilter(featureService);
            yield return new SpHaMotorstarterFeatureFilter(featureService);
            yield return new DebugFolderCatalogFilter(featureService);
            yield return new Et200BlFeatureCatalogFilter(featureService);
        }

        /// <summary>
        /// Expression-bodied, so every access asks the service locator again rather than caching
        /// one instance.
        /// </summary>
        private static ICpuLoadStatusCatalogFilter CpuLoadStatusCatalogFilter => ServiceLocator.Current.GetInstance<ICpuLoadStatusCatalogFilter>();
    }
}
