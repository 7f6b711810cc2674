/*
 * Builds the list of overload relay articles offered for a device selection. Each article number
 * matched by the provider's regex is classified as electronic or thermal. Its connection types,
 * control voltage capability and device size are then read from PMD attributes, and it is kept
 * only if it passes the ambient temperature check. ComplementMlfb packs these per-article values
 * with the caller's requested voltage, frequency and connection type into a ComplementedMlfb.
 * Results go into the Articles collection, which is cleared at the start of each call, sorted at
 * the end and returned directly.
 */
using System;
using System.Collections.Generic;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Base;
using System.Text.RegularExpressions;
using Cyravex.Plugin.Product.LoadFeeder;

namespace Siemens.Dalrilin.CPD.DeviceSelection;

/// <summary>
/// The regex and service container are passed unchanged to DeviceProvider.
/// </summary>
public class OverloadRelayProvider(string mlfbRegex, ICpdBackendServiceContainer services) : DeviceProvider(mlfbRegex, services)
{
    public override IList<ComplementedMlfb> ComplementMlfb(IDeviceSelectorInputArgs? inputArgs)
    {
        // These are the defaults when no input arguments are given: a DC control supply, zero
        // voltage, frequency and ambient temperature, and the enum's default connection type.
        // These zeros then flow into every ComplementedMlfb and into the temperature check.
        var controlVoltageType = Siemens.Dalrilin.CableDimensioning.Common.ControlSupplyVoltageType.DC;
        double controlVoltage = 0;
        var frequency = 0;
        ConnectionType connectionType = default;
        int ambientTemperature = 0;
        
        if (inputArgs != null)
        {
            controlVoltageType = inputArgs.ControlCircuitVoltageType;
            controlVoltage = inputArgs.ControlCircuitVoltage;
            frequency = inputArgs.Frequency;
            connectionType = inputArgs.ConnectionType;
            ambientTemperature = inputArgs.TemperatureInsidePanel;
        }

        // Articles is reused across calls, so it is emptied first. The returned list is this same
        // collection, and the next call clears it again.
        Articles.Clear();

        foreach (var mlfb in ArticlesForMlfbRegex)
        {
            ConnectionType articleConnectionTypeMain;
            ConnectionType articleConnectionTypeControl;
            ControlVoltageCapability articleControlVoltage;
            DalrilinDeviceSize articleDeviceSize;
            Cyravex.Plugin.DeviceType deviceType;
            string[]? electronicOverloadRelayTransformerMlfb = null;

            // The electronic test runs before the thermal one, so an article number matching both
            // prefixes is treated as electronic. One matching neither throws
            // NotSupportedException, which abandons the whole call with Articles only partly
            // filled.
            if (IsElectronicOverloadRelay(mlfb))
            {
                GetPmdValuesForElectronicOvr(mlfb, out articleConnectionTypeMain, out articleConnectionTypeControl, out articleControlVoltage, out articleDeviceSize);
                // Transformer variants get two extra article numbers: the spring bus article when
                // spring terminals were requested, the screw one for any other connection type,
                // plus the cable. Their control circuit connection type is replaced by the
                // requested one instead of the PMD value.
                if (IsElectronicOverloadRelayTransformer(mlfb))
                {
                    deviceType = Cyravex.Plugin.DeviceType.Dalrilin3RB2;
                    if (connectionType == ConnectionType.SpringTypeTerminal)
                    {
                        electronicOverloadRelayTransformerMlfb = [OverloadRelayProvider.Bu3RB29Spring, OverloadRelayProvider.Cable3RB29ToBu];
                    }
                    else
                    {
                        electronicOverloadRelayTransformerMlfb = [OverloadRelayProvider.Bu3RB29Screw, OverloadRelayProvider.Cable3RB29ToBu];
                    }
                    articleConnectionTypeControl = connectionType;
                }
                else
                {
                    deviceType = Cyravex.Plugin.DeviceType.DalrilinElectronicOverloadRelay;
                }
            }
            else if (IsThermalOverloadRelay(mlfb))
            {
                GetPmdValuesForThermalOvr(mlfb, out articleConnectionTypeMain, out articleConnectionTypeControl, out articleControlVoltage, out articleDeviceSize);
                deviceType = Cyravex.Plugin.DeviceType.DalrilinThermalOverloadRelay;
            }else throw new NotSupportedException();
            
            // Articles failing the ambient temperature check for the requested panel temperature
            // are dropped. Without input arguments this check runs with 0.
            if(CheckAmbientTemperature(mlfb, ambientTemperature))
            {
                var complementedArticle = new ComplementedMlfb(MlfbRegex, mlfb, electronicOverloadRelayTransformerMlfb, controlVoltageType, controlVoltage,
                    frequency, connectionType, deviceType, articleControlVoltage, articleConnectionTypeMain, articleConnectionTypeControl,
                    articleDeviceSize);
                Articles.Add(complementedArticle);
            }
        }

        // Sorting happens once, after every kept article has been added.
        SortArticles();
        return Articles;
    }

    /// <summary>
    /// Reads an electronic relay's PMD attributes into the out parameters. The DC range takes
    /// nominal, minimum and maximum values, while the AC 50 and AC 60 ranges get only minimum and
    /// maximum, with nominal passed as 0. FixVoltageType is called last, after all three ranges are
    /// set.
    /// </summary>
    public void GetPmdValuesForElectronicOvr(string mlfb,
        out ConnectionType articleConnectionTypeMain,
        out ConnectionType articleConnectionTypeControl,
        out ControlVoltageCapability articleControlVoltage,
        out DalrilinDeviceSize articleDeviceSize)
    {
        // The connection type lookup takes an array of keys; here each array holds a single key.
        articleConnectionTypeMain = GetPmdConnectionType(mlfb, [OverloadRelayProvider.PmdKey3RBConnectionTypeMainCircuit1]);
        articleConnectionTypeControl = GetPmdConnectionType(mlfb, [OverloadRelayProvider.PmdKey3RBConnectionTypeControlCircuit1]);

        articleControlVoltage = new ControlVoltageCapability();
        articleControlVoltage.ControlSupplyVoltageType = GetPmdControlVoltageType(mlfb, OverloadRelayProvider.PmdKey3RBControlVoltageType);
        var nominal = GetPmdDoubleValue(mlfb, OverloadRelayProvider.PmdKey3RBControlVoltageDC);
        var minimum = GetPmdDoubleValue(mlfb, OverloadRelayProvider.PmdKey3RBControlVoltageDCMin);
        var maximum = GetPmdDoubleValue(mlfb, OverloadRelayProvider.PmdKey3RBControlVoltageDCMax);
        articleControlVoltage.SetVoltageDC(nominal, minimum, maximum);

        minimum = GetPmdDoubleValue(mlfb, OverloadRelayProvider.PmdKey3RBControlVoltageAC50Min);
        maximum = GetPmdDoubleValue(mlfb, OverloadRelayProvider.PmdKey3RBControlVoltageAC50Max);
        articleControlVoltage.SetVoltageAC50(0, minimum, maximum);

        minimum = GetPmdDoubleValue(mlfb, OverloadRelayProvider.PmdKey3RBControlVoltageAC60Min);
        maximum = GetPmdDoubleValue(mlfb, OverloadRelayProvider.PmdKey3RBControlVoltageAC60Max);
        articleControlVoltage.SetVoltageAC60(0, minimum, maximum);
        articleControlVoltage.FixVoltageType(mlfb);

        articleDeviceSize = GetPmdDalrilinDeviceSize(mlfb, OverloadRelayProvider.PmdKey3RBDeviceSize);
    }

    /// <summary>
    /// Thermal relays read only connection types and device size from PMD. Their control voltage
    /// capability carries just the DC type, with no voltage ranges set.
    /// </summary>
    public void GetPmdValuesForThermalOvr(string mlfb,
        out ConnectionType articleConnectionTypeMain,
        out ConnectionType articleConnectionTypeControl,
        out ControlVoltageCapability articleControlVoltage,
        out DalrilinDeviceSize articleDeviceSize)
    {
        articleConnectionTypeMain = GetPmdConnectionType(mlfb, [OverloadRelayProvider.PmdKey3RUConnectionTypeMainCircuit1]);
        articleConnectionTypeControl = GetPmdConnectionType(mlfb, [OverloadRelayProvider.PmdKey3RUConnectionTypeControlCircuit1]);

        articleControlVoltage = new ControlVoltageCapability();
        articleControlVoltage.ControlSupplyVoltageType = Siemens.Dalrilin.CableDimensioning.Common.ControlSupplyVoltageType.DC;
        
        articleDeviceSize = GetPmdDalrilinDeviceSize(mlfb, OverloadRelayProvider.PmdKey3RUDeviceSize);
    }

    /// <summary>
    /// PMD attribute keys passed to the GetPmd lookups for electronic relays.
    /// </summary>
    public static readonly string PmdKey3RBConnectionTypeMainCircuit1 = "PMD_AAD322_001_000";
    public static readonly string PmdKey3RBConnectionTypeControlCircuit1 = "PMD_AAB508_001_000";
    public static readonly string PmdKey3RBControlVoltageType = "PMD_ABX583_001_000";
    public static readonly string PmdKey3RBControlVoltageDC = "PMD_ABP220_001_000";
    public static readonly string PmdKey3RBControlVoltageDCMin = "PMD_AAG711_001_000";
    public static readonly string PmdKey3RBControlVoltageDCMax = "PMD_AAH319_001_000";
    public static readonly string PmdKey3RBControlVoltageAC50Min = "PMD_AAH974_001_000";
    public static readonly string PmdKey3RBControlVoltageAC50Max = "PMD_AAH731_001_000";
    public static readonly string PmdKey3RBControlVoltageAC60Min = "PMD_AAH724_001_000";
    public static readonly string PmdKey3RBControlVoltageAC60Max = "PMD_AAH797_001_000";
    public static readonly string PmdKey3RBDeviceSize = "PMD_AAA399_001_000";
    /// <summary>
    /// These hold the same key strings as the matching 3RB connection type and device size keys, so
    /// both relay families read the same PMD attributes for those values.
    /// </summary>
    public static readonly string PmdKey3RUConnectionTypeMainCircuit1 = "PMD_AAD322_001_000";
    public static readonly string PmdKey3RUConnectionTypeControlCircuit1 = "PMD_AAB508_001_000";
    public static readonly string PmdKey3RUDeviceSize = "PMD_AAA399_001_000";
    /// <summary>
    /// Article numbers attached to transformer variants by ComplementMlfb, chosen by the requested
    /// terminal type.
    /// </summary>
    public static readonly string Bu3RB29Screw = "3RB2283-4AA1";
    public static readonly string Bu3RB29Spring = "3RB2283-4AC1";
    public static readonly string Cable3RB29ToBu = "3RB2987-2D";

    /// <summary>
    /// Accepts either a plain article number or one written as an anchored regex beginning with ^.
    /// The input is upper-cased invariantly and compared against the prefix both with and without a
    /// leading ^. Null or empty input returns false.
    /// </summary>
    public static bool IsThermalOverloadRelay(string mlfb)
    {
        return !string.IsNullOrEmpty(mlfb) && (mlfb.ToUpperInvariant().StartsWith("^" + Siemens.Dalrilin.CPD.Common.Constants.ThermalOverloadRelayMlfbStart,
            StringComparison.InvariantCulture) || mlfb.ToUpperInvariant().StartsWith(Siemens.Dalrilin.CPD.Common.Constants.ThermalOverloadRelayMlfbStart,
            StringComparison.InvariantCulture));
    }
    
    /// <summary>
    /// Applies the same two-form prefix test as IsThermalOverloadRelay, using the electronic prefix
    /// instead.
    /// </summary>
    public static bool IsElectronicOverloadRelay(string mlfb)
    {
        return !string.IsNullOrEmpty(mlfb)
               && (mlfb.ToUpperInvariant().StartsWith("^"+Siemens.Dalrilin.CPD.Common.Constants.ElectronicOverloadRelayMlfbStart, StringComparison.InvariantCulture)
                || mlfb.ToUpperInvariant().StartsWith(Siemens.Dalrilin.CPD.Common.Constants.ElectronicOverloadRelayMlfbStart, StringComparison.InvariantCulture));
    }

    /// <summary>
    /// Unlike the two prefix tests, this matches a shared regex case-insensitively, wherever the
    /// pattern allows a match. Null or empty input returns false.
    /// </summary>
    public static bool IsElectronicOverloadRelayTransformer(string mlfb)
    {
        return !string.IsNullOrEmpty(mlfb) && Regex.IsMatch(mlfb, Siemens.Dalrilin.CPD.Common.Constants.ElectronicOverloadRelayTransformerRegex, RegexOptions.IgnoreCase);   
    }
}
