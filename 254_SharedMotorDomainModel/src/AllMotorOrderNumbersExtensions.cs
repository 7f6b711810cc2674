/*
 * Compares two AllMotorOrderNumbers through OrderNumberHelper.CompareOrderNumbersIgnoreOrder, one
 * set pair at a time, after settling the null cases first.
 */
using Shared.Common.DomainServices.Commons.Helpers;

namespace Shared.Motor.DomainModel
{
    public static class AllMotorOrderNumbersExtensions
    {

        public static bool EqualsIgnoreOrder(this AllMotorOrderNumbers allMotorOrderNumbers,
            AllMotorOrderNumbers other)
        {
            // Null handling comes first: two nulls are equal and exactly one null is unequal, so
            // the default branch runs only when both arguments are non-null. Example:
            // EqualsIgnoreOrder(null, null) returns true, while a non-null value against null
            // returns false.
            switch (allMotorOrderNumbers)
            {
                case null when other == null:
                    return true;
                case null when other != null:
                case not null when other == null:
                    return false;
                default:
                {
                    // Each pair of sets is passed as a tuple, motor first, then gearbox, then
                    // inverter, and the first mismatch returns false. Passing all three breaks out
                    // of the switch to the final true.
                    if (!OrderNumberHelper.CompareOrderNumbersIgnoreOrder((allMotorOrderNumbers.MotorOrderNumbers,
                            other.MotorOrderNumbers)))
                    {
                        return false;
                    }

                    if (!OrderNumberHelper.CompareOrderNumbersIgnoreOrder((allMotorOrderNumbers.GearBoxOrderNumbers,
                            other.GearBoxOrderNumbers)))
                    {
                        return false;
                    }

                    if (!OrderNumberHelper.CompareOrderNumbersIgnoreOrder((allMotorOrderNumbers.DriveSystemInverterOrderNumbers,
                            other.DriveSystemInverterOrderNumbers)))
                    {
                        return false;
                    }

                    break;
                }
            }

            return true;
        }
    }
}
