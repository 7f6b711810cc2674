/*
 * Compares order numbers by value. Two are equal when their primary and base-type numbers match
 * and their secondary numbers build the same sorted, quantity-based text, whatever the list order.
 * A null secondary list and an empty one count as the same. GetHashCode hashes that same sorted
 * text, so values that are equal also hash equal, and the static Comparer gives one shared
 * instance.
 */
using Siemens.Sizer.ConfigurationEngineInterface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Bravaza.ECS.ConfigurationPlugin.Helpers
{
    class OrderNumbersEquals : EqualityComparer<IOrderNumbers>
    {
        public static OrderNumbersEquals Comparer { get; } = new OrderNumbersEquals();

        public override bool Equals(IOrderNumbers orderNumbers1, IOrderNumbers orderNumbers2)
        {
            if (orderNumbers1 is null && orderNumbers2 is null)
            {
                return true;
            }

            if (orderNumbers1 is null || orderNumbers2 is null)
            {
                return false;
            }

            // An empty secondary list is turned into null, so an empty list on one side and null
            // on the other do not cause a mismatch.
            List<IOrderNumberWithQuantity> secOns1 = orderNumbers1.SecondaryOrderNumbers is not null && orderNumbers1.SecondaryOrderNumbers.Count == 0 ? null : orderNumbers1.SecondaryOrderNumbers;
            List<IOrderNumberWithQuantity> secOns2 = orderNumbers2.SecondaryOrderNumbers is not null && orderNumbers2.SecondaryOrderNumbers.Count == 0 ? null : orderNumbers2.SecondaryOrderNumbers;

            var cond1 = (secOns1 is not null && secOns1.Any());
            var cond2 = (secOns2 is not null && secOns2.Any());
            // If only one side has secondary numbers the two differ, and this check also ensures
            // secOns2 is non-null below.
            if( cond1 != cond2)
            {
                return false;
            }

            if (secOns1 is not null)
            {
                // The entry counts must match before any text is built, so [A, B] against [A]
                // fails here at once.
                if (secOns1.Count != secOns2.Count)
                {
                    return false;
                }
                else
                {
                    string cf1 = BuildOrderedSecondaryOrderNumberFromQuantity(secOns1);
                    string cf2 = BuildOrderedSecondaryOrderNumberFromQuantity(secOns2);
                    if( cf1 != cf2 )
                    {
                        return false;
                    }
                }
            }

            return orderNumbers1.PrimaryOrderNumber == orderNumbers2.PrimaryOrderNumber &&
                   orderNumbers1.BaseTypeOrderNumber == orderNumbers2.BaseTypeOrderNumber;
        }

        private string BuildOrderedSecondaryOrderNumberFromQuantity(List<IOrderNumberWithQuantity> secondaryOrderNubers)
        {
            string cs = "";
            // Null entries are skipped and the rest are sorted by OrderNumber, so [B, A] and [A,
            // B] build the same text. Each entry's "number;" text goes with its Quantity to
            // ConfigurationBuilder.ReplicateString and the results are concatenated.
            foreach (var s in secondaryOrderNubers.Where(x => x is not null).OrderBy(x => x.OrderNumber).ToArray())
            {
                if (s is not null)
                {
                    cs += ConfigurationBuilder.ReplicateString($"{s.OrderNumber};", s.Quantity);
                }
            }
            return cs;
        }

        public override int GetHashCode(IOrderNumbers orderNumbers)
        {
            HashCode hash = new HashCode();

            // A null argument hashes as an empty HashCode.
            if (orderNumbers is not null)
            {
                hash.Add(orderNumbers.PrimaryOrderNumber);
                hash.Add(orderNumbers.BaseTypeOrderNumber);
            }

            // An empty secondary list adds nothing, just like null, which matches how Equals
            // treats the two.
            if (orderNumbers?.SecondaryOrderNumbers is not null && orderNumbers.SecondaryOrderNumbers.Any() )
            {
                string cs = BuildOrderedSecondaryOrderNumberFromQuantity(orderNumbers.SecondaryOrderNumbers);
                hash.Add(cs);
            }

            return hash.ToHashCode();
        }
    }
}
