namespace Siemens.Dalrilin.CableDimensioning;
/// <summary>
/// Internal representation of impedance values related to ZeroPosImpedance table.
/// Values are stored internally as Ohm/meter
/// </summary>
public class ZeroPosImpedancePerMeter
{
    public ImpedancePerMeter? Zero { get; set; }
    public ImpedancePerMeter? Pos { get; set; }
    public ZeroPosImpedancePerMeter(ImpedancePerMeter? zero, ImpedancePerMeter? pos)
    {
        Zero = zero;
        Pos = pos;
    }

    /// <summary>
    /// Creates a new instance and initializes all values to 0.0
    /// </summary>
    public ZeroPosImpedancePerMeter()
    {
        // The parameterless constructor yields zero impedance for both components, so the length
        // scaling also returns zero rather than null.
        Zero = new ImpedancePerMeter(0, 0);
        Pos = new ImpedancePerMeter(0, 0);
    }

    /// <summary>
    /// Gets the ZeroPosImpedance for the given length in meter
    /// </summary>
    public ZeroPosImpedance GetZeroPosImpedance(int cableLength)
    {
        Impedance? zero = null;
        if (Zero != null)
        {
            // Values are per metre, so scaling by length gives the total, e.g. R 0.0001 Ohm/m over
            // 150 m is 0.015 Ohm. A null component stays null rather than becoming zero.
            zero = new Impedance(Zero.R * cableLength, Zero.X * cableLength);
        }

        Impedance? pos = null;
        if (Pos != null)
        {
            pos = new Impedance(Pos.R * cableLength, Pos.X * cableLength);
        }

        return new ZeroPosImpedance(zero, pos);
    }
}
