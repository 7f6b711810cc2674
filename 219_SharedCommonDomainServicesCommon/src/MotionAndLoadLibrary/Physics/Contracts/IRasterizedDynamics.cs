using System.Collections.Generic;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Contracts;

/// <summary>
/// Defines rasterized dynamics.
/// </summary>
public interface IRasterizedDynamics
{
    /// <summary>
    /// Gets the time range.
    /// </summary>
    /// <value>The time range.</value>
    ValueRange TimeRange { get; }

    /// <summary>
    /// Gets all snapshots.
    /// </summary>
    /// <value>All snapshots.</value>
    IList<IDynamicSnapshot> Snapshots { get; }

    /// <summary>
    /// Gets the actual physicals.
    /// </summary>
    Physical[] GetPhysicals();

    /// <summary>
    /// Determines if all specified physicals are rasterized within the snapshot dynamics.
    /// </summary>
    /// <param name="physicals">The physicals.</param>
    bool AreAllRasterized(params Physical[] physicals);
}
