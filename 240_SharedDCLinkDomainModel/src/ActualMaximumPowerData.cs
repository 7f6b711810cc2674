/*
 * Holds the actual maximum power, regenerative power and emergency power as read-only doubles, set
 * once by the constructor with no checks or derived values.
 */
namespace Shared.DCLink.DomainModel;

public class ActualMaximumPowerData
{
    public double ActualMaxPower { get; }

    public double ActualMaxRegenerativePower { get; }
    
    public double ActualMaxEmergencyPower { get; }

    public ActualMaximumPowerData(double actualMaxPower, double actualMaxRegenerative, double actualMaxEmergencyPower)
    {
        ActualMaxPower = actualMaxPower;
        ActualMaxRegenerativePower = actualMaxRegenerative;
        ActualMaxEmergencyPower = actualMaxEmergencyPower;
    }
}
