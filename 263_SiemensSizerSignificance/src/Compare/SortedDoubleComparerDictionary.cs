/*
 * Keys within 1e-9 of each other collide as one key, because DoubleComparer orders them.
 */
using System.Collections.Generic;

namespace Siemens.Sizer.Significance.Compare
{
    public class SortedDoubleComparerDictionary<T> : SortedDictionary<double, T>
    {
        public SortedDoubleComparerDictionary()
            : base(new DoubleComparer())
        {
        }
    }
}
