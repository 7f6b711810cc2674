/*
 * Restricts the base Scalance catalog result for XR300 switches to the media module folder that
 * fits the switch model and the slot being filled. The central rack's order number picks the model
 * through FilterHelperScalance. Models are checked in this order: XR326, then XR302 or XR322, then
 * XR324. Any other model gets the base result unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.Helper;

namespace Cyravex.SelectionTool.Business.Filters.Catalog
{
    internal class CatalogFilterScalanceXr300 : CatalogFilterScalanceBase
    {
        const string Xr3X2SfpFolder = "MediaModulesSfpForXR3x2";
        const string Xr324SfpFolder = "MediaModulesSfpForXR324";
        const string Xr324MediaModulesFolder = "MediaModulesForXr324";
        const string Xr326SfpFolder = "MediaModulesSfpForXR326";

        public override IEnumerable<CatalogItem> GetFilterItems( Slot slot, Device device, ISolutionGraph solutionGraph, CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList,
                                                                 IProductService productService )
        {
            var switchRack = device.GetArticlesUnplugged<Rack>( solutionGraph ).FirstOrDefault( rack => rack.RackType == "Central" );
            // Without a central rack nothing is offered, and the base filter is not called.
            if ( switchRack == null )
                return Array.Empty<CatalogItem>();

            var switchMlfb = switchRack.Mlfb;

            var filteredCatalogItems = base.GetFilterItems( slot, device, solutionGraph, parentCatalogItem, catalogList, productService );

            if ( FilterHelperScalance.IsScalanceXr326Switch( switchMlfb, productService ) )
            {
                return filteredCatalogItems.Where( x => IsInFolder( x, Xr326SfpFolder ) );
            }

            if ( FilterHelperScalance.IsScalanceXr302( switchMlfb, productService ) || FilterHelperScalance.IsScalanceXr322Switch( switchMlfb, productService ) )
            {
                return filteredCatalogItems.Where( x => IsInFolder( x, Xr3X2SfpFolder ) );
            }

            if ( FilterHelperScalance.IsScalanceXr324Switch( switchMlfb, productService ) )
            {
                // show only one folder of each type
                if ( !IsModuleInModule( switchRack, slot ) )
                {
                    return filteredCatalogItems.Where( ci => IsInFolder( ci, Xr324MediaModulesFolder ) );
                }

                return filteredCatalogItems.Where( ci => IsInFolder( ci, Xr324SfpFolder ) ); //won't be shown if not available for this port type
            }

            return filteredCatalogItems;
        }

        /// <summary>
        /// Matches the item itself or any ancestor up the ParentCatalogItem chain, so a folder and
        /// everything below it pass. It returns false once the chain ends without a match.
        /// </summary>
        static bool IsInFolder( ICatalogItem catalogItem, string folderId )
        {
            var parent = catalogItem;
            while ( parent != null )
            {
                if ( parent.Id == folderId )
                {
                    return true;
                }

                parent = parent.ParentCatalogItem;
            }

            return false;
        }

        static bool IsModuleInModule( Rack switchRack, Slot slot )
        {
            // If the slot's source is not a Rack, the cast yields null, which differs from the
            // switch rack, so the result is true.
            return ( slot.Source as Rack ) != switchRack;
        }
    }
}
