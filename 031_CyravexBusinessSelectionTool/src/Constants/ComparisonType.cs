namespace Cyravex.Business.SelectionTool.Constants
{
    /// <summary>
    /// Defines different comparison types
    /// </summary>
    public enum ComparisonType
    {
        /// <summary>
        /// Equal
        /// </summary>
        Equal,

        /// <summary>
        /// Greater than
        /// </summary>
        GreaterThan,

        /// <summary>
        /// Greater than or equal
        /// </summary>
        GreaterThanOrEqual,

        /// <summary>
        /// Less than
        /// </summary>
        LessThan,

        /// <summary>
        /// Less than or equal
        /// </summary>
        LessThanOrEqual
    }
}
