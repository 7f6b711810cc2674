/*
 * Sorts a sequence of motor entries by a chosen criterion, picking the sort by the sequence's
 * runtime element type. Base type data and product data each get a five-key chain with the same
 * key order per criterion. Product data reads those keys from its BasicData and OperationalData
 * parts. Any other sequence is handed to NotAvailableSort.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.MotorSorting
{
    public class ServoNoGearSort : IMotorListSort
    {
        public IOrderedEnumerable<T> Sort<T>(SortingCriteria criteria, IEnumerable<T> sequence) where T : IMotorListSortable
        {
            // The type tests run in order, and the first match picks the sorter. Its ordered
            // result is cast back to the caller's element type.
            if( sequence is IEnumerable<MotorBaseTypeData> motorBaseTypeDatas) return (IOrderedEnumerable<T>)SortBaseTypeData(criteria, motorBaseTypeDatas);
            if( sequence is IEnumerable<MotorProductData> motorProductDatas) return (IOrderedEnumerable<T>)SortProductData(criteria, motorProductDatas);
            // Sequences of any other element type are left to NotAvailableSort.
            return new NotAvailableSort().Sort<T>(criteria, sequence);
        }

        private static IOrderedEnumerable<MotorBaseTypeData> SortBaseTypeData(SortingCriteria criteria, IEnumerable<MotorBaseTypeData> seq)
        {
            // One comparer instance serves every double-valued key in the chain. InertiaClass is
            // compared with the default comparer instead.
            var doubleComparer = new DoubleComparer();
            switch (criteria)
            {
                // Torque and Power share one ordering: shaft height first, then stall torque,
                // rated power, inertia class and rated speed as successive tie-breakers.
                case SortingCriteria.Torque:
                case SortingCriteria.Power:
                    return seq.OrderBy(gm => gm.ShaftHeight, doubleComparer)
                        .ThenBy(gm => gm.StallTorque, doubleComparer)
                        .ThenBy(gm => gm.RatedPower, doubleComparer)
                        .ThenBy(gm => gm.InertiaClass)
                        .ThenBy(gm => gm.RatedSpeed, doubleComparer);
                // For MaxTorque, stall torque becomes the primary key and shaft height moves to
                // second place.
                case SortingCriteria.MaxTorque:
                    return seq.OrderBy(gm => gm.StallTorque, doubleComparer)
                        .ThenBy(gm => gm.ShaftHeight, doubleComparer)
                        .ThenBy(gm => gm.RatedPower, doubleComparer)
                        .ThenBy(gm => gm.InertiaClass)
                        .ThenBy(gm => gm.RatedSpeed, doubleComparer);
                // The primary key here is rated torque. Inertia class only separates entries that
                // also tie on shaft height and rated power.
                case SortingCriteria.InertiaClass:
                    return seq.OrderBy(gm => gm.RatedTorque, doubleComparer)
                        .ThenBy(gm => gm.ShaftHeight, doubleComparer)
                        .ThenBy(gm => gm.RatedPower, doubleComparer)
                        .ThenBy(gm => gm.InertiaClass)
                        .ThenBy(gm => gm.RatedSpeed, doubleComparer);
                default:
                    // A constant key still returns an IOrderedEnumerable, but OrderBy is stable,
                    // so the input order is kept.
                    return seq.OrderBy(x => 1);
            }
        }

        /// <summary>
        /// Uses the same key order per criterion as SortBaseTypeData, taking the values from
        /// BasicData and OperationalData.
        /// </summary>
        private static IOrderedEnumerable<MotorProductData> SortProductData(SortingCriteria criteria, IEnumerable<MotorProductData> seq)
        {
            var doubleComparer = new DoubleComparer();
            switch (criteria)
            {
                case SortingCriteria.Torque:
                case SortingCriteria.Power:
                    return seq.OrderBy(gm => gm.BasicData.ShaftHeight, doubleComparer)
                        .ThenBy(gm => gm.OperationalData?.StallTorque, doubleComparer)
                        .ThenBy(gm => gm.OperationalData?.RatedPower, doubleComparer)
                        .ThenBy(gm => gm.BasicData.InertiaClass)
                        .ThenBy(gm => gm.OperationalData?.RatedSpeed, doubleComparer);
                case SortingCriteria.MaxTorque:
                    return seq.OrderBy(gm => gm.OperationalData?.StallTorque, doubleComparer)
                        .ThenBy(gm => gm.BasicData.ShaftHeight, doubleComparer)
                        .ThenBy(gm => gm.OperationalData?.RatedPower, doubleComparer)
                        .ThenBy(gm => gm.BasicData.InertiaClass)
                        .ThenBy(gm => gm.OperationalData?.RatedSpeed, doubleComparer);
                case SortingCriteria.InertiaClass:
                    return seq.OrderBy(gm => gm.OperationalData?.RatedTorque, doubleComparer)
                        .ThenBy(gm => gm.BasicData.ShaftHeight, doubleComparer)
                        .ThenBy(gm => gm.OperationalData?.RatedPower, doubleComparer)
                        .ThenBy(gm => gm.BasicData.InertiaClass)
                        .ThenBy(gm => gm.OperationalData?.RatedSpeed, doubleComparer);
                default:
                    // Criteria without a case keep the input order, as for base type data.
                    return seq.OrderBy(x => 1);
            }
        }
    }
}
