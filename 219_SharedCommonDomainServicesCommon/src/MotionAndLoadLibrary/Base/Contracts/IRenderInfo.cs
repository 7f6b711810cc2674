using System.Collections.Generic;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;

/// <summary>
/// Render points reduce a curve for display. maxCount is an upper bound, so fewer points may be
/// returned.
/// </summary>
public interface IRenderInfo
{
    /// <summary>
    /// Retrieves a set of x-y pairs, approximating the data represented by this instance.
    /// </summary>
    /// <param name="maxCount">Limits the number of data points to be returned.</param>
    /// <returns>A list of x-y pairs.</returns>
    IEnumerable<IDataPoint> GetRenderPoints(int maxCount);
}
