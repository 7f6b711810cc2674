/*
 * Throws KeyValuePairAssertException when the two pairs differ according to EqualsAcceptsNull.
 */
using System.Collections.Generic;

namespace Cyravex.Test
{
    public static class KeyValuePairAssert<TKey, TValue>
    {
        #region static methods
        public static void AreEqual(KeyValuePair<TKey, TValue> expected, KeyValuePair<TKey, TValue> actual)
        {
            if (!expected.EqualsAcceptsNull(actual))
                throw new KeyValuePairAssertException("different keys");
        }
        #endregion
    }
}
