using System.Collections.Generic;

namespace Cyravex.Base.ValueObjects
{
    /// <summary>
    /// One news item; title and text are keyed by the two-letter language code, e.g. "de".
    /// </summary>
    public class BreakingNews
    {
        public Dictionary<string, string> Title { get; } = new Dictionary<string, string>();

        public Dictionary<string, string> Text { get; } = new Dictionary<string, string>();
    }
}
