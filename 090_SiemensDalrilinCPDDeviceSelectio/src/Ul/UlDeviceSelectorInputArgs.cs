using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Base;
using System.Text;

namespace Siemens.Dalrilin.CPD.DeviceSelection.Ul;

/// <summary>
/// The input parameters that are used to search for devices in the available database for UL-RT.
/// </summary>
public class UlDeviceSelectorInputArgs : BaseDeviceSelectorInputArgs
{
    /// <summary>
    /// Main circuit voltage
    /// </summary>
    public UlMainCircuitVoltage UlMainCircuitVoltage { get; set; }

    /// <summary>
    /// Full Load Current [FLC]
    /// </summary>
    /// <example>24.2</example>
    /// <remarks>in ampere</remarks>
    public double CurrentFlc { get; set; }

    /// <summary>
    /// Full Load Current [FLA]
    /// </summary>
    /// <example>24.2</example>
    /// <remarks>in ampere</remarks>
    public double CurrentFla { get; set; }

    /// <summary>
    /// The service factor is used to determine nominal current in relation to motor FLC (and FLA if present).
    /// </summary>
    /// <example>1.15</example>
    /// <remarks>range 1.00 - 1.25; unitless (1.00 = FLC is equal to service factor allowed currents)</remarks>
    public double ServiceFactor { get; set; }

    /// <summary>
    /// Construction type of secondary switching device
    /// </summary>
    public UlConstructionType UlConstructionType { get; set; }

    /// <summary>
    /// Transfer all settings from an existing instance
    /// </summary>
    /// <param name="src"></param>
    public void InitFrom(UlDeviceSelectorInputArgs? src)
    {
        // A null source is ignored and leaves every current value unchanged.
        if (src != null)
        {
            // The base settings are copied first, and then the fields specific to this class.
            base.InitFrom(src);
            UlMainCircuitVoltage = src.UlMainCircuitVoltage;
            CurrentFlc = src.CurrentFlc;
            CurrentFla = src.CurrentFla;
            ServiceFactor = src.ServiceFactor;
            UlConstructionType = src.UlConstructionType;
        }
    }

    /// <summary>
    /// Serialize the values to CSV
    /// </summary>
    /// <returns></returns>
    public override StringBuilder GetCsv()
    {
        StringBuilder csv = new StringBuilder();

        // The column order here must stay in line with whatever reads this CSV. Every field is
        // quoted and followed by a separator, including the last one.
        csv.Append(Definitions.CsvQuote + UlMainCircuitVoltage.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
        csv.Append(Definitions.CsvQuote + ShortCircuitCurrentRating.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
        csv.Append(Definitions.CsvQuote + Power.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
        // double.ToString uses the current culture, so a decimal comma can show up inside the
        // quoted field.
        csv.Append(Definitions.CsvQuote + CurrentFlc.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
        csv.Append(Definitions.CsvQuote + CurrentFla.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
        csv.Append(Definitions.CsvQuote + ServiceFactor.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
        csv.Append(Definitions.CsvQuote + StartType.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
        csv.Append(Definitions.CsvQuote + UlConstructionType.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
        csv.Append(Definitions.CsvQuote + OverloadProtection.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
        // Every coordination type other than TypeOne is written as "2".
        csv.Append(Definitions.CsvQuote + (CoordinationType == CpdCoordinationType.CoordType1 ? "1" : "2") + Definitions.CsvQuote + Definitions.CsvSep);
        csv.Append(Definitions.CsvQuote + ControlCircuitVoltageType.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
        csv.Append(Definitions.CsvQuote + ControlCircuitVoltage.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
        csv.Append(Definitions.CsvQuote + ConnectionType.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
        return csv;
    }

    /// <summary>
    /// Convert to string
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        // The base class text is appended last, after the fields specific to this class.
        return "MainV=" + UlMainCircuitVoltage.ToString() + ", Power=" + Power.ToString() + ", FLC=" + CurrentFlc.ToString() + ", FLA=" + CurrentFla.ToString() + ", SF=" + ServiceFactor.ToString() + ", Type=" + UlConstructionType.ToString() + ", " + base.ToString();
    }
}
