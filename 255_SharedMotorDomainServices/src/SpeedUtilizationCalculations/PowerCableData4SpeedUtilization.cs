/*
 * Supplies the cable length and the resistance per meter for speed utilization. Values from the
 * power cable info provider take precedence over the values given to the constructor.
 */
using Shared.Motor.DomainServices.Interfaces.ExtraLowVoltage;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.SpeedUtilizationCalculations;

public class PowerCableData4SpeedUtilization :IPowerCableData4SpeedUtilization
{
    private double? LengthInDimSpec { get; }
    private double? ResistanceDefault { get; }
    private IPowerCableInfoProvider PowerCableInfoProvider { get; }

    public PowerCableData4SpeedUtilization(double? lengthInDimSpec, double? resistanceDefault,
        IPowerCableInfoProvider powerCableInfoProvider)
    {
        LengthInDimSpec = lengthInDimSpec;
        ResistanceDefault = resistanceDefault;
        PowerCableInfoProvider = powerCableInfoProvider;
    }

    /// <summary>
    /// The provider is used only when the connection is dimensioned and a cable is selected. A null
    /// value from the provider then yields null rather than the default.
    /// </summary>
    public double? GetCableResistance()
    {
        if (PowerCableInfoProvider.IsPowerConnectionDimensioned() &&
            PowerCableInfoProvider.IsPowerCableSelected())
        {
            var resistancePerMeter = PowerCableInfoProvider.GetResistancePerMeter();
            return resistancePerMeter?.Value;
        }
        return ResistanceDefault;
    }

    /// <summary>
    /// Needs only a dimensioned connection, not a selected cable, to take the length from the
    /// provider.
    /// </summary>
    public double? GetCableLength()
    {
        if (PowerCableInfoProvider.IsPowerConnectionDimensioned())
        {
            var cableLength = PowerCableInfoProvider.GetPowerCableLength();
            return cableLength?.Value;
        }

        return LengthInDimSpec;
    }
}
