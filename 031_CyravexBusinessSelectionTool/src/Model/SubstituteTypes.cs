namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// String constants for the different types of substitutions, with which an
    /// article can be replaced with another algorithm.
    /// </summary>
    public struct SubstituteTypes
    {
        /// <summary>
        /// The delete type
        /// </summary>
        public const string Delete = "delete";

        /// <summary>
        /// The active(latest) state of the substitution.
        /// </summary>
        public const string Active = "active";

        /// <summary>
        /// The replace type 'SubstituteAvailable'
        /// </summary>
        public const string SubstituteAvailable = "replace";

        /// <summary>
        /// The replace type 'NoSubstitute'
        /// </summary>
        public const string NoSubstitute = "removed";

        /// <summary>
        /// The limited replace type mainly used by the order desk
        /// </summary>
        public const string LimitedReplace = "limitedReplace";

        /// <summary>
        /// The substitute type if nothing is found
        /// </summary>
        public const string Unknown = "unknown";

        /// <summary>
        /// When replacing an article, more than one article as 'replace' or 'minimumCapacity'.
        /// </summary>
        public const string CalculatedReplace = "CalculatedReplace";
    }
}
