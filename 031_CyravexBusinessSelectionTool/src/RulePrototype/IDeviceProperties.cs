/*
 * Exposes device flags, a maximum temperature with its unit, and a count of backplane bus slots.
 */
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.RulePrototype
{
    public interface IDeviceProperties
    {
        bool IsMotionControl { get; }
        bool IsFailsafe { get; }
        bool IsInstallationPositionVertical { get; }
        ValueWithUnit MaxTemperature { get; }
        int GetActiveBackplaneBusSlots();
    }
}
