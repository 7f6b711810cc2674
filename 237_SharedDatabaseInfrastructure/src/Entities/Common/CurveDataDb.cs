/*
 * Generic wrapper that holds a curve as a list of points of type T, such as CurvePoint2DDb.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Shared.Database.Infrastructure.Entities.Common;

public class CurveDataDb<T>
{
    public IList<T> CurvePoints { get; set; } = null!;
}
