/*
 * Orders candidate lists of geared motors, adapter geared motors and plain motors with thermal
 * data by the chosen sorting criteria. Sort checks the runtime type of the sequence and hands it
 * to a matching private method. That method chains OrderBy and ThenBy keys in the priority the
 * criteria asks for. Any unmatched sequence type or criteria goes to the shared NotAvailableSort
 * instance. LINQ ordering is deferred, so the sort runs only when the result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.MotorSorting
{
    /// <summary>
    /// Sorting of motor lists.
    /// </summary>
    public class ReluctanceSimoGearSort : IMotorListSort
    {
        /// <summary>
        /// One comparer instance serves every key passed with it; Stages is ordered with the
        /// default comparer instead.
        /// </summary>
        private readonly DoubleComparer _comparer = new DoubleComparer();
        /// <summary>
        /// Fallback for sequence types and criteria that no chain below covers.
        /// </summary>
        private readonly NotAvailableSort _notAvailableSort = new NotAvailableSort();

        /// <summary>
        /// Sorts motor list by Simo-Gear rules.
        /// </summary>
        /// <param name="criteria">criteria to use for sorting</param>
        /// <param name="sequence">motor list</param>
        public IOrderedEnumerable<T> Sort<T>(SortingCriteria criteria, IEnumerable<T> sequence) where T : IMotorListSortable
        {
            // Cases are tested top to bottom, and the first type pattern that matches the runtime
            // sequence wins.
            switch (sequence)
            {
                case IEnumerable<GearedMotorOrDriveSystemData> matchingGearMotorSeq:
                    return (IOrderedEnumerable<T>)SortGeared(criteria, matchingGearMotorSeq);
                case IEnumerable<AdapterGearedMotorData> matchingAdapterGearMotorSeq:
                    return (IOrderedEnumerable<T>)SortAdapterGeared(criteria, matchingAdapterGearMotorSeq);
                case IEnumerable<MotorProductDataWithThermalParameter> matchingMotorSeq:
                    return (IOrderedEnumerable<T>)PreSortMotors(criteria, matchingMotorSeq);
                default:
                    return _notAvailableSort.Sort(criteria, sequence);
            }
        }

        private IOrderedEnumerable<GearedMotorOrDriveSystemData> SortGeared(SortingCriteria criteria, IEnumerable<GearedMotorOrDriveSystemData> seq)
        {
            switch (criteria)
            {
                case SortingCriteria.RankingList:
                case SortingCriteria.Default:
                    // Default and RankingList share one chain: shaft height, rated power, gear
                    // size index, stages, ratio, then service factor descending, then rated output
                    // torque. Each ThenBy decides only among items tied on all earlier keys. For
                    // example, two entries equal down to ratio with service factors 1.8 and 1.2
                    // list the 1.8 entry first.
                    return seq.OrderBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight, _comparer).ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower, _comparer).ThenBy(gm => gm.GearBoxData.SizeIndex, _comparer).ThenBy(gm => gm.GearBoxData.Stages).ThenBy(gm=>gm.GearBoxData.Ratio, _comparer).ThenByDescending(gm=>gm.GearBoxData.ServiceFactor, _comparer).ThenBy(gm=>gm.GearBoxData.RatedOutputTorque, _comparer);
                case SortingCriteria.ByNumberOfGearelements:
                    // Puts rated power ahead of shaft height and otherwise keeps the same gearbox
                    // keys in the same order as the default chain.
                    return seq.OrderBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower, _comparer).ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight, _comparer).ThenBy(gm => gm.GearBoxData.SizeIndex, _comparer).ThenBy(gm => gm.GearBoxData.Stages).ThenBy(gm=> gm.GearBoxData.Ratio, _comparer).ThenByDescending(gm=>gm.GearBoxData.ServiceFactor, _comparer).ThenBy(gm=>gm.GearBoxData.RatedOutputTorque, _comparer);
                case SortingCriteria.ByGearSize:
                    // Gear size index and stage count lead, so entries group by gearbox first,
                    // with motor power and shaft height deciding within a gearbox size.
                    return seq.OrderBy(gm => gm.GearBoxData.SizeIndex, _comparer).ThenBy(gm => gm.GearBoxData.Stages).ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower, _comparer).ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight, _comparer).ThenBy(gm=>gm.GearBoxData.Ratio, _comparer).ThenByDescending(gm=>gm.GearBoxData.ServiceFactor, _comparer).ThenBy(gm=>gm.GearBoxData.RatedOutputTorque, _comparer);
                default:
                    // Any other criteria value gets the fallback ordering.
                    return _notAvailableSort.Sort(criteria, seq);
            }
        }

        /// <summary>
        /// Uses the same key chains as SortGeared, applied to adapter geared motor data. A change
        /// to one ordering likely needs the same change here to keep both lists consistent.
        /// </summary>
        private IOrderedEnumerable<AdapterGearedMotorData> SortAdapterGeared(SortingCriteria criteria, IEnumerable<AdapterGearedMotorData> seq)
        {
            switch (criteria)
            {
                case SortingCriteria.RankingList:
                case SortingCriteria.Default:
                    return seq.OrderBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight, _comparer).ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower, _comparer).ThenBy(gm => gm.GearBoxData.SizeIndex, _comparer).ThenBy(gm => gm.GearBoxData.Stages).ThenBy(gm=>gm.GearBoxData.Ratio, _comparer).ThenByDescending(gm=>gm.GearBoxData.ServiceFactor, _comparer).ThenBy(gm=>gm.GearBoxData.RatedOutputTorque, _comparer);
                case SortingCriteria.ByNumberOfGearelements:
                    return seq.OrderBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower, _comparer).ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight, _comparer).ThenBy(gm => gm.GearBoxData.SizeIndex, _comparer).ThenBy(gm => gm.GearBoxData.Stages).ThenBy(gm=>gm.GearBoxData.Ratio, _comparer).ThenByDescending(gm=>gm.GearBoxData.ServiceFactor, _comparer).ThenBy(gm=>gm.GearBoxData.RatedOutputTorque, _comparer);
                case SortingCriteria.ByGearSize:
                    return seq.OrderBy(gm => gm.GearBoxData.SizeIndex, _comparer).ThenBy(gm => gm.GearBoxData.Stages).ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower, _comparer).ThenBy(gm => gm.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight, _comparer).ThenBy(gm=>gm.GearBoxData.Ratio, _comparer).ThenByDescending(gm=>gm.GearBoxData.ServiceFactor, _comparer).ThenBy(gm=>gm.GearBoxData.RatedOutputTorque, _comparer);
                default:
                    return _notAvailableSort.Sort(criteria, seq);
            }
        }

        private IOrderedEnumerable<MotorProductDataWithThermalParameter> PreSortMotors(SortingCriteria criteria, IEnumerable<MotorProductDataWithThermalParameter> seq)
        {
            switch (criteria)
            {
                case SortingCriteria.RankingList:
                case SortingCriteria.Default:
                    // Only motor keys exist for these items. The null-conditional on
                    // OperationalData stops a missing block from throwing and passes a null power
                    // key to the comparer.
                    return seq.OrderBy(gm => gm.MotorProductData.BasicData.ShaftHeight, _comparer).ThenBy(gm => gm.MotorProductData.OperationalData?.RatedPower, _comparer);
                case SortingCriteria.ByNumberOfGearelements:
                    // This chain and the ByGearSize chain are identical, because these items carry
                    // no gearbox data to sort by.
                    return seq.OrderBy(gm => gm.MotorProductData.OperationalData?.RatedPower, _comparer).ThenBy(gm => gm.MotorProductData.BasicData.ShaftHeight, _comparer);
                case SortingCriteria.ByGearSize:
                    return seq.OrderBy(gm => gm.MotorProductData.OperationalData?.RatedPower, _comparer).ThenBy(gm => gm.MotorProductData.BasicData.ShaftHeight, _comparer);
                default:
                    // Unhandled criteria get the fallback ordering, as in the geared sorts.
                    return _notAvailableSort.Sort(criteria, seq);
            }
        }
    }
}
