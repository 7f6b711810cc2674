/*
 * Abstract article-list item built from an Mlfb. Subclasses supply its maximum count and the
 * accessory entries that belong to it.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Periphery;

internal abstract class PeripheryItem : ArticleListItem
{
    protected PeripheryItem(string mlfb)
    {
        Mlfb = mlfb;
    }
    
    public abstract int GetMaxCount();
    
    public abstract IReadOnlyList<PeripheryMlfbMaxCountData> AccessoryList { get; }
}
