/*
 * Lists start page language keys as two-letter ISO 639-1 codes, plus Any, which is a word rather
 * than a code.
 */
namespace Cyravex.Base.ValueObjects.StartPages
{
    public struct StartPageLanguages
    {
        public const string Any = "Any";

        public const string German = "de";

        public const string English = "en";

        public const string Spanish = "es";

        public const string French = "fr";

        public const string Italian = "it";

        public const string Russian = "ru";

        public const string Chinese = "zh";
    }
}
