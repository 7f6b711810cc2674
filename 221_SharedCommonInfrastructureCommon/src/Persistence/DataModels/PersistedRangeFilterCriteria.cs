/*
 * Stored filter criterion for a numeric range. Each bound is optional and carries its own user
 * unit id, so the minimum and maximum can be given in different units.
 */
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Shared.Common.Infrastructure.Commons.Persistence.DataModels;

public class PersistedRangeFilterCriteria : PersistedFilterCriteria
{
    public SZDouble? MinValue { get; }

    public SZDouble? MaxValue { get; }

    /// <summary>
    /// The unit ids are not nullable; ReadOnlyFilterPersistence falls back to default(UnitId) when
    /// none is stored.
    /// </summary>
    public UnitId MinValueUserUnitId { get; }

    public UnitId MaxValueUserUnitId { get; }

    public PersistedRangeFilterCriteria(string criteriaId,
        SZDouble? minValue,
        UnitId minValueUserUnitId,
        SZDouble? maxValue,
        UnitId maxValueUserUnitId)
        : base(criteriaId)
    {
        MinValue = minValue;
        MaxValue = maxValue;
        MinValueUserUnitId = minValueUserUnitId;
        MaxValueUserUnitId = maxValueUserUnitId;
    }
}
