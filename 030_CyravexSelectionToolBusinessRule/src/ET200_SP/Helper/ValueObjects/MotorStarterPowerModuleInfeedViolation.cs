using Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper.ValueObjects;
/// <summary>
/// Value object containing information about the violation of the motor starter module system power
/// </summary>
internal class MotorStarterPowerModuleInfeedViolation
{
    /// <summary>
    /// Creates a new instance
    /// </summary>
    public MotorStarterPowerModuleInfeedViolation(ISolutionGraph deviceGraph, Device device, Module module,
        Slot slot)
    {
        DeviceGraph = deviceGraph;
        Device = device;
        Module = module;
        Slot = slot;
    }

    public Device Device { get; }
    public ISolutionGraph DeviceGraph { get; }
    public Module Module { get; }
    public Slot Slot { get; }
}
