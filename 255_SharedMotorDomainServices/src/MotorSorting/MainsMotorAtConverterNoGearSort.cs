/*
 * Orders motor lists by a sorting criterion, using different keys for base-type data and product
 * data and handing any other element type to NotAvailableSort. Each criterion picks shaft height,
 * rated power or rated torque as the primary key and uses the other two as tie-breakers. Price is
 * ordered the same way as FrameSize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Sizer.Significance;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.DomainServices.MotorSorting
{
  public class MainsMotorAtConverterNoGearSort : IMotorListSort
  {
    public IOrderedEnumerable<T> Sort<T>(SortingCriteria criteria, IEnumerable<T> sequence) where T : IMotorListSortable
    {
      // The runtime type of the sequence decides which key set is used, and the typed result is
      // cast back to the caller's element type.
      if(sequence is IEnumerable<MotorBaseTypeData> baseSeq)
        return (IOrderedEnumerable<T>)SortBaseTypeData(criteria, baseSeq);
      else if(sequence is IEnumerable<MotorProductData> prodSeq)
        return (IOrderedEnumerable<T>)SortProductData(criteria, prodSeq);
      else
        return new NotAvailableSort().Sort(criteria, sequence);
    }

    private static IOrderedEnumerable<MotorBaseTypeData> SortBaseTypeData(SortingCriteria criteria, IEnumerable<MotorBaseTypeData> seq)
    {
      switch (criteria)
      {
        case SortingCriteria.Price:
        case SortingCriteria.FrameSize:
          return seq
                  .OrderBy(x => x.ShaftHeight)
                  .ThenBy(x => x.RatedPower)
                  .ThenBy(x => x.RatedTorque);
        case SortingCriteria.Weight:
          return seq
                  .OrderBy(x => x.RatedTorque)
                  .ThenBy(x => x.ShaftHeight)
                  .ThenBy(x => x.RatedPower);
        case SortingCriteria.Power:
          return seq
                  .OrderBy(x => x.RatedPower)
                  .ThenBy(x => x.ShaftHeight)
                  .ThenBy(x => x.RatedTorque);
        default:
          // A constant key leaves the input order unchanged because OrderBy is stable, while still
          // returning an ordered sequence that callers can extend with ThenBy.
          return seq.OrderBy(x => 1);
      }
    }
    
    private static IOrderedEnumerable<MotorProductData> SortProductData(SortingCriteria criteria, IEnumerable<MotorProductData> seq)
    {
      switch (criteria)
      {
        case SortingCriteria.Price:
        case SortingCriteria.FrameSize:
          return seq
                  .OrderBy(x => x.BasicData.ShaftHeight)
                  .ThenBy(x => x.OperationalData?.RatedPower)
                  .ThenBy(x => x.OperationalData?.RatedTorque);
        case SortingCriteria.Weight:
          return seq
                  .OrderBy(x => x.OperationalData?.RatedTorque)
                  .ThenBy(x => x.BasicData.ShaftHeight)
                  .ThenBy(x => x.OperationalData?.RatedPower);
        case SortingCriteria.Power:
          return seq
                  .OrderBy(x => x.OperationalData?.RatedPower)
                  .ThenBy(x => x.BasicData.ShaftHeight)
                  .ThenBy(x => x.OperationalData?.RatedTorque);
        default:
          // Unlisted criteria keep the input order, as in the base-type case.
          return seq.OrderBy(x => 1);
      }
    }
  }
}
