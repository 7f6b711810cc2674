using System.Text.RegularExpressions;

namespace Cyravex.Base.Web
{
    /// <summary>
    /// The cloud environments a connection code can select, and the pattern of the stage addresses.
    /// </summary>
    public static class WebConstants
    {
        /// <summary>
        /// Parsed from the configured connection code by name; an unknown code gives the first value,
        /// the live environment.
        /// </summary>
        public enum Environments
        {
            SiemensLive,
            SiemensStage,
            Cyravex,
            CyravexLocalhost
        }

        /// <summary>
        /// Stage hosts, the fixed one and its numbered or named slots (e.g. stage-2.selectiontool.example).
        /// </summary>
        public static readonly Regex SiemensStageBaseUrlRegex =
            new Regex(@"^https?://stage[\w-]*\.selectiontool\.example", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
    }
}
