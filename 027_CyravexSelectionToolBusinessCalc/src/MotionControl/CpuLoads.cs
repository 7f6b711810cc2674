using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.MotionControl;

/// <summary>
/// Represents the percentage load on the CPU (communication, failsafe and motion control each in percent).
/// </summary>
public struct CpuLoads(ValueWithUnit motionControlLoadPercentage, ValueWithUnit communicationLoadPercentage, ValueWithUnit failsafeLoadPercentage)
{
    /// <summary>
    /// Each percentage is fixed at construction; the struct has no setters, so a changed load needs
    /// a new CpuLoads value.
    /// </summary>
    public ValueWithUnit MotionControlLoadPercentage { get; } = motionControlLoadPercentage;
    public ValueWithUnit CommunicationLoadPercentage { get; } = communicationLoadPercentage;
    public ValueWithUnit FailsafeLoadPercentage { get; } = failsafeLoadPercentage;
}
