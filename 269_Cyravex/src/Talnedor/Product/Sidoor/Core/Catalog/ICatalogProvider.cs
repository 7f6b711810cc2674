/*
 * Declares one method that builds catalog meta information for a slot type from its slots and a
 * main article; callers that omit editAccessories pass false.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Talnedor.Product.Sidoor.Core.Models;

namespace Cyravex.Talnedor.Product.Sidoor.Core.Catalog
{
    internal interface ICatalogProvider
    {
        CatalogMetaInfos CreateCatalogMetaInfos(string slotType, IEnumerable<Slot> slots, Article mainArticle, bool editAccessories = false);
    }
}
