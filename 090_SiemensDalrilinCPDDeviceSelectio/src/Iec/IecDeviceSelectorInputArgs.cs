using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Base;
using System.Text;

namespace Siemens.Dalrilin.CPD.DeviceSelection.Iec;

/// <summary>
/// These are the search inputs for IEC feeders, which add voltage, current, efficiency, protection
/// type and overload class.
/// </summary>
public class IecDeviceSelectorInputArgs : BaseDeviceSelectorInputArgs
{
    /// <summary>
    /// [UI] The main circuit voltage. Used as a search range filter.
    /// </summary>
    public int MainCircuitVoltage { get; set; }

    /// <summary>
    /// [UI] The Current Setting. Used as a search range filter. Current (A) Setting Motor (Set Currents) / Feeder (Load Currents).  Unit: Ampere, Range: (see Filter)
    /// </summary>
    public double Current { get; set; }
    /// <summary>
    /// [UI] The Motor Efficiency. Used as a search range filter.
    /// </summary>
    public MotorEfficiencyClass MotorEfficiencyClass { get; set; }

    /// <summary>
    /// [UI] The Protection Type. Normal Protection (IND) / Advanced Protection (WRC). Used as a search range filter.
    /// </summary>
    public Cyravex.Plugin.Product.LoadFeeder.ProtectionType ProtectionType { get; set; }

    /// <summary>
    /// [UI] The Overload Class. Used as a search range filter.
    /// </summary>
    public Siemens.Dalrilin.CPD.Common.LoadFeederConfig.CpdOverloadClass OverloadClass { get; set; }



    /// <summary>
    /// Copies all properties from given <paramref name="src"/> into this instance.
    /// </summary>
    /// <param name="src"></param>
    public void InitFrom(IecDeviceSelectorInputArgs? src)
    {
        // A null source leaves this instance unchanged.
        if (src != null)
        {
            base.InitFrom(src);
            MainCircuitVoltage = src.MainCircuitVoltage;
            Current = src.Current;
            MotorEfficiencyClass = src.MotorEfficiencyClass;
            ProtectionType = src.ProtectionType;
            OverloadClass = src.OverloadClass;
        }
    }

    /// <summary>
    /// Serialize the values to CSV
    /// </summary>
    /// <returns></returns>
    public override StringBuilder GetCsv()
    {
        StringBuilder csv = new StringBuilder();

        // The IEC column order is different from the UL one, with OverloadClass coming after the
        // coordination type.
        csv.Append(Definitions.CsvQuote + MainCircuitVoltage.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
        csv.Append(Definitions.CsvQuote + ShortCircuitCurrentRating.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
        csv.Append(Definitions.CsvQuote + Power.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
        csv.Append(Definitions.CsvQuote + Current.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
        csv.Append(Definitions.CsvQuote + MotorEfficiencyClass.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
        csv.Append(Definitions.CsvQuote + StartType.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
        csv.Append(Definitions.CsvQuote + ProtectionType.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
        csv.Append(Definitions.CsvQuote + OverloadProtection.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
        // Every coordination type other than TypeOne is written as "2".
        csv.Append(Definitions.CsvQuote + (CoordinationType == CpdCoordinationType.CoordType1 ? "1" : "2") + Definitions.CsvQuote + Definitions.CsvSep);
        csv.Append(Definitions.CsvQuote + OverloadClass.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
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
        return "MainV=" + MainCircuitVoltage.ToString() + ", Power=" + Power.ToString() + ", Current=" + Current.ToString() + ", MEff=" + MotorEfficiencyClass.ToString() + ", OvrClass=" + OverloadClass.ToString() + ", " + base.ToString();
    }
}
