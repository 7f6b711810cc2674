/*
 * Orders lists of motor candidates by a chosen sorting criterion, building LINQ chains of primary
 * and tie-break keys. The public Sort method checks the runtime element type of the sequence and
 * sends it to one of three private builders: geared motors with an adapter, geared motors or drive
 * systems, and plain motors with thermal parameters. Any other sequence is handed to
 * NotAvailableSort. Every double-valued key is compared through one shared comparer field. The
 * chains are lazy, so no key is read until the caller enumerates the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.DomainServices.MotorSorting
{
    /// <summary>
    /// Serves as an IMotorListSort for servo motor and gearbox combinations, choosing the key order
    /// by element type and criterion.
    /// </summary>
    public class ServoSimoGearSort : IMotorListSort
    {
        /// <summary>
        /// The type checks run in order, so a sequence that matches more than one branch takes the
        /// first one. The result is cast back to IOrderedEnumerable&lt;T&gt;, which relies on T
        /// being the element type the chosen builder sorts.
        /// </summary>
        public IOrderedEnumerable<T> Sort<T>(SortingCriteria criteria, IEnumerable<T> sequence) where T : IMotorListSortable
        {
            // IEnumerable<T> is covariant, so these checks look at the actual sequence type, not
            // at the generic parameter name.
            if (sequence is IEnumerable<AdapterGearedMotorData> adpGMotor)
                return (IOrderedEnumerable<T>)SortAdapterGeared(criteria, adpGMotor);
            else if (sequence is IEnumerable<GearedMotorOrDriveSystemData> gm)
                return (IOrderedEnumerable<T>)SortGeared(criteria, gm);
            else if (sequence is IEnumerable<MotorProductDataWithThermalParameter> pdMot)
                return (IOrderedEnumerable<T>)PreSortMotors(criteria, pdMot);
            else
                return new NotAvailableSort().Sort(criteria, sequence);
        }

        /// <summary>
        /// Orders adapter-geared motors by motor keys (shaft height, torque, power, inertia class,
        /// speed) and then by gearbox keys (size index, stages, ratio, rated output torque). Only
        /// the primary key and where the gearbox size index falls change between criteria.
        /// </summary>
        private IOrderedEnumerable<AdapterGearedMotorData> SortAdapterGeared(SortingCriteria criteria, IEnumerable<AdapterGearedMotorData> seq)
        {
            switch (criteria)
            {
                // foldInertia and Ratio share one order. Shaft height leads, and the gear ratio
                // only breaks ties after all motor keys, size index and stages are equal.
                case SortingCriteria.foldInertia:
                case SortingCriteria.Ratio:                   
                    // InertiaClass and Stages use the default comparer for their type, while every
                    // other key goes through _doubleComparer.
                    return seq.OrderBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight, _doubleComparer)
                               .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.StallTorque, _doubleComparer)
                               .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower, _doubleComparer)
                               .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.InertiaClass)
                               .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedSpeed, _doubleComparer)
                               .ThenBy(gm => gm.GearBoxData.SizeIndex,_doubleComparer)
                               .ThenBy(gm => gm.GearBoxData.Stages)
                               .ThenBy(gm => gm.GearBoxData.Ratio, _doubleComparer)
                               .ThenBy(gm => gm.GearBoxData.RatedOutputTorque, _doubleComparer);

                // Stall torque becomes the primary key, and shaft height drops to the first
                // tie-breaker. For example, with stall torques 4.0 and 6.0 the 4.0 motor comes
                // first whatever its shaft height.
                case SortingCriteria.StaticTorque:
                    return seq.OrderBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.StallTorque, _doubleComparer)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight, _doubleComparer)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower, _doubleComparer)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.InertiaClass)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedSpeed, _doubleComparer)
                              .ThenBy(gm => gm.GearBoxData.SizeIndex, _doubleComparer)
                              .ThenBy(gm => gm.GearBoxData.Stages)
                              .ThenBy(gm => gm.GearBoxData.Ratio, _doubleComparer)
                              .ThenBy(gm => gm.GearBoxData.RatedOutputTorque, _doubleComparer);

                // This is the same as the StaticTorque order but keyed first on rated torque
                // instead of stall torque.
                case SortingCriteria.RatedTorque:
                    return seq.OrderBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedTorque, _doubleComparer)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight, _doubleComparer)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower, _doubleComparer)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.InertiaClass)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedSpeed, _doubleComparer)
                              .ThenBy(gm => gm.GearBoxData.SizeIndex, _doubleComparer)
                              .ThenBy(gm => gm.GearBoxData.Stages)
                              .ThenBy(gm => gm.GearBoxData.Ratio, _doubleComparer)
                              .ThenBy(gm => gm.GearBoxData.RatedOutputTorque, _doubleComparer);

                // The gearbox size index leads here and is not repeated later. For example, a size
                // index 1 unit precedes a size index 2 unit even if its motor has a larger shaft
                // height.
                case SortingCriteria.catalog:
                    return seq.OrderBy(gm => gm.GearBoxData.SizeIndex, _doubleComparer)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight, _doubleComparer)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.StallTorque, _doubleComparer)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower, _doubleComparer)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.InertiaClass)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedSpeed, _doubleComparer)
                              .ThenBy(gm => gm.GearBoxData.Stages)
                              .ThenBy(gm => gm.GearBoxData.Ratio, _doubleComparer)
                              .ThenBy(gm => gm.GearBoxData.RatedOutputTorque, _doubleComparer);
                // A constant key leaves every element tied. Because OrderBy is stable, the input
                // order is kept while the caller still gets an IOrderedEnumerable it can extend
                // with ThenBy.
                default:
                    return seq.OrderBy(x => 1);                     
            }
        }

        /// <summary>
        /// This has the same key orders as SortAdapterGeared, applied to geared motors or drive
        /// systems. Changes to one chain usually need the same change in the other so the two
        /// element types stay ordered alike.
        /// </summary>
        private IOrderedEnumerable<GearedMotorOrDriveSystemData> SortGeared(SortingCriteria criteria, IEnumerable<GearedMotorOrDriveSystemData> seq)
        {
            switch (criteria)
            {
                // Ratio and foldInertia fall through to the shaft-height-first order, with the
                // ratio as a late tie-breaker.
                case SortingCriteria.foldInertia:
                case SortingCriteria.Ratio:
                    return seq.OrderBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight, _doubleComparer)
                               .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.StallTorque, _doubleComparer)
                               .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower, _doubleComparer)
                               .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.InertiaClass)
                               .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedSpeed, _doubleComparer)
                               .ThenBy(gm => gm.GearBoxData.SizeIndex, _doubleComparer)
                               .ThenBy(gm => gm.GearBoxData.Stages)
                               .ThenBy(gm => gm.GearBoxData.Ratio, _doubleComparer)
                               .ThenBy(gm => gm.GearBoxData.RatedOutputTorque, _doubleComparer);

                // Stall torque is the primary key, followed by the shared motor and gearbox
                // tie-breakers.
                case SortingCriteria.StaticTorque:
                    return seq.OrderBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.StallTorque, _doubleComparer)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight, _doubleComparer)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower, _doubleComparer)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.InertiaClass)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedSpeed, _doubleComparer)
                              .ThenBy(gm => gm.GearBoxData.SizeIndex, _doubleComparer)
                              .ThenBy(gm => gm.GearBoxData.Stages)
                              .ThenBy(gm => gm.GearBoxData.Ratio, _doubleComparer)
                              .ThenBy(gm => gm.GearBoxData.RatedOutputTorque, _doubleComparer);

                // Rated torque is the primary key; the tie-breakers match the StaticTorque chain.
                case SortingCriteria.RatedTorque:
                    return seq.OrderBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedTorque, _doubleComparer)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight, _doubleComparer)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower, _doubleComparer)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.InertiaClass)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedSpeed, _doubleComparer)
                              .ThenBy(gm => gm.GearBoxData.SizeIndex, _doubleComparer)
                              .ThenBy(gm => gm.GearBoxData.Stages)
                              .ThenBy(gm => gm.GearBoxData.Ratio, _doubleComparer)
                              .ThenBy(gm => gm.GearBoxData.RatedOutputTorque, _doubleComparer)
                              ;
                // Gearbox size first, then the motor keys, then stages, ratio and output torque.
                case SortingCriteria.catalog:
                    return seq.OrderBy(gm => gm.GearBoxData.SizeIndex, _doubleComparer)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight, _doubleComparer)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.StallTorque, _doubleComparer)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower, _doubleComparer)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.InertiaClass)
                              .ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedSpeed, _doubleComparer)
                              .ThenBy(gm => gm.GearBoxData.Stages)
                              .ThenBy(gm => gm.GearBoxData.Ratio, _doubleComparer)
                              .ThenBy(gm => gm.GearBoxData.RatedOutputTorque, _doubleComparer);
                // Any other criterion keeps the input order through a constant, stable key.
                default:
                    return seq.OrderBy(x => 1);
            }
        }

        /// <summary>
        /// Sorts bare motors, which have no gearbox, so each chain ends after the five motor keys
        /// and no gearbox key is read.
        /// </summary>
        private IOrderedEnumerable<MotorProductDataWithThermalParameter> PreSortMotors(SortingCriteria criteria, IEnumerable<MotorProductDataWithThermalParameter> seq)
        {
            switch (criteria)
            {
                // With no gearbox data, catalog cannot lead on size index, so it joins foldInertia
                // and Ratio in the shaft-height-first order.
                case SortingCriteria.foldInertia:
                case SortingCriteria.catalog:
                case SortingCriteria.Ratio:
                    // The null-conditional access makes a motor without OperationalData produce a
                    // null key instead of throwing. Where such motors land depends on how
                    // _doubleComparer orders null. BasicData is read without that guard.
                    return seq.OrderBy(gm => gm.MotorProductData.BasicData.ShaftHeight, _doubleComparer)
                               .ThenBy(gm => gm.MotorProductData.OperationalData?.StallTorque, _doubleComparer)
                               .ThenBy(gm => gm.MotorProductData.OperationalData?.RatedPower, _doubleComparer)
                               .ThenBy(gm => gm.MotorProductData.BasicData.InertiaClass)
                               .ThenBy(gm => gm.MotorProductData.OperationalData?.RatedSpeed, _doubleComparer);

                // Stall torque leads, read through the same null-conditional path, so motors
                // lacking operational data still sort without an exception.
                case SortingCriteria.StaticTorque:
                    return seq.OrderBy(gm => gm.MotorProductData.OperationalData?.StallTorque, _doubleComparer)
                               .ThenBy(gm => gm.MotorProductData.BasicData.ShaftHeight, _doubleComparer)
                               .ThenBy(gm => gm.MotorProductData.OperationalData?.RatedPower, _doubleComparer)
                               .ThenBy(gm => gm.MotorProductData.BasicData.InertiaClass)
                               .ThenBy(gm => gm.MotorProductData.OperationalData?.RatedSpeed, _doubleComparer);

                // Rated torque leads, followed by the same four tie-breakers as the StaticTorque
                // case.
                case SortingCriteria.RatedTorque:
                    return seq.OrderBy(gm => gm.MotorProductData.OperationalData?.RatedTorque, _doubleComparer)
                               .ThenBy(gm => gm.MotorProductData.BasicData.ShaftHeight, _doubleComparer)
                               .ThenBy(gm => gm.MotorProductData.OperationalData?.RatedPower, _doubleComparer)
                               .ThenBy(gm => gm.MotorProductData.BasicData.InertiaClass)
                               .ThenBy(gm => gm.MotorProductData.OperationalData?.RatedSpeed, _doubleComparer);
                    
                // Unlisted criteria keep the input order via a constant key.
                default:
                    return seq.OrderBy(x => 1);
            }
        }

        /// <summary>
        /// One comparer instance is shared by all chains. Since OrderBy is deferred, it is used
        /// when the returned sequence is enumerated, not when Sort returns.
        /// </summary>
        private readonly DoubleComparer _doubleComparer = new DoubleComparer();      
    }  
}
