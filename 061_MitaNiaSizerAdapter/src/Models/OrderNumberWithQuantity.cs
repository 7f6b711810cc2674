/*
 * Holds an article line made of text, manufacturer, order number and quantity, with value equality
 * across all four fields and a field-by-field Clone.
 */
using Siemens.Sizer.ConfigurationEngineInterface;

namespace MitaNia.SizerAdapter.Models
{
    public sealed class OrderNumberWithQuantity : IOrderNumberWithQuantity
    {
        public string ArticleText { get; }

        public string Manufacturer { get; }

        public string OrderNumber { get; }

        public int Quantity { get; }

        /// <summary>
        /// All parameters are optional, so a bare constructor call gives null strings and quantity
        /// 0.
        /// </summary>
        public OrderNumberWithQuantity(string articleText = null, string manufacturer = null, string orderNumber = null, int quantity = 0)
        {
            ArticleText = articleText;
            Manufacturer = manufacturer;
            OrderNumber = orderNumber;
            Quantity = quantity;
        }

        public IOrderNumberWithQuantity Clone()
        {
            return new OrderNumberWithQuantity(ArticleText, Manufacturer, OrderNumber, Quantity);
        }

        #region Equals


        public override bool Equals(object obj)
        {
            // Only this concrete class can be equal here, while the interface overload below
            // accepts any IOrderNumberWithQuantity implementation.
            if (obj is not OrderNumberWithQuantity secondOrderNumber)
                return false;
            return Equals(secondOrderNumber);
        }

        public bool Equals(IOrderNumberWithQuantity other)
        {
            if (other is null)
                return false;
            // The string == comparison is ordinal and case-sensitive, and two nulls count as
            // equal.
            return this.ArticleText == other.ArticleText &&
                this.Manufacturer == other.Manufacturer &&
                this.OrderNumber == other.OrderNumber &&
                this.Quantity == other.Quantity;
        }


        /// <summary>
        /// Sums the hashes of the fields, with a null field adding 0. Objects that Equals treats as
        /// equal therefore get the same hash, and because a sum is order-free, swapped text values
        /// hash the same.
        /// </summary>
        public override int GetHashCode()
        {
            int hashOrderNumberWithQuantity = 0;

            hashOrderNumberWithQuantity += OrderNumber?.GetHashCode() ?? 0;
            hashOrderNumberWithQuantity += Quantity.GetHashCode();
            hashOrderNumberWithQuantity += ArticleText?.GetHashCode() ?? 0;
            hashOrderNumberWithQuantity += Manufacturer?.GetHashCode() ?? 0;
            return hashOrderNumberWithQuantity;
        }

        #endregion

    }
}
