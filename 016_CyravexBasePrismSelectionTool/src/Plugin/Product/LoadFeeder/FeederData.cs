/*
 * Holds the settings chosen for one load feeder and converts them to and from a flat string
 * dictionary. The constructor seeds defaults. FromDictionary overwrites them from named keys, and
 * ToDictionary writes every property back under the same key names, so its output can be fed
 * straight into FromDictionary. Enum values travel as member names through ToString and
 * Enum.Parse. The duct count and the cabinet temperature use the invariant culture, so the text
 * does not depend on the machine's locale.
 */
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Product.LoadFeeder
{
    public class FeederData
    {
        /// <summary>
        /// These defaults also matter after loading: FromDictionary overwrites CableMaterial and
        /// ControlCircuitOperationVoltageType only when their keys are present, so a dictionary
        /// lacking them keeps Cu and "DC" from here.
        /// </summary>
        public FeederData()
        {
            CableType                          = Isolation.PVC;
            CableMaterial                      = ConductorMaterial.Cu;
            Class                              = OverloadClass.Class10;
            ControlCircuitOperationVoltage     = "na;24;na";
            ControlCircuitOperationVoltageType = "DC";
            CoordinationType                   = CoordinationType.CoordType1;
            InstallationMethod                 = IecInstallationMethod.C;
            NoOfLoadsInDuct                    = 2;
            OverloadProtection                 = OverloadProtection.CableProtection;
            PreferredConnectionType            = ConnectionType.Star_Start;
            ProtectionType                     = ProtectionType.Fused;
            StartType                          = StartType.Direct;
            // Stored as a unit-bearing value in degrees Celsius; ToDictionary converts back to
            // that same unit before writing the number.
            TemperatureInCabinet               = ValueWithUnit.Create(40d, Unit.DegreeCentiGrade);
        }

        public ConductorMaterial CableMaterial { get; set; }

        public Isolation CableType { get; set; }
        public OverloadClass Class { get; set; }
        public string ControlCircuitOperationVoltage { get; set; }
        public string ControlCircuitOperationVoltageType { get; set; }
        public CoordinationType CoordinationType { get; set; }
        public IecInstallationMethod InstallationMethod { get; set; }
        public int NoOfLoadsInDuct { get; set; }
        public OverloadProtection OverloadProtection { get; set; }
        public ConnectionType PreferredConnectionType { get; set; }
        public ProtectionType ProtectionType { get; set; }
        public StartType StartType { get; set; }
        public ValueWithUnit TemperatureInCabinet { get; set; }

        /// <summary>
        /// Every key except CableMaterial and ControlCircuitOperationVoltageType is read with the
        /// indexer, so a missing one throws KeyNotFoundException. Nothing is rolled back:
        /// properties assigned before the failing key keep their new values, and later ones keep
        /// their old values.
        /// </summary>
        public void FromDictionary(Dictionary<string, string> data)
        {
            CableType = Parse<Isolation>(data["CableType"]);
            if (data.ContainsKey("CableMaterial"))
            {
                CableMaterial = Parse<ConductorMaterial>(data["CableMaterial"]);
            }

            Class                              = Parse<OverloadClass>(data["Class"]);
            // Copied verbatim without any parsing or checking of its format.
            ControlCircuitOperationVoltage     = data["ControlCircuitOperationVoltage"];
            if (data.ContainsKey("ControlCircuitOperationVoltageType"))
            {
                ControlCircuitOperationVoltageType = data["ControlCircuitOperationVoltageType"];
            }
            CoordinationType                   = Parse<CoordinationType>(data["CoordinationType"]);
            InstallationMethod                 = Parse<IecInstallationMethod>(data["InstallationMethod"]);
            // The invariant culture means "2" parses to 2 on any locale; non-numeric text throws
            // FormatException and a value beyond the Int32 range throws OverflowException.
            NoOfLoadsInDuct                    = int.Parse(data["NoOfLoadsInDuct"], CultureInfo.InvariantCulture);
            OverloadProtection                 = Parse<OverloadProtection>(data["OverloadProtection"]);
            PreferredConnectionType            = Parse<ConnectionType>(data["PreferredConnectionType"]);
            ProtectionType                     = Parse<ProtectionType>(data["ProtectionType"]);
            StartType                          = Parse<StartType>(data["StartType"]);
            // ToDictionary writes this number in degrees Celsius with the same invariant culture,
            // so the two methods agree on unit and number format.
            TemperatureInCabinet               =
                ValueWithUnit.Create(data["TemperatureInCabinet"], Unit.DegreeCentiGrade, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Enum.Parse here is case-sensitive and also accepts numeric strings. An unknown name
        /// throws ArgumentException, and a null value throws ArgumentNullException.
        /// </summary>
        private T Parse<T>(string value)
        {
            return (T) Enum.Parse(typeof(T), value);
        }

        /// <summary>
        /// Writes all thirteen properties, including the two keys that FromDictionary treats as
        /// optional, so the result carries every key that FromDictionary requires. For defined
        /// values, ToString gives the member name that Parse expects back.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
                   {
                       {"CableType", CableType.ToString()},
                       {"CableMaterial", CableMaterial.ToString()},
                       {"Class", Class.ToString()},
                       {"ControlCircuitOperationVoltage", ControlCircuitOperationVoltage},
                       {"ControlCircuitOperationVoltageType", ControlCircuitOperationVoltageType},
                       {"CoordinationType", CoordinationType.ToString()},
                       {"InstallationMethod", InstallationMethod.ToString()},
                       {"NoOfLoadsInDuct", NoOfLoadsInDuct.ToString(CultureInfo.InvariantCulture)},
                       {"OverloadProtection", OverloadProtection.ToString()},
                       {"PreferredConnectionType", PreferredConnectionType.ToString()},
                       {"ProtectionType", ProtectionType.ToString()},
                       {"StartType", StartType.ToString()},
                       {"TemperatureInCabinet", Convert.ToString(TemperatureInCabinet.AsUnit(Unit.DegreeCentiGrade), CultureInfo.InvariantCulture)}
                   };
        }
    }
}
