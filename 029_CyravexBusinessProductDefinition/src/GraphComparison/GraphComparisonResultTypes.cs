namespace Cyravex.Business.ProductDefinition.GraphComparison
{
    /// <summary>
    /// The result of comparing entities between two graphs.
    /// </summary>
    public enum GraphComparisonResultTypes
    {
        EntityAdded,
        EntityRemoved,
        EntityModified,
        /// <summary>
        /// Does not signify a comparison result - used to indicate no result
        /// </summary>
        None
    }
}
