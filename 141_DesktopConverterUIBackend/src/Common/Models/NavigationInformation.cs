/*
 * Immutable axis id, motor id and motor availability; Equals is not overridden, so instances
 * compare by reference.
 */
namespace Desktop.Converter.UI.Backend.Common.Models;

public class NavigationInformation
{
    public readonly string AxisId;
    public readonly string MotorId;
    public readonly bool MotorAvailable;
    
    public NavigationInformation(string axisId, string motorId, bool motorAvailable)
    {
        AxisId = axisId;
        MotorId = motorId;
        MotorAvailable = motorAvailable;
    }
}
