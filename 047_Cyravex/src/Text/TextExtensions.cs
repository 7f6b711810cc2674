using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Text.TextSimilarities;

namespace Cyravex.Text
{
    /// <summary>
    /// String extensions over the text helpers of this namespace.
    /// </summary>
    public static class TextExtensions
    {
        /// <summary>
        /// Number of positions at which the two strings differ (<see cref="TextSimilarities.HammingDistance"/>;
        /// the longer string's extra characters do not count).
        /// </summary>
        public static int HammingDistance(this string source, string target)
        {
            return new TextSimilarities.HammingDistance().GetDistance(source, target);
        }

        /// <summary>
        /// Splits a text joined by <see cref="MultiValueStringHelper.Merge(IEnumerable{string})"/>
        /// (separator "#-;-#") into its values.
        /// </summary>
        public static List<string> MultiValueStringToList(this string multiValueString)
        {
            // An empty text is what Merge makes of no values.
            return multiValueString.Length == 0
                ? new List<string>()
                : multiValueString.Split(new[] { "#-;-#" }, StringSplitOptions.None).ToList();
        }
    }
}
