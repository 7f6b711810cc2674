/*
 * Orders lists of motor candidates by a chosen criterion. A sequence is routed by its runtime
 * element type to a geared-drive branch, a plain-motor branch, or a fallback to NotAvailableSort.
 * Each branch turns the criterion into a leading key followed by a fixed chain of tie-breakers.
 * One shared DoubleComparer handles every floating-point key. The geared chains add gearbox keys
 * after the motor keys, and criteria without a case keep the input order. Results are deferred
 * LINQ queries, so keys are read only when the caller enumerates them.
 */
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Motor.DomainServices.MotorSorting
{
    public class ServoPlanetarySort : IMotorListSort
    {
        /// <summary>
        /// One instance serves every double-valued key in both branches, so all such keys are
        /// compared by the same rule; InertiaClass and Stages use the default comparer instead.
        /// </summary>
        private readonly DoubleComparer _doubleComparer = new DoubleComparer();
        /// <summary>
        /// The type tests run in order: geared data first, then motor data, and any other element
        /// type goes to the fallback.
        /// </summary>
        public IOrderedEnumerable<T> Sort<T>(SortingCriteria criteria, IEnumerable<T> sequence) where T : IMotorListSortable
        {
            // The test looks at the runtime type of the sequence object, not at its items, so an
            // empty list of geared data still takes this path; the typed result is then cast back
            // to the caller's T.
            if (sequence is IEnumerable<GearedMotorOrDriveSystemData> geared)
            {
                return (IOrderedEnumerable<T>)SortGeared(criteria, geared);
            }

            if (sequence is IEnumerable<MotorProductDataWithThermalParameter> motor)
            {
                return (IOrderedEnumerable<T>)PreSortMotors(criteria, motor);
            }

            // The fallback receives the criteria and sequence unchanged.
            return new NotAvailableSort().Sort(criteria, sequence);
        }

        private IOrderedEnumerable<GearedMotorOrDriveSystemData> SortGeared(SortingCriteria criteria, IEnumerable<GearedMotorOrDriveSystemData> seq)
        {
            switch (criteria)
            {
                // Price and RatedSpeed have no key of their own here, so they share the
                // shaft-height-first chain. For example, two drives with equal shaft height and
                // stall torques 5 and 8 come out 5 first. Gearbox size, stages, ratio and output
                // torque decide only when every motor key ties.
                case SortingCriteria.Price:
                case SortingCriteria.RatedSpeed:
                    return seq
                        .OrderBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight, _doubleComparer)
                        .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.StallTorque, _doubleComparer)
                        .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower, _doubleComparer)
                        .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.InertiaClass)
                        .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedSpeed, _doubleComparer)
                        .ThenBy(gm => gm.GearBoxData.SizeIndex, _doubleComparer)
                        .ThenBy(gm => gm.GearBoxData.Stages)
                        .ThenBy(gm => gm.GearBoxData.Ratio, _doubleComparer)
                        .ThenBy(gm => gm.GearBoxData.RatedOutputTorque, _doubleComparer);
                // Uses the same tie-breakers as the Price chain, but stall torque and shaft height
                // swap places so stall torque leads.
                case SortingCriteria.PackageCode:
                    return seq
                        .OrderBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.StallTorque, _doubleComparer)
                        .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight, _doubleComparer)
                        .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower, _doubleComparer)
                        .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.InertiaClass)
                        .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedSpeed, _doubleComparer)
                        .ThenBy(gm => gm.GearBoxData.SizeIndex, _doubleComparer)
                        .ThenBy(gm => gm.GearBoxData.Stages)
                        .ThenBy(gm => gm.GearBoxData.Ratio, _doubleComparer)
                        .ThenBy(gm => gm.GearBoxData.RatedOutputTorque, _doubleComparer);
                // Rated torque leads, and stall torque is dropped from the remaining chain rather
                // than moved.
                case SortingCriteria.RatedTorque:
                    return seq
                        .OrderBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedTorque, _doubleComparer)
                        .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight, _doubleComparer)
                        .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower, _doubleComparer)
                        .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.InertiaClass)
                        .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedSpeed, _doubleComparer)
                        .ThenBy(gm => gm.GearBoxData.SizeIndex, _doubleComparer)
                        .ThenBy(gm => gm.GearBoxData.Stages)
                        .ThenBy(gm => gm.GearBoxData.Ratio, _doubleComparer)
                        .ThenBy(gm => gm.GearBoxData.RatedOutputTorque, _doubleComparer);
                // Gearbox size index leads and is not repeated among the later gearbox keys.
                case SortingCriteria.SizeIndex:
                    return seq
                        .OrderBy(gm => gm.GearBoxData.SizeIndex, _doubleComparer)
                        .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight, _doubleComparer)
                        .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.StallTorque, _doubleComparer)
                        .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower, _doubleComparer)
                        .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.InertiaClass)
                        .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedSpeed, _doubleComparer)
                        .ThenBy(gm => gm.GearBoxData.Stages)
                        .ThenBy(gm => gm.GearBoxData.Ratio, _doubleComparer)
                        .ThenBy(gm => gm.GearBoxData.RatedOutputTorque, _doubleComparer);
                // A constant key makes every element equal, and because LINQ's OrderBy is stable
                // the input order survives. The caller still gets an IOrderedEnumerable it can
                // extend with ThenBy.
                default:
                    return seq.OrderBy(x => 1);
            }
        }

        /// <summary>
        /// Mirrors the geared leading keys but stops after the motor keys, since these items carry
        /// no gearbox data.
        /// </summary>
        private IOrderedEnumerable<MotorProductDataWithThermalParameter> PreSortMotors(SortingCriteria criteria, IEnumerable<MotorProductDataWithThermalParameter> seq)
        {
            switch (criteria)
            {
                // With no gearbox present, SizeIndex has nothing to sort on and joins Price and
                // RatedSpeed on the shaft-height chain.
                case SortingCriteria.Price:
                case SortingCriteria.SizeIndex:
                case SortingCriteria.RatedSpeed:
                    // OperationalData is read with ?., so a motor without operational data yields
                    // a null key instead of throwing. BasicData is dereferenced directly and must
                    // be non-null.
                    return seq
                        .OrderBy(gm => gm.MotorProductData.BasicData.ShaftHeight, _doubleComparer)
                        .ThenBy(gm => gm.MotorProductData.OperationalData?.StallTorque, _doubleComparer)
                        .ThenBy(gm => gm.MotorProductData.OperationalData?.RatedPower, _doubleComparer)
                        .ThenBy(gm => gm.MotorProductData.BasicData.InertiaClass)
                        .ThenBy(gm => gm.MotorProductData.OperationalData?.RatedSpeed, _doubleComparer);
                // Stall torque leads, then shaft height, matching the geared PackageCode order.
                case SortingCriteria.PackageCode:
                    return seq
                        .OrderBy(gm => gm.MotorProductData.OperationalData?.StallTorque, _doubleComparer)
                        .ThenBy(gm => gm.MotorProductData.BasicData.ShaftHeight, _doubleComparer)
                        .ThenBy(gm => gm.MotorProductData.OperationalData?.RatedPower, _doubleComparer)
                        .ThenBy(gm => gm.MotorProductData.BasicData.InertiaClass)
                        .ThenBy(gm => gm.MotorProductData.OperationalData?.RatedSpeed, _doubleComparer);
                // Rated torque leads, with stall torque left out of the tie-breakers as in the
                // geared branch.
                case SortingCriteria.RatedTorque:
                    return seq
                        .OrderBy(gm => gm.MotorProductData.OperationalData?.RatedTorque, _doubleComparer)
                        .ThenBy(gm => gm.MotorProductData.BasicData.ShaftHeight, _doubleComparer)
                        .ThenBy(gm => gm.MotorProductData.OperationalData?.RatedPower, _doubleComparer)
                        .ThenBy(gm => gm.MotorProductData.BasicData.InertiaClass)
                        .ThenBy(gm => gm.MotorProductData.OperationalData?.RatedSpeed, _doubleComparer);
                // Keeps the input order for any criterion not handled above.
                default:
                    return seq.OrderBy(x => 1);
            }
        }
    }
}
