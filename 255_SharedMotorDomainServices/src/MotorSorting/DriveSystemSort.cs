/*
 * Orders lists of geared motors or drive systems, and of candidate motors for them, by a requested
 * sorting criterion. Sort looks at the runtime type of the sequence and hands it to the private
 * method for that element type. It then casts the ordered result back to T. Any other sequence,
 * and any criterion the private methods do not handle, goes to the shared NotAvailableSort
 * instance.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.MotorSorting;

public class DriveSystemSort : IMotorListSort
{
    public IOrderedEnumerable<T> Sort<T>(SortingCriteria criteria, IEnumerable<T> sequence)
        where T : IMotorListSortable
    {
        // The arms are tried in order against the runtime type of the sequence, so the first
        // matching element type decides which private method runs.
        return sequence switch
        {
            IEnumerable<GearedMotorOrDriveSystemData> seq => (IOrderedEnumerable<T>)SortDriveSystem(criteria, seq),
            IEnumerable<MotorProductDataWithThermalParameter> seq => (IOrderedEnumerable<T>)PreSortDriveSystemMotors(criteria, seq),
            _ => _notAvailableSort.Sort(criteria, sequence)
        };
    }

    private IOrderedEnumerable<GearedMotorOrDriveSystemData> SortDriveSystem(SortingCriteria criteria,
        IEnumerable<GearedMotorOrDriveSystemData> seq)
    {
        switch (criteria)
        {
            case SortingCriteria.TorqueDescending:
                // Gearbox keys lead here: size index compared with _doubleComparer, then stage
                // count. The motor's shaft height, catalog power and speed range follow, then
                // ratio. Among otherwise equal entries the higher service factor comes first, and
                // rated output torque breaks the last ties.
                return seq.OrderBy(x => x.GearBoxData.SizeIndex, _doubleComparer)
                    .ThenBy(x => x.GearBoxData.Stages)
                    .ThenBy(x => x.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight)
                    .ThenBy(x => x.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPowerCatalog)
                    .ThenBy(x => x.MotorCompleteDimensioningData.ProductData.OperationalData.SpeedRange)
                    .ThenBy(x => x.GearBoxData.Ratio)
                    .ThenByDescending(x => x.GearBoxData.ServiceFactor)
                    .ThenBy(x => x.GearBoxData.RatedOutputTorque);
            case SortingCriteria.WeightAscending:
                // Uses the same keys as the torque case but puts motor size first: shaft height,
                // catalog power and speed range lead, and the gearbox keys follow in the same
                // relative order.
                return seq.OrderBy(x => x.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight)
                    .ThenBy(x => x.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPowerCatalog)
                    .ThenBy(x => x.MotorCompleteDimensioningData.ProductData.OperationalData.SpeedRange)
                    .ThenBy(x => x.GearBoxData.SizeIndex, _doubleComparer)
                    .ThenBy(x => x.GearBoxData.Stages)
                    .ThenBy(x => x.GearBoxData.Ratio)
                    .ThenByDescending(x => x.GearBoxData.ServiceFactor)
                    .ThenBy(x => x.GearBoxData.RatedOutputTorque);
        }

        // Criteria other than the two above fall through to NotAvailableSort.
        return _notAvailableSort.Sort(criteria, seq);
    }

    private IOrderedEnumerable<MotorProductDataWithThermalParameter> PreSortDriveSystemMotors(SortingCriteria criteria,
        IEnumerable<MotorProductDataWithThermalParameter> seq)
    {
        switch (criteria)
        {
            case SortingCriteria.TorqueDescending:
                // Both handled criteria give this same order. When OperationalData is null, the
                // power and speed keys become null, and the default comparer places those entries
                // before ones with values.
                return seq.OrderBy(x => x.MotorProductData.BasicData.ShaftHeight)
                    .ThenBy(x => x.MotorProductData.OperationalData?.RatedPowerCatalog)
                    .ThenBy(x => x.MotorProductData.OperationalData?.SpeedRange);
            case SortingCriteria.WeightAscending:
                return seq.OrderBy(x => x.MotorProductData.BasicData.ShaftHeight)
                    .ThenBy(x => x.MotorProductData.OperationalData?.RatedPowerCatalog)
                    .ThenBy(x => x.MotorProductData.OperationalData?.SpeedRange);
        }

        return _notAvailableSort.Sort(criteria, seq);
    }

    private readonly DoubleComparer _doubleComparer = new();
    private readonly NotAvailableSort _notAvailableSort = new();
}
