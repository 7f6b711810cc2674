using System;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Contracts;

/// <summary>
/// Defines physical dynamics.
/// </summary>
public interface IPhysicalDynamics
{
    /// <summary>
    /// Occurs when the dyncamics have been changed.
    /// </summary>
    event EventHandler<DynamicsChangedEventArgs> Changed;

    /// <summary>
    /// Gets the physicals that are actually managed by this instance.
    /// </summary>
    /// <value>The physicals.</value>
    Physical[] Physicals { get; }

    /// <summary>
    /// Gets or sets the time range.
    /// </summary>
    /// <value>The time range.</value>
    ValueRange TimeRange { get; set; }

    /// <summary>
    /// Gets the list that contains a specific phsyical.
    /// </summary>
    /// <value>The <see cref="IDynamicDataSource"/> value.</value>
    IDynamicDataSource this[Physical physical] { get; }
}
