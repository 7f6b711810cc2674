namespace Cyravex.Windows.Converters.Math
{

    // ReSharper disable once IdentifierTypo
    public enum ComparisonResult
    {

        /// <summary>
        /// NaN is the result when a value is not a number and cannot be compared.
        /// </summary>
        Equal,
        Greater,
        Smaller,
        // ReSharper disable once InconsistentNaming
        NaN

    }

}
