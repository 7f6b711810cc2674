/*
 * Node of the printed article tree. The list providers fill its id, article number, text,
 * hyperlinks and children, and mark placeholder nodes.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects
{
    /// <summary>
    /// Sets what the debugger shows for a leaf.
    /// </summary>
    [DebuggerDisplay("Text={TextContent}, ArticleNumber={ArticleNumber}, Price={Price}, IsFailSafe={IsFailSafe}")]
    public class ArticleCatalogLeaf
    {
        public string Id { get; set; } = null!;
        public string ArticleNumber { get; set; } = null!;
        /// <summary>
        /// Left unassigned by default; CreateLeavesBy and the placeholder code set it to a list.
        /// </summary>
        public IList<ArticleCatalogLeaf> Children { get; set; } = null!;
        public byte[] ImageAsBytes { get; set; } = null!;
        public bool IsFailSafe { get; set; }
        public bool IsArticle { get; set; }
        public string? Price { get; set; }
        public string TextContent { get; set; } = null!;
        public bool DontShowWhiteBackground { get; set; }
        public bool IsPlaceholder { get; set; }
        public string? MlfbHyperlink { get; set; }
        public string? TechnicalCompareHyperLink { get; set; }
        public string? TechnicalCompareText { get; set; }
        public bool HideSubHeader { get; set; }
    }
}
