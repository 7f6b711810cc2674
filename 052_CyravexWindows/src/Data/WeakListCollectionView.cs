using System.Collections;
using System.Windows.Data;

namespace Cyravex.Windows.Data
{
    /// <summary>
    /// A <see cref="ListCollectionView"/> over a list (sorting, grouping, filtering as usual) that follows the
    /// list's changes through a weak event, so that a long-living list does not keep its views alive.
    /// </summary>
    public class WeakListCollectionView : ListCollectionView
    {
        public WeakListCollectionView(IList list)
            : base(list)
        {
            // CollectionView subscribes to the list through the weak CollectionChangedEventManager; nothing
            // more is held here.
        }
    }
}
