/*
 * Holds a result comparer for fuse device files and the input arguments of a feeder device filter
 * test. The comparer builds a fuse table element from a device file name by reading size,
 * indicator design, mounting type, AC voltage and, optionally, curve file names. It orders two
 * such elements with an internal sorting comparer and lets the base comparison decide ties. The
 * feeder arguments extend the standard input args with load, power, control voltage, connection
 * and device-type values, and keep CSV values and header aligned column by column.
 */
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;
using System.Globalization;
using System.Text;

namespace Siemens.Dalrilin.CPD.DeviceSelection;

public class BaseResultComparer3NA : BaseDeviceFilterResultComparer
{
    public BaseResultComparer3NA()
    {
        InternalComparer = new IecFusesTableElementSortingComparer();
    }

    public IecFusesTableElementSortingComparer InternalComparer { get; private set; }
    public int Voltage { get; set; }

    /// <summary>
    /// Curve file names depend on Voltage and Poles, so Voltage must be set before calling. With
    /// removeCurveData the three names become empty strings. The read flags and return values of
    /// the reads are not checked here.
    /// </summary>
    public IecFusesTableElement InitElement(string xCpdFileName, bool removeCurveData)
    {
        IecFusesTableElement xElement = new();

        _ = Fuse3NA.Size.GetValueFromCpd(xCpdFileName, out FuseSize sizeX);
        xElement.Size = sizeX.ToString();

        xElement.IdentificationIndicator = Fuse3NA.IndicatorDesign.GetEnumValue<FuseIndicatorDesign>(xCpdFileName, out bool readOk);

        xElement.MountingType = Fuse3NA.MountingType.GetEnumValue<FuseMountingType>(xCpdFileName, out readOk);

        _ = Fuse3NA.VoltageAC.GetValueFromCpd(xCpdFileName, out int voltageX);
        xElement.SupplyVoltage = voltageX;

        if (!removeCurveData)
        {
            xElement.TrippingCurveOtFileName = BaseDeviceData.GetTrippingCurveOtFileName(xCpdFileName, Voltage, Poles, true);
            xElement.LetThroughEnergyCurveFileName = BaseDeviceData.GetLetThroughEnergyCurveFileName(xCpdFileName, Voltage, Poles, true);
            xElement.LetThroughCurrentCurveFileName = BaseDeviceData.GetLetThroughCurrentFileName(xCpdFileName, Voltage, Poles, true);
        }
        else
        {
            xElement.TrippingCurveOtFileName = "";
            xElement.LetThroughEnergyCurveFileName = "";
            xElement.LetThroughCurrentCurveFileName = "";
        }

        return xElement;
    }

    /// <summary>
    /// The two elements are compared first; only when they are equal does the base comparison of
    /// the two names decide.
    /// </summary>
    public int StartInternalComparer(string x, string y, IecFusesTableElement xElement, IecFusesTableElement yElement)
    {
        int compared = InternalComparer.Compare(xElement, yElement);

        // check pole number
        if (compared == 0)
        {
            compared = base.Compare(x, y);
        }

        return compared;
    }
}

public class FeederDeviceFilterInputArgs : StandardInputArgs
{
    /// <summary>
    /// Defaults the trip class to C; every other property keeps its type default.
    /// </summary>
    public FeederDeviceFilterInputArgs()
    {
        TrippingClass = TrippingCharacteristicClass.C;
    }

    public KindOfLoad KindOfLoad { get; set; }
    public double ElectricalPower { get; set; }
    public ControlSupplyVoltageType ControlCircuitVoltageType { get; set; }
    public double ControlCircuitVoltage { get; set; }
    public Cyravex.Plugin.Product.LoadFeeder.ConnectionType ConnectionType { get; set; }
    /// <summary>
    /// Typed as Enum, so any enum value can be stored; it may also be null, which ToString handles
    /// with a null-conditional call.
    /// </summary>
    public Enum TrippingClass { get; set; }
    public ShortCircuitProtectionDeviceType ProtectionDeviceType { get; set; }
    public SwitchingDeviceType SwitchingDeviceType { get; set; }

    /// <summary>
    /// Appends after the base columns, in the same order as GetCsvHeader. The protection and
    /// switching device columns appear only when their type is not None. The header applies the
    /// same tests, so the values and header of one instance have equal column counts.
    /// </summary>
    public override StringBuilder GetCsv()
    {
        var valueAsCsv = base.GetCsv();
        DeviceFilterUtilities.AddSeperatedItem(KindOfLoad, ref valueAsCsv);
        DeviceFilterUtilities.AddSeperatedItem(ElectricalPower.ToString(CultureInfo.InvariantCulture), ref valueAsCsv);
        DeviceFilterUtilities.AddSeperatedItem(TrippingClass, ref valueAsCsv);
        DeviceFilterUtilities.AddSeperatedItem(ControlCircuitVoltageType, ref valueAsCsv);
        DeviceFilterUtilities.AddSeperatedItem(ControlCircuitVoltage.ToString(CultureInfo.InvariantCulture), ref valueAsCsv);
        DeviceFilterUtilities.AddSeperatedItem(ConnectionType, ref valueAsCsv);

        // only special cases
        if (ProtectionDeviceType != ShortCircuitProtectionDeviceType.None)
        {
            DeviceFilterUtilities.AddSeperatedItem(ProtectionDeviceType, ref valueAsCsv);
        }

        // only special cases
        if (SwitchingDeviceType != SwitchingDeviceType.None)
        {
            DeviceFilterUtilities.AddSeperatedItem(SwitchingDeviceType, ref valueAsCsv);
        }

        return valueAsCsv;
    }

    public override StringBuilder GetCsvHeader()
    {
        var headerAsCsv = base.GetCsvHeader();
        DeviceFilterUtilities.AddSeperatedItem("Kind of load (input)", ref headerAsCsv);
        DeviceFilterUtilities.AddSeperatedItem("Electrical power (input)", ref headerAsCsv);
        DeviceFilterUtilities.AddSeperatedItem("trip class (input)", ref headerAsCsv);
        DeviceFilterUtilities.AddSeperatedItem("Control circuit voltage type (input)", ref headerAsCsv);
        DeviceFilterUtilities.AddSeperatedItem("Control circuit voltage (input)", ref headerAsCsv);
        DeviceFilterUtilities.AddSeperatedItem("Connection type (input)", ref headerAsCsv);

        // only special cases
        if (ProtectionDeviceType != ShortCircuitProtectionDeviceType.None)
        {
            DeviceFilterUtilities.AddSeperatedItem("ProtectionDeviceType (input)", ref headerAsCsv);
        }

        // only special cases
        if (SwitchingDeviceType != SwitchingDeviceType.None)
        {
            DeviceFilterUtilities.AddSeperatedItem("Switching device type (input)", ref headerAsCsv);
        }
        return headerAsCsv;
    }

    public override string ToString()
    {
        return base.ToString() + ", Kind=" + KindOfLoad + ", Pel=" + ElectricalPower + ", TripClass=" + TrippingClass?.ToString() + ", Temperature=" + TemperatureInsidePanel + ", ProtectionDeviceType=" + ProtectionDeviceType + ", DeviceType=" + SwitchingDeviceType.ToString();
    }
}
