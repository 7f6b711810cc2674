/*
 * Tree node for Ipc item lists, carrying Mlfb, hyperlink, optional price, name, description and
 * article flag. Children may be null.
 */
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects
{
    public class IpcArticleTreeItem
    {
        public string Mlfb { get; set; }
        public string Hyperlink { get; set; } = null!;
        public string? Price { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsArticle { get; set; }
        public IList<IpcArticleTreeItem>? Children { get; set; }
    }
}
