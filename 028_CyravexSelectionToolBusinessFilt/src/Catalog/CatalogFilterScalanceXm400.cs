/*
 * Filters the catalog for an XM400 switch device, keyed on the order number of the device's
 * central rack; without such a rack nothing is offered. Empty folders are hidden first. SFP, STP
 * and SCP media module folders are then adjusted per switch model, the TAP104 exclusion is
 * applied, and layer 3 switches lose one option. Each stage wraps the previous query, so the
 * product service is consulted only when the result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.Helper;

namespace Cyravex.SelectionTool.Business.Filters.Catalog
{
    internal class CatalogFilterScalanceXm400 : CatalogFilterScalanceBase
    {
        const string MediaModulesStp = "MediaModulesStp";
        const string MediaModulesScp = "MediaModulesScp";

        /// <summary>
        /// For 6GK5408-4GP00-2AM2 and 6GK5408-4GQ00-2AM2 the STP and SCP folders stay, and the base
        /// GetFilterCatalogItems step is skipped entirely. Every other switch loses both folders
        /// and then goes through that base step.
        /// </summary>
        IEnumerable<CatalogItem> FilterByModel( IEnumerable<CatalogItem> catalogList, CatalogItem parentCatalogItem, Device device, string switchMlfb, IProductService productService, ISolutionGraph solutionGraph )
        {

            catalogList = FilterSfpTransceivers( catalogList, device, solutionGraph, productService, switchMlfb );
            if ( ShouldRemoveStpAndScpTransceivers( switchMlfb ) )
            {
                catalogList = FilterStpAndScpTransceivers( catalogList, parentCatalogItem, switchMlfb, productService );
            }
            return catalogList;
        }
        
        static IEnumerable<CatalogItem> FilterByRackType( IEnumerable<CatalogItem> catalogList, string switchMlfb )
        {
            if ( !IsSwitchL3( switchMlfb ) )
            {
                return catalogList;
            }

            //Nicht gültige Option für L3-Switches
            return catalogList.Where( item => item.Mlfb != "6GK5904-0PA00" );
        }

        static IEnumerable<CatalogItem> FilterSfpTransceivers( IEnumerable<CatalogItem> catalogList, Device device, ISolutionGraph solutionGraph, IProductService productService,
                                                               string switchMlfb )
        {
            // Checks ordered articles, so an extender already on the order unlocks the SFP folder.
            var sfpExtenderFound = device.GetArticlesAllWithOrderOnly<Article>( solutionGraph ).Any(art => productService.IsMemberOfArticleGroup(art.Mlfb, "SfpExtender"));
            // Example: a 6GK5408-4GP00-2AM2 without an SfpExtender article loses the
            // MediaModulesSfp folder and skips FilterExcludedSfp. With an extender, or on any
            // other switch, only FilterExcludedSfp applies.
            if ( !sfpExtenderFound && ( switchMlfb == "6GK5408-4GP00-2AM2" || switchMlfb == "6GK5408-4GQ00-2AM2" ) )
            {
                return catalogList.Where( catalogItem => catalogItem.Id != "MediaModulesSfp" );
            }
            return FilterHelperSfp.FilterExcludedSfp( switchMlfb, catalogList, productService );
        }

        IEnumerable<CatalogItem> FilterStpAndScpTransceivers( IEnumerable<CatalogItem> catalogList, CatalogItem parentCatalogItem, string switchMlfb, IProductService productService )
        {
            // Copied into a list before the base filter runs, so this stage is evaluated eagerly.
            var filteredCatalogItems = new List<CatalogItem>( catalogList.Where( catalogItem => catalogItem.Id != MediaModulesStp && catalogItem.Id != MediaModulesScp ) );
            return GetFilterCatalogItems( filteredCatalogItems, switchMlfb, parentCatalogItem, productService );
        }

        public override IEnumerable<CatalogItem> GetFilterItems( Slot slot, Device device, ISolutionGraph solutionGraph, CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService )
        {
            var switchMlfb = device.GetArticlesUnplugged<Rack>( solutionGraph ).FirstOrDefault( rack => rack.RackType == "Central" )?.Mlfb;
            if ( switchMlfb == null )
                return Enumerable.Empty<CatalogItem>();

            //don't show folder without any devices in it, but keep articles in all cases
            catalogList = catalogList.Where( item => !IsEmptyFolder(device, item, productService));

            // Filter by application type - may remove some catalog-items
            catalogList = FilterByModel( catalogList, parentCatalogItem, device, switchMlfb, productService, solutionGraph );

            // Filter excluded Scalance TAP104
            catalogList = FilterHelperScalanceTap104.FilterExcludedScalanceTap104( switchMlfb, catalogList, productService );

            // Runs last, so the removal applies after every earlier stage. For example,
            // 6GK5408-4GQ00-2AM2 is both an L3 switch and exempt from the STP/SCP removal, so it
            // keeps those folders but loses 6GK5904-0PA00.
            return FilterByRackType( catalogList, switchMlfb );
        }

        /// <summary>
        /// An article is never treated as empty. A folder counts as empty when the product service
        /// returns no catalog entries for it under the device's type.
        /// </summary>
        static bool IsEmptyFolder( Device device, CatalogItem catalogItem, IProductService productService )
        {
            if ( catalogItem.IsArticle )
                return false;

            return !productService.GetCatalog( device.DeviceTypeId, catalogItem ).Any();
        }

        static bool IsSwitchL3( string switchMlfb )
        {
            if (( switchMlfb == "6GK5408-8GR00-2AM2" ) ||
                ( switchMlfb == "6GK5416-4GR00-2AM2" ) ||
                ( switchMlfb == "6GK5408-4GQ00-2AM2" )
               )
                return true;

            return false;
        }

        bool ShouldRemoveStpAndScpTransceivers( string switchMlfb )
        {
            return !( switchMlfb == "6GK5408-4GP00-2AM2" ||
                      switchMlfb == "6GK5408-4GQ00-2AM2"
                    );
        }
    }
}
