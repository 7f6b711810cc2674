using System.Collections.Generic;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Contracts;

/// <summary>
/// Defines a rasterize information.
/// </summary>
public interface IRasterizeInfo
{
    /// <summary>
    /// Determines if time is rasterized -> clief by slices within a constant span around a time value.
    /// </summary>
    /// <value><c>true</c> if this instance is time sliced; otherwise, <c>false</c>.</value>
    bool IsTimeSliced { get; }

    /// <summary>
    /// Gets the rasterized version of related movement.
    /// </summary>
    /// <value>The rasterized.</value>
    IRasterizedDynamics Rasterized { get; }

    /// <summary>
    /// Gets the actual time slices.
    /// </summary>
    IEnumerable<double> GetTimeSlices();

    /// <summary>
    /// Gets the time-sliced values_ completely.
    /// </summary>
    /// <param name="preferCompleteness">if set to <c>true</c> [prefer completeness].</param>
    IEnumerable<double> GetTimeSlices(bool preferCompleteness);
}
