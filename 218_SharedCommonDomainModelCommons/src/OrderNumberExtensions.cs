namespace Shared.Common.DomainModel.Commons
{
    /// <summary>
    /// Extension form of the MLFB notation helpers of <see cref="ArticleWithQuantity"/>.
    /// </summary>
    public static class OrderNumberExtensions
    {
        /// <summary>
        /// Removes the hyphens of the MLFB; the part from "-Z " on is kept as it is.
        /// </summary>
        public static string RemoveHyphens(this string orderNumber) => ArticleWithQuantity.RemoveHyphens(orderNumber);

        /// <summary>
        /// Extension form of <see cref="ArticleWithQuantity.AddHyphens(string)"/>.
        /// </summary>
        public static string AddHyphens(this string orderNumber) => ArticleWithQuantity.AddHyphens(orderNumber);

        /// <summary>
        /// Extension form of <see cref="OrderNumberOperations.IsMergeable(string, string)"/>.
        /// </summary>
        public static bool IsMergeable(this string baseOrderNumber, string orderNumber2Merge) => OrderNumberOperations.IsMergeable(baseOrderNumber, orderNumber2Merge);
    }
}
