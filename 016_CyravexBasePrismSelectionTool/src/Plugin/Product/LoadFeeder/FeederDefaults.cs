/*
 * Defines the IEC default settings for the infeed and for load feeders, plus an abstract base
 * class for feeders. IecInfeedDefaults and IecLoadFeederDefaults follow the same pattern: the
 * constructor sets starting values, FromDictionary overwrites only the properties whose keys are
 * present, and ToDictionary writes out every property. In both classes, enum text goes through a
 * private Parse helper built on Enum.Parse. IecLoadFeederDefaults keeps its cable values in a
 * CableInside object, which is replaced only when all of its keys arrive together. InternalFeeder
 * declares every member abstract and fixes which interfaces a concrete feeder must implement.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Plugin.Product.LoadFeeder2;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Product.LoadFeeder
{
    public class IecInfeedDefaults : IIecInfeedDefaults
    {
        /// <summary>
        /// The infeed starts at 50 Hz, 400 V and three-phase, with a 50 kA short-circuit rating, a
        /// diversity factor of 1.0 and the IEC standard. Each of these survives FromDictionary
        /// unless its key is supplied.
        /// </summary>
        public IecInfeedDefaults()
        {
            Frequency = ValueWithUnit.Create(50.0,Unit.Hertz);
            NominalVoltage = ValueWithUnit.Create(400.0, Unit.Volt);
            SystemConfiguration = SystemConfiguration.ThreePhase;
            ShortCircuitCurrentRating = ValueWithUnit.Create(50.0, Unit.KiloAmpere);
            RatedDiversityFactor = ValueWithUnit.Create(1.0, Unit.Number);
            Standard = ElectricalStandard.Iec;
        }

        /// <summary>
        /// Keys are read independently. A dictionary holding only "Frequency" = "60" sets the
        /// frequency to 60 Hz and leaves the voltage at 400 V. If an enum name does not parse,
        /// Parse throws after the earlier keys have already been applied.
        /// </summary>
        public void FromDictionary(Dictionary<string, string> data)
        {
            if (data.ContainsKey("SystemConfiguration"))
            {
                SystemConfiguration = Parse<SystemConfiguration>(data["SystemConfiguration"]);
            }

            if (data.ContainsKey("NominalVoltage"))
            {
                NominalVoltage = ValueWithUnit.Create(data["NominalVoltage"], Unit.Volt, CultureInfo.InvariantCulture);
            }

            if (data.ContainsKey("Frequency"))
            {
                Frequency = ValueWithUnit.Create(data["Frequency"], Unit.Hertz, CultureInfo.InvariantCulture);
            }

            if (data.ContainsKey("ShortCircuitCurrentRating"))
            {
                // The number is taken as kiloamperes, so "50" means 50 kA. ToDictionary converts
                // back to kA before formatting, so the text stays in the same unit in both
                // directions.
                ShortCircuitCurrentRating = ValueWithUnit.Create(data["ShortCircuitCurrentRating"], Unit.KiloAmpere, CultureInfo.InvariantCulture);
            }

            if (data.ContainsKey("RatedDiversityFactor"))
            {
                // The factor is dimensionless (Unit.Number) and is read with the invariant
                // culture, so a fraction such as "0.9" uses a dot as the decimal separator.
                RatedDiversityFactor = ValueWithUnit.Create(data["RatedDiversityFactor"], Unit.Number, CultureInfo.InvariantCulture);
            }

            if (data.ContainsKey("Standard"))
            {
                Standard = Parse<ElectricalStandard>(data["Standard"]);
            }
        }

        /// <summary>
        /// Accepts member names (case-sensitive) or numeric text. Anything else throws
        /// ArgumentException.
        /// </summary>
        private T Parse<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value);
        }

        /// <summary>
        /// Always returns six keys, named as FromDictionary reads them. Each measured value is
        /// converted to the unit FromDictionary assumes for it and then formatted with the
        /// invariant culture.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>()
            {
                {"SystemConfiguration", SystemConfiguration.ToString() },
                {"NominalVoltage", NominalVoltage.AsUnit(Unit.Volt).ToString(CultureInfo.InvariantCulture) },
                {"Frequency", Frequency.AsUnit(Unit.Hertz).ToString(CultureInfo.InvariantCulture) },
                {"ShortCircuitCurrentRating", ShortCircuitCurrentRating.AsUnit(Unit.KiloAmpere).ToString(CultureInfo.InvariantCulture) },
                {"RatedDiversityFactor", RatedDiversityFactor.AsUnit(Unit.Number).ToString(CultureInfo.InvariantCulture) },
                {"Standard", Standard.ToString() },
            };
        }

        public SystemConfiguration SystemConfiguration { get; set; }
        public ValueWithUnit NominalVoltage { get; set; }
        public ValueWithUnit Frequency { get; set; }
        public ValueWithUnit ShortCircuitCurrentRating { get; set; }
        public ValueWithUnit RatedDiversityFactor { get; set; }
        public ElectricalStandard Standard { get; set; }
    }

    public class IecLoadFeederDefaults : IIecLoadFeederDefaults
    {
        /// <summary>
        /// Here the installation altitude is a measured value in metres (2000 m), not an enum
        /// member. The cable inside defaults to copper, Method_B2, two loads per duct, PVC
        /// insulation and 25 m length.
        /// </summary>
        public IecLoadFeederDefaults()
        {
            StartType = StartType.Direct;
            ProtectionType = ProtectionType.Fuseless;
            OverloadProtection = OverloadProtection.ThermalOverloadRelay;
            CoordinationType = CoordinationType.CoordType1;
            OverloadClass = OverloadClass.Class10;
            // Same control voltage as the other defaults: DC, with minimum and maximum both 24 V.
            ControlCircuitVoltage = new Voltage(VoltageType.Dc, ValueWithUnit.Create(24.0, Unit.Volt), ValueWithUnit.Create(24.0, Unit.Volt));
            ConnectionType = ConnectionType.ThreePole;
            AirTemperatureInsideCabinet = ValueWithUnit.Create(40.0, Unit.DegreeCentiGrade);
            InstallationAltitude = ValueWithUnit.Create(2000, Unit.Meter);
            // The minimum cable cross-section inside defaults to 1.5 mm² and round-trips in square
            // millimetres.
            MinimumCableCrossSectionInside = ValueWithUnit.Create(1.5, Unit.SquareMilliMeter);
            CableInside = new IecCableProperties
            {
                ConductorMaterial = ConductorMaterial.Copper,
                IecInstallationMethod = IecInstallationMethod.Method_B2,
                NoOfLoadsInDuct = 2,
                Isolation = Isolation.PVC,
                Length = ValueWithUnit.Create(25.0, Unit.Meter),
            };
        }

        /// <summary>
        /// Scalar keys are applied one at a time. The control voltage and the cable are applied
        /// only as complete groups. An empty dictionary changes nothing. A bad enum or number
        /// throws partway through, keeping whatever was assigned before that point.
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

            if (data.ContainsKey("ConnectionType"))
            {
                ConnectionType = Parse<ConnectionType>(data["ConnectionType"]);
            }

            if (data.ContainsKey("AirTemperatureInsideCabinet"))
            {
                AirTemperatureInsideCabinet = ValueWithUnit.Create(data["AirTemperatureInsideCabinet"], Unit.DegreeCentiGrade, CultureInfo.InvariantCulture);
            }

            if (data.ContainsKey("InstallationAltitude"))
            {
                InstallationAltitude = ValueWithUnit.Create(data["InstallationAltitude"], Unit.Meter, CultureInfo.InvariantCulture);
            }

            if (data.ContainsKey("MinimumCableCrossSectionInside"))
            {
                MinimumCableCrossSectionInside = ValueWithUnit.Create(data["MinimumCableCrossSectionInside"], Unit.SquareMilliMeter, CultureInfo.InvariantCulture);
            }

            // All three voltage keys are required. With fewer, the current ControlCircuitVoltage
            // is kept unchanged.
            if (data.ContainsKey("VoltageType") && data.ContainsKey("Maximum") &&
                data.ContainsKey("Minimum"))
            {
                var voltageType = Parse<VoltageType>(data["VoltageType"]);
                var minimum = ValueWithUnit.Create(data["Minimum"], Unit.Volt, CultureInfo.InvariantCulture);
                var maximum = ValueWithUnit.Create(data["Maximum"], Unit.Volt, CultureInfo.InvariantCulture);
                ControlCircuitVoltage = new Voltage(voltageType, minimum, maximum);
            }

            // The five cable keys form one group. If any of them is missing, CableInside is left
            // as it was, even if the others are present. When all five are present, a new
            // IecCableProperties object replaces the old one, so code that still holds the
            // previous CableInside object does not see the new values.
            if (data.ContainsKey("Length") &&
                data.ContainsKey("Isolation") &&
                data.ContainsKey("ConductorMaterial") &&
                data.ContainsKey("IecInstallationMethod") &&
                data.ContainsKey("NoOfLoadsInDuct"))
            {
                CableInside = new IecCableProperties
                {
                    Length = ValueWithUnit.Create(data["Length"], Unit.Meter, CultureInfo.InvariantCulture),
                    Isolation = Parse<Isolation>(data["Isolation"]),
                    NoOfLoadsInDuct = int.Parse(data["NoOfLoadsInDuct"]),
                    ConductorMaterial = Parse<ConductorMaterial>(data["ConductorMaterial"]),
                    IecInstallationMethod = Parse<IecInstallationMethod>(data["IecInstallationMethod"]),
                };
            }
        }

        /// <summary>
        /// Accepts member names (case-sensitive) or numeric text. Anything else throws
        /// ArgumentException, and null throws ArgumentNullException.
        /// </summary>
        private T Parse<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value);
        }

        /// <summary>
        /// Always returns seventeen keys. The cable values are flattened into top-level keys, so
        /// the output always contains the five keys that FromDictionary needs to rebuild
        /// CableInside.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>()
            { 
                {"StartType", StartType.ToString()},
                {"ProtectionType", ProtectionType.ToString()},
                {"OverloadProtection", OverloadProtection.ToString()},
                {"CoordinationType", CoordinationType.ToString()},
                {"OverloadClass", OverloadClass.ToString()},                                
                {"ConnectionType", ConnectionType.ToString()},                
                {"AirTemperatureInsideCabinet",AirTemperatureInsideCabinet.AsUnit(Unit.DegreeCentiGrade).ToString(CultureInfo.InvariantCulture)},
                {"InstallationAltitude",InstallationAltitude.AsUnit(Unit.Meter).ToString(CultureInfo.InvariantCulture)},
                {"MinimumCableCrossSectionInside",MinimumCableCrossSectionInside.AsUnit(Unit.SquareMilliMeter).ToString(CultureInfo.InvariantCulture)},
                {"VoltageType", ControlCircuitVoltage.VoltageType.ToString()},
                {"Maximum", ControlCircuitVoltage.Maximum.AsUnit(Unit.Volt).ToString(CultureInfo.InvariantCulture)},
                {"Minimum",ControlCircuitVoltage.Minimum.AsUnit(Unit.Volt).ToString(CultureInfo.InvariantCulture)},
                {"Length", CableInside.Length.AsUnit(Unit.Meter).ToString(CultureInfo.InvariantCulture)},
                {"Isolation", CableInside.Isolation.ToString()},
                {"ConductorMaterial",CableInside.ConductorMaterial.ToString()},
                {"IecInstallationMethod", CableInside.IecInstallationMethod.ToString()},
                {"NoOfLoadsInDuct", CableInside.NoOfLoadsInDuct.ToString()},
            };
        }

        public StartType StartType { get; set; }
        public ProtectionType ProtectionType { get; set; }
        public OverloadProtection OverloadProtection { get; set; }
        public CoordinationType CoordinationType { get; set; }
        public OverloadClass OverloadClass { get; set; }
        public Voltage ControlCircuitVoltage { get; set; }
        public ConnectionType ConnectionType { get; set; }        
        public ValueWithUnit AirTemperatureInsideCabinet { get; set; }
        public ValueWithUnit InstallationAltitude { get; set; }
        public ValueWithUnit MinimumCableCrossSectionInside { get; set; }
        /// <summary>
        /// The property is typed as the interface. The constructor and FromDictionary assign
        /// IecCableProperties, but the setter accepts any implementation, and ToDictionary reads
        /// only the five interface members it writes.
        /// </summary>
        public IIecCableProperties CableInside { get; set; }
    }

    /// <summary>
    /// Combines IFeeder2, INavigable and IFeeder3 into one abstract type. It has no state or logic
    /// of its own, so a derived feeder must implement every member listed here.
    /// </summary>
    public abstract class InternalFeeder : IFeeder2, Cyravex.Plugin.INavigable, Cyravex.Plugin.Product.ElectricalSettings.IFeeder3
    {
        public abstract ExtensibleGroup FeederGroup { get; }
        public abstract void NavigateTo(Cyravex.Plugin.INavigationService navigationService);
        public abstract IElectricalLoad2 AssociatedLoad { get; set; }
        public abstract IIecCableProperties CableInside { get; set; }
        /// <summary>
        /// Properties with protected setters can be changed through this type only from within
        /// derived classes. Outside callers can read them but cannot assign them through
        /// InternalFeeder.
        /// </summary>
        public abstract ConnectionType ConnectionType { get; protected set; }
        public abstract ControlCircuitVoltage ControlCircuitVoltage { get; }
        public abstract CoordinationType CoordinationType { get; protected set; }
        public abstract IFeederConfiguration2 CurrentSettings { get; }
        public abstract string DisplayName { get; }
        public abstract OverloadClass OverloadClass { get; protected set; }
        public abstract OverloadProtection OverloadProtection { get; protected set; }
        public abstract IFeederDeviceProperties OverloadProtectionDevice { get; }
        public abstract IEnumerable<IFeederDeviceProperties> PreAssembledDevices { get; }
        public abstract string PreAssembledOrderNumber { get; }
        public abstract ProtectionType ProtectionType { get; protected set; }
        public abstract IFeederDeviceProperties ShortCircuitLimiterDevice { get; }
        public abstract IFeederDeviceProperties ShortCircuitProtectionDevice { get; }
        public abstract StartType StartType { get; protected set; }
        public abstract IEnumerable<IFeederDeviceProperties> SwitchingDevices { get; }
        public abstract ValueWithUnit TemperatureInsideCabinet { get; protected set; }
        public abstract IFeederProtectionFuses ProtectionFuses { get; protected set; }
        public abstract string FuseOperatingClass { get; protected set; }
        public abstract ValueWithUnit FuseCurrent { get; protected set; }
        public abstract ValueWithUnit FuseCurrentIec60947 { get; protected set; }
        public abstract IAdditionalFeederInfo AdditionalInfo { get; }
        /// <summary>
        /// Property names and values pass as strings in both directions. How a name maps to a
        /// property is left entirely to each derived class.
        /// </summary>
        public abstract string GetProperty(string propertyName);
        public abstract void SetProperty(string propertyName, string value);
        public abstract void InvalidateResult();
        public abstract IEnumerable<IFeederDeviceProperties> ShortCircuitProtectionDevices { get; }
    }
}
