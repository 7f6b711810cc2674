// Missing member of this part, written from its callers (092's LoadFactory, 089's load report): an order-number pattern
// held as a string, shown as the user reads it.
namespace Siemens.Dalrilin.CPD.Common
{
    public static class MlfbRegexExtensions
    {
        /// <summary>
        /// The pattern without anchors, each wildcard shown as "*" (see <see cref="MlfbRegex.ToUserFriendlyString"/>);
        /// null for null.
        /// </summary>
        public static string ToUserFriendlyString(this string mlfbPattern)
        {
            return ((MlfbRegex)mlfbPattern)?.ToUserFriendlyString();
        }
    }
}
