// Stand-in for STS_3RW.Helpers of the soft-starter tool: the number culture and the text lookup
// that the engine fills with the display texts of its elements.
using System.Collections.Concurrent;
using System.Globalization;

namespace STS_3RW.Helpers
{
    public static class DoubleExtensions
    {
        /// <summary>Culture in which the engine writes and reads numbers.</summary>
        public static CultureInfo Culture { get; set; } = CultureInfo.InvariantCulture;
    }

    public static class LocalizationHelper
    {
        private static readonly ConcurrentDictionary<string, string> Texts = new();

        /// <summary>Registers the text of a key for a language ("" for the neutral text).</summary>
        public static void SetString(string key, string language, string text) => Texts[language + "|" + key] = text;

        /// <summary>
        /// The text for the culture, else for its parent language, else the neutral text, else the key.
        /// </summary>
        public static string GetString(string key, CultureInfo cultureInfo)
        {
            for (var c = cultureInfo; c != null && !string.IsNullOrEmpty(c.Name); c = c.Parent)
            {
                if (Texts.TryGetValue(c.Name + "|" + key, out var text)) return text;
            }

            return Texts.TryGetValue("|" + key, out var neutral) ? neutral : key;
        }
    }
}
