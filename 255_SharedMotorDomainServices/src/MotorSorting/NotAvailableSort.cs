/*
 * Fallback sort: every element gets the same constant key, so the stable OrderBy keeps the input
 * order unchanged.
 */
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel;

namespace Shared.Motor.DomainServices.MotorSorting;

public class NotAvailableSort : IMotorListSort
{
    public IOrderedEnumerable<T> Sort<T>(SortingCriteria criteria, IEnumerable<T> sequence) where T : IMotorListSortable
    {
        return sequence.OrderBy(a => 1);
    }
}
