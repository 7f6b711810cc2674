/*
 * Counts the positions where two strings hold different characters. Zip stops at the shorter
 * string, so "ab" against "abc" gives 0.
 */
using System.Linq;

namespace Cyravex.Text.TextSimilarities
{
    internal class HammingDistance
    {
        #region public methods
        public int GetDistance(string source, string target)
        {
            return source.Zip(target, (leftChar, rightChar) => leftChar - rightChar == 0 ? 0 : 1).Sum();
        }
        #endregion
    }
}
