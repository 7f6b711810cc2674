using Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper.ValueObjects;

/// <summary>
/// Setter class for solution rule violation message
/// </summary>
internal class MotorStarterLoadGroupViolationResult
{
    /// <summary>
    /// Setter class for solution rule violation message
    /// </summary>
    /// <param name="device">The device of the result</param>
    /// <param name="moduleOnBaseUnitSlot">The module on the base unit slot</param>
    /// <param name="baseUnitSlot">The base unit slot</param>
    public MotorStarterLoadGroupViolationResult(Device device, Module moduleOnBaseUnitSlot, Slot baseUnitSlot)
    {
        Device = device;
        ModuleOnBaseUnitSlot = moduleOnBaseUnitSlot;
        BaseUnitSlot = baseUnitSlot;
    }

    /// <summary>
    /// Property for the Device of the result
    /// </summary>
    public Device Device { get; }

    /// <summary>
    /// Property for the module on the incoming motor starter base unit of the result 
    /// </summary>
    public Module ModuleOnBaseUnitSlot { get; }

    /// <summary>
    /// Property for the base unit slot containing the motor starter of the result 
    /// </summary>
    public Slot BaseUnitSlot { get; }
}
