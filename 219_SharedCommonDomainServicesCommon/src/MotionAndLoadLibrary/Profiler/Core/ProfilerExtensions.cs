/*
 * Decides whether an application type moves linearly, and converts between profile parameters and
 * the library's physical quantities. IsLinear selects the variant ToPhysical picks for distance,
 * speed, acceleration and jerk, and segments call it when building dynamics. ToPhysical and
 * ToParameter are not inverses. Several parameters share one physical quantity, and the reverse
 * mapping sends both variants back to one parameter.
 */
using System;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core;

public static class ProfilerExtensions
{
    /// <summary>
    /// Besides Linear, any value whose numeric position lies between FeedRoll and
    /// CenterDrivenWinder counts as linear, so reordering or inserting ApplicationType members
    /// changes the result.
    /// </summary>
    public static bool IsLinear(this ApplicationType applicationType)
    {
        return applicationType == ApplicationType.Linear || ApplicationType.FeedRoll <= applicationType && applicationType <= ApplicationType.CenterDrivenWinder;
    }

    /// <summary>
    /// Tests three members explicitly; ToPhysical does not use it, and there anything not linear
    /// gets the rotative quantities.
    /// </summary>
    public static bool IsRotative(this ApplicationType applicationType)
    {
        return applicationType == ApplicationType.Rotative || applicationType == ApplicationType.Turntable || applicationType == ApplicationType.ShiftedCrank;
    }

    /// <summary>
    /// The time variants all collapse to Time and the jerk variants to one jerk quantity, so
    /// AccelerationTime and DecelerationTime become indistinguishable afterwards. Speed with
    /// ApplicationType.Linear maps to SpeedLinear. Force, mass and inertia ignore the application
    /// type, and unlisted parameters return Undefined rather than throwing.
    /// </summary>
    public static MotionAndLoadLibrary.Base.Physical ToPhysical(this PhysicalParameter parameter, ApplicationType applicationType)
    {
        var isLinearMovement = applicationType.IsLinear();

        switch (parameter)
        {
            case PhysicalParameter.Time:
            case PhysicalParameter.AccelerationTime:
            case PhysicalParameter.DecelerationTime:
                return MotionAndLoadLibrary.Base.Physical.Time;
            case PhysicalParameter.Distance:
                return isLinearMovement ? MotionAndLoadLibrary.Base.Physical.DistanceLinear : MotionAndLoadLibrary.Base.Physical.DistanceRotative;
            case PhysicalParameter.Speed:
                return isLinearMovement ? MotionAndLoadLibrary.Base.Physical.SpeedLinear : MotionAndLoadLibrary.Base.Physical.SpeedRotative;
            case PhysicalParameter.Acceleration:
                return isLinearMovement ? MotionAndLoadLibrary.Base.Physical.AccelerationLinear : MotionAndLoadLibrary.Base.Physical.AccelerationRotative;
            case PhysicalParameter.Jerk:
            case PhysicalParameter.JerkAtAccelerationTime:
            case PhysicalParameter.JerkAtDecelerationTime:
                return isLinearMovement ? MotionAndLoadLibrary.Base.Physical.JerkLinear : MotionAndLoadLibrary.Base.Physical.JerkRotative;
            case PhysicalParameter.AxialForce:
                return MotionAndLoadLibrary.Base.Physical.AxialForce;
            case PhysicalParameter.Inertia:
                return MotionAndLoadLibrary.Base.Physical.Inertia;
            case PhysicalParameter.Mass:
                return MotionAndLoadLibrary.Base.Physical.Mass;
            case PhysicalParameter.ProcessForce:
                return MotionAndLoadLibrary.Base.Physical.ProcessForce;
            case PhysicalParameter.ProcessTorque:
                return MotionAndLoadLibrary.Base.Physical.ProcessTorque;
            case PhysicalParameter.RadialForce:
                return MotionAndLoadLibrary.Base.Physical.RadialForce;
            default:
                return MotionAndLoadLibrary.Base.Physical.Undefined;
        }
    }

    /// <summary>
    /// The reverse mapping merges linear and rotative variants, so ToPhysical followed by
    /// ToParameter returns Time for AccelerationTime and Jerk for JerkAtAccelerationTime.
    /// AngleRadialForce maps to RadialForce just like RadialForce itself.
    /// </summary>
    public static PhysicalParameter ToParameter(this MotionAndLoadLibrary.Base.Physical physical)
    {
        switch (physical)
        {
            case MotionAndLoadLibrary.Base.Physical.AccelerationLinear:
            case MotionAndLoadLibrary.Base.Physical.AccelerationRotative:
                return PhysicalParameter.Acceleration;
            case MotionAndLoadLibrary.Base.Physical.AxialForce:
                return PhysicalParameter.AxialForce;
            case MotionAndLoadLibrary.Base.Physical.AngleRadialForce:
                return PhysicalParameter.RadialForce;
            case MotionAndLoadLibrary.Base.Physical.DistanceLinear:
            case MotionAndLoadLibrary.Base.Physical.DistanceRotative:
                return PhysicalParameter.Distance;
            case MotionAndLoadLibrary.Base.Physical.Inertia:
                return PhysicalParameter.Inertia;
            case MotionAndLoadLibrary.Base.Physical.JerkLinear:
            case MotionAndLoadLibrary.Base.Physical.JerkRotative:
                return PhysicalParameter.Jerk;
            case MotionAndLoadLibrary.Base.Physical.Mass:
                return PhysicalParameter.Mass;
            case MotionAndLoadLibrary.Base.Physical.ProcessForce:
                return PhysicalParameter.ProcessForce;
            case MotionAndLoadLibrary.Base.Physical.ProcessTorque:
                return PhysicalParameter.ProcessTorque;
            case MotionAndLoadLibrary.Base.Physical.RadialForce:
                return PhysicalParameter.RadialForce;
            case MotionAndLoadLibrary.Base.Physical.SpeedLinear:
            case MotionAndLoadLibrary.Base.Physical.SpeedRotative:
                return PhysicalParameter.Speed;
            case MotionAndLoadLibrary.Base.Physical.Time:
                return PhysicalParameter.Time;
            // Undefined and any unlisted value throw ArgumentException, unlike ToPhysical, which
            // returns Undefined.
            case MotionAndLoadLibrary.Base.Physical.Undefined:
            default:
                throw new ArgumentException("physical");
        }
    }
}
