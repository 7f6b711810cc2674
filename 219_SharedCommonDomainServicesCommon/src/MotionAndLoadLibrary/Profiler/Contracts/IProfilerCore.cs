using System.Collections.Generic;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;

/// <summary>
/// Describes the functionality that is provided by the profiler core.
/// </summary>
public interface IProfilerCore
{
    /// <summary>
    /// Gets the supported movement types that are inserted when the profile is created.
    /// </summary>
    /// <value>The supported movement types.</value>
    IEnumerable<MovementType> SupportedMovementTypes { get; }

    /// <summary>
    /// Creates a profile with a specific profiler core.
    /// </summary>
    /// <param name="applicationType">Application type used for profile creation.</param>
    IProfile CreateProfile(ApplicationType applicationType);
}
