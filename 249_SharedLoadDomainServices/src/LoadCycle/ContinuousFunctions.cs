/*
 * Groups thirteen RangedFunction curves describing one load cycle: motion-profile kinematics,
 * motor-shaft torque, speed and force, and torque and speed at two gears. The constructor gives
 * every property its own empty RangedFunction, so on construction none is null and callers can
 * fill them in place. Each property has a public setter, so a caller can also swap in a curve
 * built elsewhere.
 */
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;

namespace Shared.Load.DomainServices.LoadCycle;

public class ContinuousFunctions
{
    public ContinuousFunctions()
    {
        AccelerationFunctionAtMotionProfile = new RangedFunction();
        SpeedFunctionAtMotionProfile = new RangedFunction();
        LocationFunctionAtMotionProfile = new RangedFunction();
        JerkFunctionAtMotionProfile = new RangedFunction();
        TorqueFunctionOnMotorShaft = new RangedFunction();
        RotarySpeedFunctionOnMotorShaft = new RangedFunction();
        ElectricalTorqueFunctionOnMotorShaft = new RangedFunction();
        TorqueFunctionAtGear1 = new RangedFunction();
        TorqueFunctionAtGear2 = new RangedFunction();
        SpeedFunctionAtGear1 = new RangedFunction();
        SpeedFunctionAtGear2 = new RangedFunction();
        SpeedFunctionAtMotionProfileScaled = new RangedFunction();
        ForceFunctionOnMotorShaft = new RangedFunction();
    }
    public RangedFunction AccelerationFunctionAtMotionProfile { get; set; }
    public RangedFunction SpeedFunctionAtMotionProfile { get; set; }
    public RangedFunction LocationFunctionAtMotionProfile { get; set; }
    public RangedFunction JerkFunctionAtMotionProfile { get; set; }
    public RangedFunction TorqueFunctionOnMotorShaft { get; set; }
    public RangedFunction RotarySpeedFunctionOnMotorShaft { get; set; }
    public RangedFunction ElectricalTorqueFunctionOnMotorShaft { get; set; }
    public RangedFunction TorqueFunctionAtGear1 { get; set; }
    public RangedFunction TorqueFunctionAtGear2 { get; set; }
    public RangedFunction SpeedFunctionAtGear1 { get; set; }
    public RangedFunction SpeedFunctionAtGear2 { get; set; }
    public RangedFunction SpeedFunctionAtMotionProfileScaled { get; set; }
    public RangedFunction ForceFunctionOnMotorShaft { get; set; }
}
