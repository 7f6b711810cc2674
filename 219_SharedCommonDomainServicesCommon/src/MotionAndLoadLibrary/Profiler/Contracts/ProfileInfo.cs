/*
 * Carries summary figures of a motion profile: times, duty cycle, distance, cycle count, peak and
 * nominal torque, speed and forces, acceleration, inertia, and an optional motion mode. The class
 * holds no logic beyond the Empty factory.
 */
using System;

using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts
{
public class ProfileInfo
{
    /// <summary>
    /// Builds a fresh instance on every read, with every figure NaN and no motion mode, so "not
    /// computed" can be told apart from a real zero. A plain new instance starts with all zeros
    /// instead. Since each read returns a new object, callers may modify the result freely.
    /// </summary>
    public static ProfileInfo Empty
    {
        get
        {
            return new ProfileInfo()
            {
                Distance = Double.NaN,
                DutyCycle = Double.NaN,
                MaxAcceleration = Double.NaN,
                MaxAxialForce = Double.NaN,
                MaxInertia = Double.NaN,
                MaxRadialForce = Double.NaN,
                MaxSpeed = Double.NaN,
                MaxTorque = Double.NaN,
                NominalAxialForce = Double.NaN,
                NominalRadialForce = Double.NaN,
                NominalSpeed = Double.NaN,
                NominalTorque = Double.NaN,
                NumberOfCycles = Double.NaN,
                TimeOfCycle = Double.NaN,
                TimeOfMovement = Double.NaN,
                MotionMode = null,
                MaxProcessTorque = Double.NaN,
                MaxLinearProcessForce = Double.NaN,
                MaxLinearMass = Double.NaN
            };
        }
    }

    /// <summary>
    /// Null means no motion mode is set.
    /// </summary>
    public MotionMode? MotionMode { get; set; }

    public double TimeOfMovement { get; set; }

    public double TimeOfCycle { get; set; }

    public double DutyCycle { get; set; }

    public double Distance { get; set; }

    public double NumberOfCycles { get; set; }

    public double MaxTorque { get; set; }

    public double NominalTorque { get; set; }

    public double MaxSpeed { get; set; }

    public double NominalSpeed { get; set; }

    public double MaxAxialForce { get; set; }

    public double NominalAxialForce { get; set; }

    public double MaxRadialForce { get; set; }

    public double NominalRadialForce { get; set; }

    public double MaxAcceleration { get; set; }

    public double MaxInertia { get; set; }

    public double MaxProcessTorque { get; set; }

    public double MaxLinearProcessForce { get; set; }

    public double MaxLinearMass { get; set; }
}
}
