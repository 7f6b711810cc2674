/*
 * Percent-encodes eight characters in a string, with one escape constant per character.
 */
namespace Cyravex.Net {
    public class Email {
        public const string Ampersand = "%26";
        public const string Colon = "%3A";
        public const string HorizontalTab = "%09";
        public const string NewLine = "%0A";
        public const string Percent = "%25";
        public const string Question = "%3F";
        public const string Quote = "%22";
        public const string Space = "%20";

        /// <summary>
        /// "%" is replaced first so that escapes added by later steps keep their own percent sign.
        /// For example, "a b" becomes "a%20b", whereas escaping "%" last would give "a%2520b". A
        /// null str throws NullReferenceException.
        /// </summary>
        public static string Normalize(string str) {
            str = str.Replace("%", Percent);
            str = str.Replace("&", Ampersand);
            str = str.Replace(":", Colon);
            str = str.Replace("\t", HorizontalTab);
            str = str.Replace("\n", NewLine);
            str = str.Replace("?", Question);
            str = str.Replace("\"", Quote);
            str = str.Replace(" ", Space);
            return str;
        }
    }
}
