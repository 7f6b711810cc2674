/*
 * A node in a doubly linked chain: each item has a key, a value and settable links to the items
 * before and after it; setting one link leaves the other item unchanged.
 */
using System.Diagnostics;

namespace Cyravex.Navigation
{
    [DebuggerDisplay("Key={Key}, Successor={Successor}, Predecessor={Predecessor}, Value={Value}, Visited={Visited}")]
    public class NavigationItem<TKey, TValue>
    {
        #region Properties

        public TKey Key { get; set; }
        public NavigationItem<TKey, TValue> Predecessor { get; set; }
        public NavigationItem<TKey, TValue> Successor { get; set; }
        public TValue Value { get; set; }

        #endregion
    }
}
