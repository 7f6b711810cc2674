/*
 * Lists the two-letter culture codes the application supports, English as the first fallback and
 * German as the second, and helpers that build CultureInfo sets from them. It also maps a language
 * code to a full language tag and exposes the runtime's neutral cultures and two debug cultures.
 */
using System.Globalization;

namespace Cyravex.Base.Globalization
{
    public struct SupportedCultures
    {
        public const string German = "de";
        public const string English = "en";
        public const string Spanish = "es";
        public const string French = "fr";
        public const string Italian = "it";
        public const string Russian = "ru";
        public const string Chinese = "zh";

        public const string Fallback = English;
        public const string FallbackFallback = German;
        public static readonly CultureInfo FallbackCulture = new(Fallback);
        public static readonly CultureInfo FallbackFallbackCulture = new(FallbackFallback);
        public static readonly string SiemensDe = "https://de.partner.example/";
        public static readonly string SiemensCom = "https://www.partner.example/";

        /// <summary>
        /// Holds a deferred Select query, so each enumeration of GetAll creates new CultureInfo
        /// instances.
        /// </summary>
        private static readonly IEnumerable<CultureInfo> AllCultureInfos;

        public static IEnumerable<CultureInfo> GetAll() => AllCultureInfos;

        public static IEnumerable<string> AllAsString { get; } = [German, English, Spanish, French, Italian, Russian, Chinese];

        static SupportedCultures()
        {
            // AllAsString's initializer runs before this constructor body, so the query sees all
            // seven codes.
            AllCultureInfos = AllAsString.Select(s => new CultureInfo(s));
        }

        public static IEnumerable<CultureInfo> GetAllIpcCultures()
        {
            // Returns every neutral culture the runtime knows, not only the supported list.
            return CultureInfo.GetCultures(CultureTypes.NeutralCultures);
        }

        /// <summary>
        /// Returns some additional cultures for debugging purpose.
        /// </summary>
        /// <returns>Some cultures used for debugging.</returns>
        public static IEnumerable<CultureInfo> GetDebugCultures()
        {
            yield return CultureInfo.InvariantCulture;
            yield return CultureInfo.CreateSpecificCulture("fo-FO");
        }

        public static string GetLanguageIsoCode(string language)
        {
            // Only de, it and en have their own mapping. Every other input, including es, fr, ru,
            // zh and null, gives "en-US", so "fr" maps to "en-US".
            return language switch
            {
                German => "de-DE",
                Italian => "it-IT",
                English => "en-US",
                _ => "en-US",
            };
        }
    }
}
