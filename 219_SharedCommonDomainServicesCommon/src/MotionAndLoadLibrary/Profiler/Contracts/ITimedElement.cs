using System;
using System.Collections.Generic;
using System.ComponentModel;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;

/// <summary>
/// Describes a timed element belonging to a motion/load profile.
/// </summary>
public interface ITimedElement : INotifyPropertyChanged
{
    /// <summary>
    /// Occurs when the dynamics have been changed.
    /// </summary>
    event EventHandler DynamicsChanged;

    /// <summary>
    /// Gets the dynamics of the element.
    /// </summary>
    /// <value>The dynamics.</value>
    IPhysicalDynamics Dynamics { get; }

    /// <summary>
    /// Gets the user defined name of the element.
    /// </summary>
    /// <value>The name.</value>
    string UserDefinedName { get; set; }

    /// <summary>
    /// Gets the conditions entering this element.
    /// </summary>
    /// <value>The conditions enter this element.</value>
    IDictionary<Physical, double> ConditionsStart { get; }

    /// <summary>
    /// Gets or sets a context.
    /// </summary>
    /// <value>The context.</value>
    object Context { get; set; }

    /// <summary>
    /// Gets the duration of the element.
    /// </summary>
    /// <value>The duration.</value>
    double DeltaTime { get; }

    /// <summary>
    /// Gets the time at which the element ends.
    /// </summary>
    /// <value>The end time.</value>
    double EndTime { get; }

    /// <summary>
    /// Gets a value indicating if the element represents valid data.
    /// </summary>
    /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
    bool IsValid { get; }

    /// <summary>
    /// Gets the time at which the element starts.
    /// </summary>
    /// <value>The start time.</value>
    double StartTime { get; }
}
