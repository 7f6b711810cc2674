/*
 * Property key tree node with an optional unit for value conversion and child nodes shown nested
 * under it.
 */
using System.Collections.Generic;
using Cyravex.Base.Locale;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.ValueObject;

public class ArticlePropertyKeyTreeItem : PropertyKeyTreeItemBase
{
    public Unit PreferredUnit { get; }
    public IEnumerable<ArticlePropertyKeyTreeItem> Children { get; set; }

    /// <summary>
    /// A null preferredUnit means values are shown unconverted; Children starts empty, which ends
    /// the recursion in ArticleDbPropertiesProvider.
    /// </summary>
    public ArticlePropertyKeyTreeItem(string key, Unit preferredUnit = null)
        : base(key)
    {
        PreferredUnit = preferredUnit;
        Children = new List<ArticlePropertyKeyTreeItem>();
    }
}
