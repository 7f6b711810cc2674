/*
 * Holds an order's primary and base type order numbers plus a list of secondary order numbers with
 * quantities, and gives it value semantics. Clone builds a new list of cloned entries, so the copy
 * does not share the source's list. Equals and GetHashCode compare the three values field by
 * field, treating two nulls as equal.
 */
using Siemens.Sizer.ConfigurationEngineInterface;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Sizer.ConfigurationEngineInterface.Implementation
{
    public sealed class OrderNumbers : IOrderNumbers
    {
        #region Properties

        public string PrimaryOrderNumber { get; }

        public List<IOrderNumberWithQuantity> SecondaryOrderNumbers { get; }

        public string BaseTypeOrderNumber { get; }

        #endregion Properties


        #region Constructor

        /// <summary>
        /// Every argument defaults to null and is stored as given; the list is kept by reference,
        /// not copied.
        /// </summary>
        public OrderNumbers(string? primaryOrderNumber = null,
            List<IOrderNumberWithQuantity>? secondaryOrderNumbers = null,
            string? baseTypeOrderNumber = null)
        {
            PrimaryOrderNumber = primaryOrderNumber;
            SecondaryOrderNumbers = secondaryOrderNumbers;
            BaseTypeOrderNumber = baseTypeOrderNumber;
        }
        #region ICloneable Members

        public IOrderNumbers Clone()
        {
            // A null list stays null rather than becoming an empty list.
            return new OrderNumbers(this.PrimaryOrderNumber,
                this.SecondaryOrderNumbers == null ? null : new List<IOrderNumberWithQuantity>(this.SecondaryOrderNumbers.Select(s => s.Clone())),
                this.BaseTypeOrderNumber);
        }
        #endregion ICloneable Members

        #endregion

        #region Method override

        public override bool Equals(object obj)
        {
            // Only the concrete OrderNumbers type matches here; any other IOrderNumbers
            // implementation passed as object gives false.
            if (obj is OrderNumbers orderNumbers)
                return Equals(orderNumbers);

            return false;
        }
        public bool Equals(IOrderNumbers other)
        {
            if (other == null) return false;

            // Returns false when exactly one side of a field is null, e.g. primary "A" against
            // null; this also keeps SequenceEqual below from receiving a null list.
            if ((this.PrimaryOrderNumber != null && other.PrimaryOrderNumber == null)
                || (this.PrimaryOrderNumber == null && other.PrimaryOrderNumber != null)
                || (this.SecondaryOrderNumbers != null && other.SecondaryOrderNumbers == null)
                || (this.SecondaryOrderNumbers == null && other.SecondaryOrderNumbers != null)
                || (this.BaseTypeOrderNumber != null && other.BaseTypeOrderNumber == null)
                || (this.BaseTypeOrderNumber == null && other.BaseTypeOrderNumber != null))
            {
                return false;
            }

            // When both sides are null, the ?? true counts that field as equal; SequenceEqual
            // requires the same entries in the same order.
            if ((this.PrimaryOrderNumber?.Equals(other.PrimaryOrderNumber) ?? true) &&
                (this.SecondaryOrderNumbers?.SequenceEqual(other.SecondaryOrderNumbers) ?? true) &&
                (this.BaseTypeOrderNumber?.Equals(other.BaseTypeOrderNumber) ?? true))
            {
                return true;
            }

            return false;
        }
        public override int GetHashCode()
        {
            // Null strings and a null list each add 0 at their step.
            int hash = 1937112770;

            hash = (hash * -1521134295) + (PrimaryOrderNumber?.GetHashCode() ?? 0);
            hash = (hash * -1521134295) + (this.SecondaryOrderNumbers?.Aggregate(0, (val, item) => item.GetHashCode()) ?? 0);
            hash = (hash * -1521134295) + (BaseTypeOrderNumber?.GetHashCode() ?? 0);

            return hash;
        }

        #endregion
    }
}
