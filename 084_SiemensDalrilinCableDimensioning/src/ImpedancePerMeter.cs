/*
 * Holds a per-meter impedance as one complex value. R and X read its real and imaginary parts, and
 * each setter rebuilds Z while keeping the other part.
 */
using System.Numerics;

namespace Siemens.Dalrilin.CableDimensioning;

/// <summary>
/// Impedance per meter (internal representation in Ohm/meter)
/// </summary>
public class ImpedancePerMeter
{
    public Complex Z { get; set; }

    public double R
    {
        get => Z.Real;
        set => Z = new Complex(value, Z.Imaginary);
    }

    public double X
    {
        get => Z.Imaginary;
        set => Z = new Complex(Z.Real, value);
    }

    public ImpedancePerMeter(double r, double x)
    {
        Z = new Complex(r, x);
    }
}
