using System;
using System.Linq;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.DeviceSelection;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad;

/// <summary>
/// Data record for simplified interaction with the available SINAMICS table values.
/// </summary>
public class SinamicsTableEntry
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SinamicsTableEntry"/> class from a wildcard (as regex string), a power (in kW), a current (in A) and a mandatory phase connection for such an entry.
    /// </summary>
    /// <param name="wildcard">Wildcard for identifying the connectable SINAMICS configuration options.</param>
    /// <param name="phaseConnection">1 or 3 (phase connection of motor).</param>
    /// <param name="power">Power of motor in kW.</param>
    /// <param name="current">Current of motor in A.</param>
    public SinamicsTableEntry(CPD.Common.MlfbRegex wildcard, int phaseConnection, double power, double current)
        : this(wildcard, null, phaseConnection, power, current, current)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SinamicsTableEntry"/> class from a wildcard (as regex string), a SINAMICS product name, a power (in kW), a current (in A) and a mandatory phase connection for such an entry.
    /// </summary>
    /// <param name="wildcard">Wildcard for identifying the connectable SINAMICS configuration options.</param>
    /// <param name="phaseConnection">1 or 3 (phase connection of motor).</param>
    /// <param name="sinamicsProduct">SINAMICS product name.</param>
    /// <param name="power">Power of motor in kW.</param>
    /// <param name="current">Current of motor in A.</param>
    /// <param name="deratedCurrent">For derated configurations, this value is usually lower then current. For non derated configurations, this is the same value as current.</param>
    public SinamicsTableEntry(CPD.Common.MlfbRegex wildcard, string sinamicsProduct, int phaseConnection, double power, double current, double deratedCurrent)
    {
        Wildcard = wildcard;
        // Stores null for empty input so callers can test one case; underscores become spaces,
        // e.g. "G120_X" gives "SINAMICS G120 X".
        SinamicsProduct = string.IsNullOrEmpty(sinamicsProduct) ? null : "SINAMICS " + sinamicsProduct.Replace('_', ' ');
        PhaseConnection = phaseConnection;
        Power = power;
        Current = current;
        DeratedCurrent = deratedCurrent;
        // Rounded up to one decimal so the minimum is never understated; the ratio comes from
        // DeviceDataSinamics and must be non-zero.
        MinimalCurrent = MathExtensions.RoundUp(current / DeviceDataSinamics.RatioMaxToMinLineSideCurrent, 1);
    }

    /// <summary>
    /// Wildcard for identifying the connectable SINAMICS configuration options.
    /// </summary>
    public CPD.Common.MlfbRegex Wildcard { get; }

    /// <summary>
    /// SINAMICS type of the table entry.
    /// </summary>
    public string SinamicsProduct { get; }

    /// <summary>
    /// Phase connection - 1 or 3 (integer).
    /// </summary>
    public int PhaseConnection { get; }

    /// <summary>
    /// Power of the motor.
    /// </summary>
    public double Power { get; }

    /// <summary>
    /// Current of the motor.
    /// </summary>
    public double Current { get; }

    /// <summary>
    /// De-rated motor current (usually lower).
    /// </summary>
    public double DeratedCurrent { get; }

    /// <summary>
    /// Minimal motor current for the SINAMICS device with this entry.
    /// </summary>
    public double MinimalCurrent { get; }

    /// <summary>
    /// Identifier for the table entry from which this instance came (unique together with the MLFB.
    /// </summary>
    /// <remarks>
    /// For SINAMICS G120, the identifier is <c>ProductType,PowerkW|FSSize</c> (string array joined by ,).
    /// For SINAMICS G120X, the identifier is <c>A,B,C,D</c> (string array joined by ,) with A = "FS" + FS size.
    /// </remarks>
    public string Identifier { get; set; }

    /// <summary>
    /// Gets a hint string indicating the de-rating of this instance if <see cref="DeratedCurrent"/> is less then <see cref="Current"/>, <see langword="null"/> otherwise.
    /// </summary>
    /// <param name="textProvider">Text source for the hint text.</param>
    /// <returns>Hint string or <see langword="null" />.</returns>
    public string GetDeratedHint(ITextProvider textProvider)
    {
        if (textProvider == null)
        {
            throw new ArgumentNullException(nameof(textProvider));
        }

        // No hint when the derated current is equal or higher, so only a real reduction is
        // reported.
        if (DeratedCurrent >= Current)
        {
            return null;
        }

        var culture = textProvider.GetCurrentCulture();
        // Both currents use the provider's culture so the hint matches the rest of the localized
        // text.
        return textProvider.GetText("LineSideCurrentDeratedHint", Current.ToString(culture), DeratedCurrent.ToString(culture));
    }
}
