/*
 * Immutable value that holds an article's text, manufacturer, order number and quantity and
 * compares by value. Clone copies the four values into a new instance; Equals(object) accepts only
 * this concrete class and passes to the interface overload, which compares the same four fields
 * that GetHashCode combines.
 */
using System;

namespace Siemens.Sizer.ConfigurationEngineInterface.Implementation
{
    public sealed class OrderNumberWithQuantity : IOrderNumberWithQuantity
    {
        public string ArticleText { get; }
        public string Manufacturer { get; }
        public string OrderNumber { get; }
        public int Quantity { get; }

        /// <summary>
        /// Every parameter is optional, so a bare call gives null strings and a quantity of zero.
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


        public override bool Equals(object obj)
        {
            // Another implementation of the interface is rejected here even when its values match,
            // though the typed overload would accept it.
            if (!(obj is OrderNumberWithQuantity other))
            {
                return false;
            }

            return Equals((IOrderNumberWithQuantity)other);
        }

        public bool Equals(IOrderNumberWithQuantity other)
        {
            if (other == null)
            {
                return false;
            }

            // A null on one side only means unequal; two nulls fall through and count as equal
            // through the "?? true" below.
            if ((ArticleText == null && other.ArticleText != null) ||
                (ArticleText != null && other.ArticleText == null) ||
                (Manufacturer == null && other.Manufacturer != null) ||
                (Manufacturer != null && other.Manufacturer == null) ||
                (OrderNumber == null && other.OrderNumber != null) ||
                (OrderNumber != null && other.OrderNumber == null))
            {
                return false;
            }

            // String fields are compared ordinally and case-sensitively, so "abc" and "ABC"
            // differ.
            return ((ArticleText?.Equals(other.ArticleText) ?? true) &&
                     (Manufacturer?.Equals(other.Manufacturer) ?? true) &&
                     (OrderNumber?.Equals(other.OrderNumber) ?? true) &&
                      Quantity.Equals(other.Quantity));
        }
        public override int GetHashCode()
        {
            // Overflow from the multiplications wraps silently in the default unchecked context.
            var hashCode = 1937112770;
            hashCode = hashCode * -1521134295 + (OrderNumber?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + Quantity.GetHashCode();
            hashCode = hashCode * -1521134295 + (ArticleText?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + (Manufacturer?.GetHashCode() ?? 0);
            return hashCode;
        }

    }
}
