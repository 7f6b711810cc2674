/*
 * Holds the IEC feeder default settings and converts them to and from a flat string dictionary.
 * The constructor gives every property a starting value. FromDictionary overwrites only the
 * properties whose keys are present. ToDictionary writes every property back under the same key
 * names that FromDictionary reads. Enum values travel as their member names through the private
 * Parse helper, and measured values travel as plain numbers in one fixed unit each.
 */
using System;
using System.Collections.Generic;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Shared.Units;
using System.Globalization;
using Voltage = Cyravex.Plugin.Product.LoadFeeder.Voltage;
using VoltageType = Cyravex.Plugin.Product.LoadFeeder.VoltageType;
using ConductorMaterial = Cyravex.Plugin.Product.LoadFeeder.ConductorMaterial;
using ConnectionType = Cyravex.Plugin.Product.LoadFeeder.ConnectionType;
using CoordinationType = Cyravex.Plugin.Product.LoadFeeder.CoordinationType;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Product.ElectricalSettings
{
    public class FeederDefaultsIec : IFeederDefaultsIec
    {
        /// <summary>
        /// Every value set here stays in effect for any key that is missing from a dictionary later
        /// passed to FromDictionary.
        /// </summary>
        public FeederDefaultsIec()
        {
            StartType = StartType.Direct;
            ProtectionType = ProtectionType.Fuseless;
            OverloadProtection = OverloadProtection.ThermalOverloadRelay;
            CoordinationType = CoordinationType.CoordType1;
            OverloadClass = OverloadClass.Class10;
            // The control voltage defaults to DC, with minimum and maximum both 24 V, so it is a
            // single value rather than a range.
            ControlCircuitVoltage = new Voltage(VoltageType.Dc, ValueWithUnit.Create(24.0, Unit.Volt), ValueWithUnit.Create(24.0, Unit.Volt));
            ConnectionType = ConnectionType.ThreePole;
            InstallationAltitude = InstallationAltitudeIec.Equals1000;
            TemperatureInside = ValueWithUnit.Create(40.0, Unit.DegreeCentiGrade);
            // The number of loads in a duct is held as a dimensionless ValueWithUnit (Unit.Number)
            // with value 1, not as a plain int.
            NoOfLoadsInDuct = ValueWithUnit.Create(1, Unit.Number);
            InstallationMethod = InstallationMethodIec.FreeAir;
            ConductorMaterial = ConductorMaterial.Copper;
            Isolation = Isolation.PVC;
        }

        public StartType StartType { get; set; }
        public ProtectionType ProtectionType { get; set; }
        public OverloadProtection OverloadProtection { get; set; }
        public CoordinationType CoordinationType { get; set; }
        public OverloadClass OverloadClass { get; set; }
        public Voltage ControlCircuitVoltage { get; set; }
        public ConnectionType ConnectionType { get; set; }
        public InstallationAltitudeIec InstallationAltitude { get; set; }
        public ValueWithUnit TemperatureInside { get; set; }
        public ValueWithUnit NoOfLoadsInDuct { get; set; }
        public InstallationMethodIec InstallationMethod { get; set; }
        public ConductorMaterial ConductorMaterial { get; set; }
        public Isolation Isolation { get; set; }

        /// <summary>
        /// Each key is checked on its own, so a partial dictionary changes only the settings it
        /// names, unknown keys are ignored, and an empty dictionary changes nothing. Assignments
        /// happen in order, so if Parse throws on a bad value, the settings assigned before it keep
        /// their new values.
        /// </summary>
        public void FromDictionary(Dictionary<string, string> data)
        {
            if (data.ContainsKey("StartType"))
            {
                StartType = Parse<StartType>(data["StartType"]);
            }

            if (data.ContainsKey("ProtectionType"))
            {
                ProtectionType = Parse<ProtectionType>(data["ProtectionType"]);
            }

            if (data.ContainsKey("OverloadProtection"))
            {
                OverloadProtection = Parse<OverloadProtection>(data["OverloadProtection"]);
            }

            if (data.ContainsKey("CoordinationType"))
            {
                CoordinationType = Parse<CoordinationType>(data["CoordinationType"]);
            }

            if (data.ContainsKey("OverloadClass"))
            {
                OverloadClass = Parse<OverloadClass>(data["OverloadClass"]);
            }

            // The voltage is rebuilt only when all three keys are present, so one or two of them
            // leave the existing voltage untouched. For example, VoltageType "Dc" with Minimum
            // "24" and Maximum "24" rebuilds the 24 V DC default.
            if (data.ContainsKey("VoltageType") && data.ContainsKey("Maximum") &&
                data.ContainsKey("Minimum"))
            {
                var voltageType = Parse<VoltageType>(data["VoltageType"]);
                // With the invariant culture the decimal separator is a dot, so "23.5" is read as
                // 23.5 V.
                var minimum = ValueWithUnit.Create(data["Minimum"], Unit.Volt, CultureInfo.InvariantCulture);
                var maximum = ValueWithUnit.Create(data["Maximum"], Unit.Volt,CultureInfo.InvariantCulture);
                ControlCircuitVoltage = new Voltage(voltageType, minimum, maximum);
            }

            if (data.ContainsKey("ConnectionType"))
            {
                ConnectionType = Parse<ConnectionType>(data["ConnectionType"]);
            }

            if (data.ContainsKey("InstallationAltitude"))
            {
                InstallationAltitude = Parse<InstallationAltitudeIec>(data["InstallationAltitude"]);
            }

            if (data.ContainsKey("TemperatureInside"))
            {
                TemperatureInside = ValueWithUnit.Create(data["TemperatureInside"], Unit.DegreeCentiGrade,CultureInfo.InvariantCulture);
            }

            if (data.ContainsKey("NoOfLoadsInDuct"))
            {
                NoOfLoadsInDuct = ValueWithUnit.Create(data["NoOfLoadsInDuct"], Unit.Number,null);
            }

            if (data.ContainsKey("InstallationMethod"))
            {
                InstallationMethod = Parse<InstallationMethodIec>(data["InstallationMethod"]);
            }

            if (data.ContainsKey("ConductorMaterial"))
            {
                ConductorMaterial = Parse<ConductorMaterial>(data["ConductorMaterial"]);
            }

            if (data.ContainsKey("Isolation"))
            {
                Isolation = Parse<Isolation>(data["Isolation"]);
            }
        }

        /// <summary>
        /// Always returns fifteen keys. AsUnit converts each measured value to the unit that
        /// FromDictionary assumes for that key, so a temperature held in another unit is still
        /// written as degrees Celsius.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>()
            {
                { "StartType", StartType.ToString() },
                { "ProtectionType", ProtectionType.ToString() },
                { "OverloadProtection", OverloadProtection.ToString() },
                { "CoordinationType", CoordinationType.ToString() },
                { "OverloadClass", OverloadClass.ToString() },
                { "VoltageType", ControlCircuitVoltage.VoltageType.ToString() },
                { "Maximum", ControlCircuitVoltage.Maximum.AsUnit(Unit.Volt).ToString(CultureInfo.InvariantCulture) },
                { "Minimum", ControlCircuitVoltage.Minimum.AsUnit(Unit.Volt).ToString(CultureInfo.InvariantCulture) },
                { "ConnectionType", ConnectionType.ToString() },
                { "InstallationAltitude", InstallationAltitude.ToString() },
                { "TemperatureInside", TemperatureInside.AsUnit(Unit.DegreeCentiGrade).ToString(CultureInfo.InvariantCulture) },
                { "NoOfLoadsInDuct",NoOfLoadsInDuct.ToString() },
                { "InstallationMethod",InstallationMethod.ToString() },
                { "ConductorMaterial",ConductorMaterial.ToString() },
                { "Isolation",Isolation.ToString() },                                                
            };
        }

        /// <summary>
        /// Enum.Parse matches member names case-sensitively and also accepts numeric text such as
        /// "0". Text that matches neither throws ArgumentException, and null throws
        /// ArgumentNullException.
        /// </summary>
        private T Parse<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value);
        }
    }
}
