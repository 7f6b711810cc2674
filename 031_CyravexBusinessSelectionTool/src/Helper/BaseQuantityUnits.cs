namespace Cyravex.Business.SelectionTool.Helper {
    /// <summary>
    /// These are short base quantity unit codes compared as exact strings, so case and spelling
    /// matter. Unknown is a plain word rather than a code and stands for any unrecognized unit.
    /// </summary>
    public struct BaseQuantityUnits {
        /// <summary>
        /// The id of the base quantity unit for pieces
        /// </summary>
        public const string Piece = "ST";

        /// <summary>
        /// The id of the base quantity unit for meters
        /// </summary>
        public const string Meter = "M";

        /// <summary>
        /// The id of the base quantity unit for package
        /// </summary>
        public const string Package = "PK";

        /// <summary>
        /// The id of the base quantity unit for set
        /// </summary>
        public const string Set = "SZ";

        /// <summary>
        /// The id of the base quantity unit for unknown
        /// </summary>
        public const string Unknown = "Unknown";
    }
}
