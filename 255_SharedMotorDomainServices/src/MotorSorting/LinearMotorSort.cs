/*
 * Orders linear motor base-type data by a chosen criterion, comparing each key with
 * _doubleComparer. Sort passes sequences of LinearMotorBaseTypeData to SortMotors and any other
 * sequence to a newly created NotAvailableSort.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LinearMotor;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.MotorSorting;

public class LinearMotorSort : IMotorListSort
{
    public IOrderedEnumerable<T> Sort<T>(SortingCriteria criteria, IEnumerable<T> sequence)
        where T : IMotorListSortable
    {
        return sequence is IEnumerable<LinearMotorBaseTypeData> seq
            ? (IOrderedEnumerable<T>)SortMotors(criteria, seq)
            : new NotAvailableSort().Sort(criteria, sequence);
    }

    private IOrderedEnumerable<LinearMotorBaseTypeData> SortMotors(SortingCriteria criteria,
        IEnumerable<LinearMotorBaseTypeData> seq)
    {
        switch (criteria)
        {
            // Profile length and profile area share one order: width first, then length, with
            // rated force as the last tie-breaker.
            case SortingCriteria.ProfileLength:
            case SortingCriteria.ProfileArea:
                return seq.OrderBy(gm => gm.Width, _doubleComparer)
                    .ThenBy(gm => gm.Length, _doubleComparer)
                    .ThenBy(gm => gm.RatedForce, _doubleComparer);
            // Thermal stall force leads, and width then length break ties.
            case SortingCriteria.ThermalDatum:
                return seq.OrderBy(gm => gm.StallForceThermal, _doubleComparer)
                    .ThenBy(gm => gm.Width, _doubleComparer)
                    .ThenBy(gm => gm.Length, _doubleComparer);
            case SortingCriteria.RatedForce:
                return seq.OrderBy(gm => gm.RatedForce, _doubleComparer)
                    .ThenBy(gm => gm.Width, _doubleComparer)
                    .ThenBy(gm => gm.Length, _doubleComparer);
        }

        // A constant key leaves the input order unchanged because OrderBy is stable. It still
        // returns an IOrderedEnumerable that callers can extend with ThenBy.
        return seq.OrderBy(x => 1);
    }

    private readonly DoubleComparer _doubleComparer = new();
}
