/*
 * Narrows the catalog offered for an XF200 switch device in a fixed chain, each stage taking the
 * previous stage's output. The accessories folder goes to a dedicated accessory filter, then
 * conformal coating, bus adapter rules, the base application filter and the TAP104 exclusion are
 * applied in that order. The switch order number comes from the device's central rack. The bus
 * adapter stage decides from the device's ordered articles which adapter groups stay visible. Most
 * stages return deferred LINQ queries, so product service lookups run when the caller enumerates
 * the result.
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
    internal class CatalogFilterScalanceXf200: CatalogFilterScalanceBase
    {
        /// <summary>
        /// LC bus adapters that stay visible when the device holds 6GK5204-2AA00-2BD2; every other
        /// member of the BusAdapterLc group is hidden for that device.
        /// </summary>
        static readonly IList<string> AllowedXf242BaLcBusAdapters = new List<string>
        {
            "6ES7193-6AG00-0AA0",
            "6ES7193-6AG20-0AA0",
            "6ES7193-6AG40-0AA0"
        };
        const string Accessories = "Accessories_Folder";

        /// <summary>
        /// FilterNotForDnaBusAdapters removes these even when they belong to the DNA adapter group.
        /// </summary>
        static readonly IList<string> NotAllowed2BaSiplusBusAdapters  = new List<string>
        {
            "6AG2193-6AF00-4AA0",
            "6AG2193-6AR00-4AA0",
        };

        /// <summary>
        /// Works with M12BaCompatibleScalances: this M12 adapter is kept only if one of those
        /// switch order numbers is among the device's ordered articles.
        /// </summary>
        static readonly IList<string> AllowedM12BusAdapters  = new List<string>
        {
            "6ES7193-6AM00-0AA0",
        };

        static readonly IList<string> M12BaCompatibleScalances  = new List<string>
        {
            "6GK5204-0BA00-2GF2",
            "6GK5204-2AA00-2GF2",
            "6GK5204-0BA00-2YF2",
            "6GK5204-2AA00-2YF2",
        };

      
        public override IEnumerable<CatalogItem> GetFilterItems( Slot slot, Device device, ISolutionGraph solutionGraph, CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService )
        {
            // Null when the device has no central rack; it is passed on as is to the later stages.
            var switchMlfb = device.GetArticlesUnplugged<Rack>( solutionGraph )
                .FirstOrDefault( rack => rack.RackType == "Central" )?.Mlfb;

            // Acts only when the parent folder is the accessories folder; for any other folder the
            // list passes through unchanged.
            var filteredCatalogItems = FilterAccessoryFolder(solutionGraph, productService, catalogList, device, parentCatalogItem);

            var filteredCatalogItemsByCoatingAndAccessFolder= FilterByConformalCoating(filteredCatalogItems, switchMlfb, productService);
            
            var articleList = device.GetArticlesAllWithOrderOnly<Article>( solutionGraph ).ToList();

            // Uses the device's ordered articles, not its unplugged racks, to pick the bus adapter
            // rule.
            var filteredCatalogItemsByBusAdapter = FilterBusAdapter(articleList, filteredCatalogItemsByCoatingAndAccessFolder, productService);

            var filteredFilterCatalogItemsByApplication = GetFilterCatalogItems( filteredCatalogItemsByBusAdapter, switchMlfb, parentCatalogItem, productService );

            return FilterHelperScalanceTap104.FilterExcludedScalanceTap104( switchMlfb, filteredFilterCatalogItemsByApplication, productService );
        }

        static bool CheckForXf200Ba( IEnumerable<Article> articles )
        {
            return articles.Any( article => article.Mlfb == "6GK5204-2AA00-2GF2" || article.Mlfb == "6GK5204-0BA00-2GF2" );
        }
        static bool CheckForXf200BaDna( IEnumerable<Article> articles )
        {
            return articles.Any( article => article.Mlfb == "6GK5204-2AA00-2YF2" );
        }

        static bool CheckForXf2042BaIrt( IEnumerable<Article> articles )
        {
            return articles.Any( article => article.Mlfb == "6GK5204-2AA00-2BD2" );
        }
        
        static IEnumerable<CatalogItem> FilterAccessoryFolder(ISolutionGraph solutionGraph, IProductService productService, IEnumerable<CatalogItem> catalogItems, Device device, CatalogItem parentCatalogItem)
        {
            if ( parentCatalogItem.Id != Accessories )
                return catalogItems;

            var catalogFilter = new AccessoryCatalogFilter.ScalanceXf200CatalogFilter( productService, solutionGraph, device );
            return catalogFilter.GetFilteredItems( parentCatalogItem, catalogItems );
        }

        static IEnumerable<CatalogItem> FilterAllBusAdapter( IEnumerable<CatalogItem> items )
        {
            return items.Where( item => item.Id != "BusAdapter" );
        }

        /// <summary>
        /// The first matching rule wins. A device with 6GK5204-2AA00-2BD2 gets only the LC
        /// restriction. A device with one of the XF200 BA or BA DNA order numbers gets the M12 rule
        /// followed by the DNA rule. Any other device loses the item with Id BusAdapter, starting
        /// again from the unfiltered list.
        /// </summary>
        IEnumerable<CatalogItem> FilterBusAdapter( IEnumerable<Article> articles, IEnumerable<CatalogItem> catalogItems, IProductService productService )
        {
            // Materialized so the several Any checks and later Where stages do not enumerate the
            // caller's sequences again.
            var articleList = articles.ToList();
            var catalogItemList = catalogItems.ToList();

            if ( CheckForXf2042BaIrt( articleList ) )
            {
                return FilterLcBusAdaptersForXf2042Ba( catalogItemList, productService );
            }

            var filteredBusAdapterM12 = FilterBusAdapterBa2M12(catalogItemList, articleList, productService);

            if ( CheckForXf200Ba( articleList ) || CheckForXf200BaDna( articleList ) )
            {
                return FilterNotForDnaBusAdapters( filteredBusAdapterM12, productService );
            }

            return FilterAllBusAdapter( catalogItemList );
        }
       /// <summary>
       /// Keeps every item outside the BusAdapterM12 group; group members survive only through
       /// CheckForAllowedM12Bas. For example, 6ES7193-6AM00-0AA0 stays when the device orders
       /// 6GK5204-0BA00-2GF2 and is dropped otherwise.
       /// </summary>
       IEnumerable<CatalogItem> FilterBusAdapterBa2M12(IEnumerable<CatalogItem> catalogItems, List<Article> articleList, IProductService productService)
       {
           return catalogItems.Where( ci =>
                   CheckForAllowedM12Bas( ci, articleList )
                   || !productService.IsMemberOfArticleGroup( ci.Mlfb, "BusAdapterM12" ) );
       }
       
       static IEnumerable<CatalogItem> FilterLcBusAdaptersForXf2042Ba( IEnumerable<CatalogItem> catalogItems, IProductService productService )
       {
           return catalogItems.Where( ci =>
           {
               //if item is NOT lc item return it
               var isNoLcBusadapter = !productService.IsMemberOfArticleGroup( ci.Mlfb, "BusAdapterLc" );
               // or - if it is a lc item - it have to be one of the allowed order numbers
               var isAllowedXf2042Ba = AllowedXf242BaLcBusAdapters.Contains( ci.Mlfb );
               return isNoLcBusadapter || isAllowedXf2042Ba;
           } );
       }

       static IEnumerable<CatalogItem> FilterNotForDnaBusAdapters( IEnumerable<CatalogItem> catalogItems, IProductService productService )
       {
           return catalogItems.Where( ci =>
           {
               var isBusManufacturingAdapter = productService.IsMemberOfArticleGroup( ci.Mlfb, "BusAdapter" );
               var isNonDnaIrtAdapter = NotAllowed2BaSiplusBusAdapters.Contains( ci.Mlfb );
               var isInApplicationTypeDna = productService.IsMemberOfArticleGroup( ci.Mlfb, "ScalanceXF200DnaBusAdapter" );
               // An item in BusAdapter but not in ScalanceXF200DnaBusAdapter is dropped.
               // 6AG2193-6AF00-4AA0 is dropped whatever its groups. An item in neither adapter
               // group is kept.
               return ( !isBusManufacturingAdapter | isInApplicationTypeDna) && !isNonDnaIrtAdapter;
           } );
       }

        static bool CheckForAllowedM12Bas( CatalogItem catalogItem, List<Article> articles )
        {
            var isM12BusAdapter = AllowedM12BusAdapters.Contains( catalogItem.Mlfb );
            // Runs once per catalog item, scanning the whole article list each time.
            var is2M12BaType = articles.Any( x => M12BaCompatibleScalances.Contains( x.Mlfb ) );
            return isM12BusAdapter && is2M12BaType;
        }
    }
}
