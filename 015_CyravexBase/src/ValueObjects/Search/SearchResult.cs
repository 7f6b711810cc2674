namespace Cyravex.Base.ValueObjects.Search
{
    /// <summary>
    /// Holds an article number with its base number; TotalCount is set separately and stays zero
    /// until assigned.
    /// </summary>
    public class SearchResult
    {
        /// <summary>
        /// A found order number that is its own article (no base article).
        /// </summary>
        public SearchResult(string mlfb)
            : this(mlfb, null)
        {
        }

        public SearchResult(string mlfb, string baseMlfb)
        {
            Mlfb = mlfb;
            BaseMlfb = baseMlfb;
        }

        public string BaseMlfb { get; set; }
        public string Mlfb { get; set; }
        public int TotalCount { get; set; }
    }
}
