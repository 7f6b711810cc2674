/*
 * Declares the checks a motion-profile validator offers for a single movement. It can classify a
 * movement as empty, triangle, trapezoid or stepwise, and test whether a given combination of
 * duration, distance, velocity, acceleration and deceleration is valid. It also covers min/max
 * checks, pause time against the previous movement, linear-by-jerk and rounding-time checks
 * against MotionDynamics, and validity of a single PinableDouble. The three delegate types give
 * generic shapes for functions that take two to four inputs and return a result plus one out
 * value.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion;
using Shared.Load.DomainModel.MotionProfile;

namespace Shared.Load.DomainServices.MotionProfile.MotionProfileValidation;

/// <summary>
/// Inputs are contravariant and the return type is covariant, while the out parameter's type stays
/// invariant because C# allows no variance on types used for out parameters; the two delegates
/// below follow the same shape with four and two inputs.
/// </summary>
public delegate Y TripleCombinationFunc<in T, in U, in V, X, out Y>(T input1, U input2, V input3, out X output);
public delegate Z QuadCombinationFunc<in T, in U, in V, in X, Y, out Z>(T input1, U input2, V input3, X input4, out Y output);
public delegate X DoubleCombinationFunc<in T, in U, V, out X>(T input1, U input2, out V output);

public interface IMotionProfileValidator
{
    bool IsEmptyColumn(MotionProfileMovement movement);
    bool IsTriangleMovement(MotionProfileMovement movement);
    bool IsTrapezoidMovement(MotionProfileMovement movement);
    bool IsStepwiseMovement(MotionProfileMovement movement);
    bool IsDurationDistanceCombinationValid(MotionProfileMovement movement);
    bool IsDurationVelocityCombinationValid(MotionProfileMovement movement, double? previousSpeed = null);
    bool IsDurationAccelerationCombinationValid(MotionProfileMovement movement);
    bool IsDistanceVelocityCombinationValid(MotionProfileMovement movement);
    bool IsDistanceAccelerationCombinationValid(MotionProfileMovement movement);
    bool IsVelocityAccelerationCombinationValid(MotionProfileMovement movement);
    bool IsDurationAccelerationDecelerationCombinationValid(MotionProfileMovement movement);
    bool IsDistanceAccelerationDecelerationCombinationValid(MotionProfileMovement movement);
    bool IsVelocityAccelerationDecelerationCombinationValid(MotionProfileMovement movement);
    bool IsDurationDistanceVelocityCombinationValid(MotionProfileMovement movement);
    bool IsDurationDistanceAccelerationDecelerationCombinationValid(MotionProfileMovement movement);
    bool IsDurationVelocityAccelerationDecelerationCombinationValid(MotionProfileMovement movement);
    bool IsDistanceVelocityAccelerationDecelerationCombinationValid(MotionProfileMovement movement);
    void MinMaxValidationIfNotValidPinCombination(MotionProfileMovement movement);
    bool AdditionalValuesMinMaxValidation(MotionProfileMovement movement);
    bool IsValidPauseTimeCombination(MotionProfileMovement movement, MotionProfileMovement previousMovement);
    bool IsLinearByJerkValid(MotionProfileMovement movement, MotionDynamics motionDynamics);
    bool IsLinearByRoundingTimeValid(MotionProfileMovement movement, MotionDynamics motionDynamics);
    bool IsValidProperty(PinableDouble property);
}
