/*
 * Reports which movement types profiles may use and creates new profiles for an application type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core.Elements;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core;

public class ProfilerCore : IProfilerCore
{
    /// <summary>
    /// Starts from every MovementType value and drops the listed ones, building a fresh list on
    /// each get; a new enum member counts as supported unless it is removed here.
    /// </summary>
    public IEnumerable<MovementType> SupportedMovementTypes
    {
        get
        {
            var movementTypes = Enum.GetValues(typeof(MovementType)).Cast<MovementType>().ToList();
            movementTypes.Remove(MovementType.ConstantSpeed);
            movementTypes.Remove(MovementType.Linear);
            movementTypes.Remove(MovementType.ConstantSpeed);
            movementTypes.Remove(MovementType.LinearAcceleration);
            movementTypes.Remove(MovementType.SinusoidalAcceleration);
            movementTypes.Remove(MovementType.Spline);
            movementTypes.Remove(MovementType.StartCondition);
            movementTypes.Remove(MovementType.Undefined);
            movementTypes.Remove(MovementType.AccelerationWithJerkLimit);
            movementTypes.Remove(MovementType.ConstantAcceleration);
            return movementTypes;
        }
    }

    /// <summary>
    /// Sets the application type, which segments use to pick linear or rotative quantities, and
    /// calls Insert(0) before returning the profile.
    /// </summary>
    public IProfile CreateProfile(ApplicationType applicationType)
    {
        var profile = new Profile { TypeOfApplication = applicationType };
        profile.Insert(0);
        return profile;
    }
}
