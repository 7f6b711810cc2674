/*
 * Orders lists of geared motors, adapter geared motors or plain motors with thermal data by a
 * chosen sorting criterion. Sort checks the runtime type of the incoming sequence and passes it to
 * one of three private sorters. Each sorter maps the criterion to a fixed chain of OrderBy and
 * ThenBy keys. Sequence types and criteria that have no chain go to the shared NotAvailableSort
 * instance. Both fields are created once per instance and reused by every call.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.MotorSorting
{
    /// <summary>
    /// Provides sorting for mains motors at converter and simogear lists according to the specified criteria. <br/>
    /// In case of a given criteria different than specified, the function "NotAvailableSort" is called. <br/>
    /// In order to support other criteria, this function will have to be appropriately amended. <br/>
    /// _doubleComparer is used to enable proper handling of null values in the sorting process. <br/>
    /// </summary>
    public class MainsMotorAtConverterSimogearSort : IMotorListSort
    {
        /// <summary>
        /// Used as the comparer for every GearBoxData.SizeIndex key; all other keys use the default
        /// comparer.
        /// </summary>
        private readonly DoubleComparer _doubleComparer = new DoubleComparer();
        /// <summary>
        /// Receives unmatched sequence types and criteria that have no case in the private sorters;
        /// its result is returned unchanged.
        /// </summary>
        private readonly NotAvailableSort _notAvailableSort = new NotAvailableSort();

        /// <summary>
        /// The result is a deferred LINQ ordering, so no key is read until it is enumerated. A null
        /// navigation such as a missing GearBoxData therefore fails during enumeration, not here.
        /// OrderBy is stable, so items equal on every key keep their input order.
        /// </summary>
        public IOrderedEnumerable<T> Sort<T>(SortingCriteria criteria, IEnumerable<T> sequence) where T : IMotorListSortable
        {
            // Cases are tested top to bottom and the first match wins. Because IEnumerable<T> is
            // covariant, a sequence of a type derived from a listed element type also matches that
            // case. The cast back to IOrderedEnumerable<T> relies on T being the matched element
            // type.
            switch (sequence)
            {
                case IEnumerable<GearedMotorOrDriveSystemData> s:
                    return (IOrderedEnumerable<T>) SortGeared(criteria, s);
                case IEnumerable<AdapterGearedMotorData> s:
                    return (IOrderedEnumerable<T>) SortAdapterGeared(criteria, s);
                case IEnumerable<MotorProductDataWithThermalParameter> s:
                    return (IOrderedEnumerable<T>) PreSortMotors(criteria, s);
                default:
                    return _notAvailableSort.Sort(criteria, sequence);
            }
        }
        
        #region preSort functions
        
        /// <summary>
        /// Each criterion picks which key leads, and the remaining motor and gearbox keys break
        /// ties.
        /// </summary>
        private IOrderedEnumerable<GearedMotorOrDriveSystemData> SortGeared(SortingCriteria criteria,
            IEnumerable<GearedMotorOrDriveSystemData> seq)
        {
            switch (criteria)
            {
                // Default and FCScore share one chain: smallest shaft height first, then lowest
                // rated power, then gearbox size, stages and ratio. Among entries still equal, the
                // higher service factor comes first, so an entry with 1.5 comes ahead of one with
                // 1.2. Only then does rated output torque decide.
                case SortingCriteria.Default:
                case SortingCriteria.FCScore:
                    return seq.OrderBy(x => x.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight)
                        .ThenBy(x => x.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower)
                        .ThenBy(x => x.GearBoxData.SizeIndex, _doubleComparer)
                        .ThenBy(x => x.GearBoxData.Stages)
                        .ThenBy(x => x.GearBoxData.Ratio)
                        .ThenByDescending(x => x.GearBoxData.ServiceFactor)
                        .ThenBy(x => x.GearBoxData.RatedOutputTorque);
                
                // Uses the default keys with rated power and shaft height swapped. A 0.37 kW motor
                // on a larger frame therefore comes before a 0.55 kW motor on a smaller frame.
                case SortingCriteria.RatedPower:
                    return seq.OrderBy(x => x.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower)
                        .ThenBy(x => x.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight)
                        .ThenBy(x => x.GearBoxData.SizeIndex, _doubleComparer)
                        .ThenBy(x => x.GearBoxData.Stages)
                        .ThenBy(x => x.GearBoxData.Ratio)
                        .ThenByDescending(x => x.GearBoxData.ServiceFactor)
                        .ThenBy(x => x.GearBoxData.RatedOutputTorque);
                
                // Leads with gearbox size index and stage count, so entries are grouped by gearbox
                // before the motor keys order them within each group.
                case SortingCriteria.RatedTorque:
                    return seq.OrderBy(x => x.GearBoxData.SizeIndex, _doubleComparer)
                        .ThenBy(x => x.GearBoxData.Stages)
                        .ThenBy(x => x.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower)
                        .ThenBy(x => x.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight)
                        .ThenBy(x => x.GearBoxData.SizeIndex, _doubleComparer)
                        .ThenBy(x => x.GearBoxData.Ratio)
                        .ThenByDescending(x => x.GearBoxData.ServiceFactor)
                        .ThenBy(x => x.GearBoxData.RatedOutputTorque);
                
                default:
                    return _notAvailableSort.Sort(criteria, seq);
            }
        }
        
        /// <summary>
        /// Uses the same key chains as SortGeared, so both list types come out in the same order
        /// for a given criterion.
        /// </summary>
        private IOrderedEnumerable<AdapterGearedMotorData> SortAdapterGeared(SortingCriteria criteria,
            IEnumerable<AdapterGearedMotorData> seq)
        {
            switch (criteria)
            {
                case SortingCriteria.Default:
                case SortingCriteria.FCScore:
                    return seq.OrderBy(x => x.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight)
                        .ThenBy(x => x.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower)
                        .ThenBy(x => x.GearBoxData.SizeIndex, _doubleComparer)
                        .ThenBy(x => x.GearBoxData.Stages)
                        .ThenBy(x => x.GearBoxData.Ratio)
                        .ThenByDescending(x => x.GearBoxData.ServiceFactor)
                        .ThenBy(x => x.GearBoxData.RatedOutputTorque);
                
                case SortingCriteria.RatedPower:
                    return seq.OrderBy(x => x.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower)
                        .ThenBy(x => x.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight)
                        .ThenBy(x => x.GearBoxData.SizeIndex, _doubleComparer)
                        .ThenBy(x => x.GearBoxData.Stages)
                        .ThenBy(x => x.GearBoxData.Ratio)
                        .ThenByDescending(x => x.GearBoxData.ServiceFactor)
                        .ThenBy(x => x.GearBoxData.RatedOutputTorque);
                
                case SortingCriteria.RatedTorque:
                    return seq.OrderBy(x => x.GearBoxData.SizeIndex, _doubleComparer)
                        .ThenBy(x => x.GearBoxData.Stages)
                        .ThenBy(x => x.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower)
                        .ThenBy(x => x.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight)
                        .ThenBy(x => x.GearBoxData.SizeIndex, _doubleComparer)
                        .ThenBy(x => x.GearBoxData.Ratio)
                        .ThenByDescending(x => x.GearBoxData.ServiceFactor)
                        .ThenBy(x => x.GearBoxData.RatedOutputTorque);
                
                default:
                    return _notAvailableSort.Sort(criteria, seq);
            }
        }

        /// <summary>
        /// Plain motors have no gearbox, so only shaft height and rated power are used, and
        /// RatedTorque shares the rated power order.
        /// </summary>
        private IOrderedEnumerable<MotorProductDataWithThermalParameter> PreSortMotors(SortingCriteria criteria,
            IEnumerable<MotorProductDataWithThermalParameter> seq)
        {
            switch (criteria)
            {
                case SortingCriteria.Default:
                case SortingCriteria.FCScore:
                    // OperationalData may be null. The null-conditional then yields a null key,
                    // and the default comparer puts null before any value, so such motors lead
                    // their shaft height group.
                    return seq.OrderBy(x => x.MotorProductData.BasicData.ShaftHeight)
                        .ThenBy(x => x.MotorProductData.OperationalData?.RatedPower);
                
                case SortingCriteria.RatedPower:
                case SortingCriteria.RatedTorque:
                    // With the same null handling, motors that lack operational data come first in
                    // the whole list.
                    return seq.OrderBy(x => x.MotorProductData.OperationalData?.RatedPower)
                        .ThenBy(x => x.MotorProductData.BasicData.ShaftHeight);
                
                default:
                    return _notAvailableSort.Sort(criteria, seq);
            }
        }

        #endregion
    }
}
