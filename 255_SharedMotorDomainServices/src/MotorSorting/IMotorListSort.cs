using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Motor.DomainServices.MotorSorting;

/// <summary>
/// Presents motor list sorting functions.
/// </summary>
public interface IMotorListSort
{
    /// <summary>
    /// Sorts the specified sorting criteria.
    /// </summary>
    /// <param name="criteria">Motor list sorting criterias.</param>
    /// <param name="sequence">Sequence to sort.</param>
    /// <typeparam name="T">Type of motor to sort.</typeparam>
    /// <returns>A sorted list of IMotorListSortable.</returns>
    IOrderedEnumerable<T> Sort<T>(SortingCriteria criteria, IEnumerable<T> sequence)
        where T : IMotorListSortable;
}
