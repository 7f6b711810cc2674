/*
 * Groups a primary order number and a base-type order number with an optional list of secondary
 * order-number lines. Equality and hashing cover all three. Clone copies the list and each of its
 * items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace MitaNia.SizerAdapter.Models
{
    public class OrderNumbers : IOrderNumbers
    {
        public string PrimaryOrderNumber { get; }

        public string BaseTypeOrderNumber { get; }

        /// <summary>
        /// May be null, and Equals treats a null list as different from an empty list.
        /// </summary>
        public List<IOrderNumberWithQuantity> SecondaryOrderNumbers { get; private set; }


        public OrderNumbers(string primaryOrderNumber, List<IOrderNumberWithQuantity> orderNumberWithQuantities, string baseTypeOrderNumber)
        {
            PrimaryOrderNumber = primaryOrderNumber;
            SecondaryOrderNumbers = orderNumberWithQuantities;
            BaseTypeOrderNumber = baseTypeOrderNumber;
        }

        #region Equals

        /// <summary>
        /// Each secondary item is copied through its own Clone, so changing the copy's list or
        /// items leaves this instance unchanged. A null list stays null in the copy.
        /// </summary>
        public IOrderNumbers Clone()
        {
            List<IOrderNumberWithQuantity> orderNumberList = null;
            if (this.SecondaryOrderNumbers != null)
            {
                orderNumberList = new List<IOrderNumberWithQuantity>();
                orderNumberList.AddRange(this.SecondaryOrderNumbers.Select(s => s.Clone()));
            }

            return new OrderNumbers(this.PrimaryOrderNumber, orderNumberList, this.BaseTypeOrderNumber);
        }

        public bool Equals(IOrderNumbers other)
        {
            if (other is null)
                return false;

            if (this.SecondaryOrderNumbers != null && other.SecondaryOrderNumbers == null)
                return false;

            if (this.SecondaryOrderNumbers == null && other.SecondaryOrderNumbers != null)
                return false;

            // Only reached when both lists are null, so the two strings alone decide the result.
            if (this.SecondaryOrderNumbers == null || other.SecondaryOrderNumbers == null)
                return this.PrimaryOrderNumber == other.PrimaryOrderNumber && this.BaseTypeOrderNumber == other.BaseTypeOrderNumber;

            // A count mismatch exits before any per-item comparison.
            if (this.SecondaryOrderNumbers.Count != other.SecondaryOrderNumbers.Count)
                return false;

            if (this.PrimaryOrderNumber != other.PrimaryOrderNumber || this.BaseTypeOrderNumber != other.BaseTypeOrderNumber)
                return false;

            // Order matters here: the same items in a different order are not equal.
            return this.SecondaryOrderNumbers.SequenceEqual(other.SecondaryOrderNumbers);
        }

        /// <summary>
        /// Adds up element hashes plus the two string hashes. The sum does not depend on order,
        /// which is looser than the order-sensitive Equals but still gives equal objects equal
        /// hashes.
        /// </summary>
        public override int GetHashCode()
        {
            int hashOrderNumberList = 0;

            if (this.SecondaryOrderNumbers is not null)
            {
                foreach (var element in this.SecondaryOrderNumbers)
                {
                    hashOrderNumberList += element.GetHashCode();
                }
            }
            // A null PrimaryOrderNumber or BaseTypeOrderNumber adds nothing here, since Equals
            // accepts nulls.
            hashOrderNumberList += PrimaryOrderNumber?.GetHashCode() ?? 0;
            hashOrderNumberList += BaseTypeOrderNumber?.GetHashCode() ?? 0;


            return hashOrderNumberList;
        }

        #endregion
    }
}
