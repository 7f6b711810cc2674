namespace Siemens.Sizer.ConfigurationEngineInterface
{
    /// <summary>
    /// An order number together with the quantity in which it is ordered.
    /// </summary>
    public interface IOrderNumberWithQuantity
    {
        /// <summary>
        /// Descriptive text of the article.
        /// </summary>
        string ArticleText { get; }

        /// <summary>
        /// Manufacturer of the article.
        /// </summary>
        string Manufacturer { get; }

        /// <summary>
        /// The order number of the article.
        /// </summary>
        string OrderNumber { get; }

        /// <summary>
        /// The ordered quantity.
        /// </summary>
        int Quantity { get; }

        /// <summary>
        /// Creates a copy of this order number.
        /// </summary>
        IOrderNumberWithQuantity Clone();

        /// <summary>
        /// Returns true if the given order number with quantity is equal to this one.
        /// </summary>
        bool Equals(IOrderNumberWithQuantity other);
    }
}
