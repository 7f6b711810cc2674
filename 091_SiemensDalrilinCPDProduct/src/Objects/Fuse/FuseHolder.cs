/*
 * Decides whether a fuse holder, described by its order number, pole count, supported fuse sizes
 * and per-voltage rated limits, can carry a given load feeder or fuse. FitsLoadFeeder compares the
 * infeed short-circuit current with the holder's Iq limit. FitsFuse runs the fuse through size,
 * rated current, I2t and Ic checks in that order and stops at the first failure. Three-phase
 * checks pick the limit by the supply voltage in whole volts and accept only 400, 500 and 690 V;
 * single-phase checks use the voltage-independent MaxIq, MaxIc and MaxI2t, except rated current,
 * which uses the 400 V limit. Every limit passes through GetValueOrZeroIfNull before it is
 * compared.
 */
namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse;

using System.Collections.Generic;
using System.Linq;

using Cyravex.Shared.Units;

using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;

/// <summary>
/// Represents a (Load Feeder) fuse holder.
/// </summary>
public class FuseHolder : IFuseHolder
{
    public string Mlfb { get; set; }


    /// <summary>
    /// Takes the first three characters of Mlfb, so Mlfb must be set and at least three characters
    /// long or this getter throws.
    /// </summary>
    public string Type => Mlfb.Substring(0, 3);

    public int NumberOfPoles { get; set; }

    /// <summary>
    /// Until replaced, this holds one placeholder entry, so FitsFuse only passes a fuse whose Size
    /// equals that exact string.
    /// </summary>
    public IEnumerable<string> SupportedFuseSizes { get; set; } = new[] { "Not specified" };

    public FuseHolderConnectionType ConnectionType { get; set; }

    public FuseHolderMounting MountingType { get; set; }



    public ValueWithUnit MaxCurrentAt400V { get; set; }

    public ValueWithUnit MaxCurrentAt500V { get; set; }

    public ValueWithUnit MaxCurrentAt690V { get; set; }


    public ValueWithUnit MaxIqAt400V { get; set; }

    public ValueWithUnit MaxIqAt500V { get; set; }

    public ValueWithUnit MaxIqAt690V { get; set; }


    public ValueWithUnit MaxIcAt400V { get; set; }

    public ValueWithUnit MaxIcAt500V { get; set; }

    public ValueWithUnit MaxIcAt690V { get; set; }


    public ValueWithUnit MaxI2tAt400V { get; set; }

    public ValueWithUnit MaxI2tAt500V { get; set; }

    public ValueWithUnit MaxI2tAt690V { get; set; }


    /// <summary>
    /// These voltage-independent limits are read only by the single-phase branches and can be set
    /// only inside this assembly.
    /// </summary>
    public ValueWithUnit MaxIq { get; internal set; }

    public ValueWithUnit MaxIc { get; internal set; }

    public ValueWithUnit MaxI2t { get; internal set; }



    /// <summary>
    /// Checks if load feeder fits to fuse holder.
    /// </summary>
    /// <param name="voltage">The supply voltage of Load Feeder.</param>
    /// <param name="infeedIkmax">The Ikmax of the infeed.</param>
    /// <param name="singlePhase">If <see cref = "singlePhase" /> connection is used.</param>
    /// <returns>Whether fuse holder supports given Load Feeder.</returns>
    public bool FitsLoadFeeder(ValueWithUnit voltage, ValueWithUnit infeedIkmax, bool singlePhase)
    {
        if (singlePhase)
        {
            return infeedIkmax <= GetValueOrZeroIfNull(MaxIq, Unit.Ampere);
        }

        // Any voltage other than exactly 400, 500 or 690 V, for example 415 V, makes the holder
        // not fit.
        return voltage.GetInt(Unit.Volt) switch
        {
            400 => infeedIkmax <= GetValueOrZeroIfNull(MaxIqAt400V, Unit.KiloAmpere),
            500 => infeedIkmax <= GetValueOrZeroIfNull(MaxIqAt500V, Unit.KiloAmpere),
            690 => infeedIkmax <= GetValueOrZeroIfNull(MaxIqAt690V, Unit.KiloAmpere),
            _ => false,
        };
    }

    public bool FitsFuse(IFuseDetails fuse, bool singlePhase, ValueWithUnit voltage = null)
    {
        if (fuse is null)
        {
            return false;
        }

        if (!SupportedFuseSizes.Contains(fuse.Size))
        {
            return false;
        }

        // An explicit voltage takes precedence over the fuse's own supply voltage.
        var voltageValue = (voltage ?? fuse.SupplyVoltage).GetInt(Unit.Volt);

        if (!FitsFuseCurrent(fuse, voltageValue, singlePhase))
        {
            return false;
        }

        if (!FitsFuseI2t(fuse, voltageValue, singlePhase))
        {
            return false;
        }

        return FitsFuseIc(fuse, voltageValue, singlePhase);
    }


    private bool FitsFuseCurrent(IFuseDetails fuse, int voltageValue, bool singlePhase)
    {
        var current = fuse.RatedCurrent;

        if (current == null)
        {
            return false;
        }
        if (singlePhase)
        {
            // Single-phase uses the 400 V rated-current limit whatever the voltage; for example, a
            // 63 A fuse against a 100 A limit passes.
            return current <= GetValueOrZeroIfNull(MaxCurrentAt400V, Unit.Ampere);
        }

        return voltageValue switch
        {
            400 => current <= GetValueOrZeroIfNull(MaxCurrentAt400V, Unit.Ampere),
            500 => current <= GetValueOrZeroIfNull(MaxCurrentAt500V, Unit.Ampere),
            690 => current <= GetValueOrZeroIfNull(MaxCurrentAt690V, Unit.Ampere),
            _ => false,
        };
    }

    private bool FitsFuseIc(IFuseDetails fuse, int voltageValue, bool singlePhase)
    {
        var fuseIC = fuse.GetMaxIc();

        if (fuseIC == null)
        {
            return false;
        }

        if (singlePhase)
        {
            return fuseIC <= GetValueOrZeroIfNull(MaxIc, Unit.Ampere);
        }

        return voltageValue switch
        {
            400 => fuseIC <= GetValueOrZeroIfNull(MaxIcAt400V, Unit.Ampere),
            500 => fuseIC <= GetValueOrZeroIfNull(MaxIcAt500V, Unit.Ampere),
            690 => fuseIC <= GetValueOrZeroIfNull(MaxIcAt690V, Unit.Ampere),
            _ => false,
        };
    }

    private bool FitsFuseI2t(IFuseDetails fuse, int voltageValue, bool singlePhase)
    {
        var i2t = false;

        // A fuse without an I2t value fails, because i2t stays false.
        var fuseIt = fuse.GetMaxI2t();
        if (fuseIt != null)
        {
            if (singlePhase)
            {
                return fuseIt <= GetValueOrZeroIfNull(MaxI2t, Unit.SquareAmpereSecond);
            }

            i2t = voltageValue switch
            {
                400 => fuseIt <= GetValueOrZeroIfNull(MaxI2tAt400V, Unit.SquareAmpereSecond),
                500 => fuseIt <= GetValueOrZeroIfNull(MaxI2tAt500V, Unit.SquareAmpereSecond),
                690 => fuseIt <= GetValueOrZeroIfNull(MaxI2tAt690V, Unit.SquareAmpereSecond),
                _ => false,
            };
        }
        return i2t;
    }

    private static ValueWithUnit GetValueOrZeroIfNull(ValueWithUnit valueWithUnit, Unit unit)
    {
        var zeroVal = 0.As(unit);
        // Returns a zero in the requested unit when the stored value reads as zero in that unit,
        // and otherwise returns the original value unchanged, so the unit argument only shapes the
        // zero.
        return valueWithUnit.GetDouble(unit).IsZero() ? zeroVal : valueWithUnit;
    }
}
