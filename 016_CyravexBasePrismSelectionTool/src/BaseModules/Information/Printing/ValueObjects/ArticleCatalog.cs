/*
 * Top-level print object for an article list, holding the leaf tree plus the fail-safe, article
 * and price footnote texts.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects
{
    /// <summary>
    ///     Catalog structure for article list
    /// </summary>
    public class ArticleCatalog : PrintObjectWithSiemensHeader
    {
        /// <summary>
        /// Not initialized here; the creator must assign it before use.
        /// </summary>
        public List<ArticleCatalogLeaf> CatalogEntries { get; set; } = null!;
        public string FailSafeText { get; set; } = null!;
        public string ArticleFootNote { get; set; } = null!;
        public string? PriceFootNote { get; set; } = null!;
    }
}
