using System;
using System.Globalization;
using System.Linq;

using Cyravex.Graph;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.Dalrilin.MainCircuit
{
    /// <summary>
    /// This class sets the default values of the Global Settings Page.
    /// </summary>
    class DefaultValueSetter
    {
        /// <summary>
        /// The selection graph whose GlobalSettingsIec page receives the defaults.
        /// </summary>
        private readonly IGraph _model;
        private readonly Cyravex.Plugin.Product.ElectricalSettings.IFeederDefaultsIec _feederDefaultsIec;

        public DefaultValueSetter(IGraph model, Cyravex.Plugin.Product.ElectricalSettings.IFeederDefaultsIec feederDefaultsIec)
        {
            _model = model;
            _feederDefaultsIec = feederDefaultsIec;
        }

        /// <summary>
        /// Converts the overload enum into the value name the page option offers. Unlisted values
        /// give null, which TrySetValue never matches, so the option keeps its current value.
        /// </summary>
        internal static string Map(OverloadProtection value)
        {
            switch (value)
            {
                case OverloadProtection.Electronic:
                    return "ElectronicOverloadRelay";
                case OverloadProtection.Integrated:
                    return $"DalrilinPlantConfigurator.{nameof(OverloadProtection)}.Integrated";
                case OverloadProtection.Simocode:
                    return "SIMOCODE";
                case OverloadProtection.Thermal:
                    return "ThermalOverloadRelay";
            }
            return null;
        }

        internal static string Map(Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection value)
        {
            switch (value)
            {
                case Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.Electronic:
                    return "ElectronicOverloadRelay";
                case Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.Integrated:
                    // The nameof here resolves to the simple name OverloadProtection, so both
                    // overloads produce the same string for Integrated.
                    return $"DalrilinPlantConfigurator.{nameof(OverloadProtection)}.Integrated";
                case Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.Simocode:
                    return "SIMOCODE";
                case Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.ThermalOverloadRelay:
                    // nameof yields "ThermalOverloadRelay", the same text the other overload
                    // returns for Thermal.
                    return nameof(Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.ThermalOverloadRelay);
            }
            return null;
        }

        static string Map(Cyravex.Plugin.Product.ElectricalSettings.ProtectionType value)
        {
            switch (value)
            {
                case Cyravex.Plugin.Product.ElectricalSettings.ProtectionType.Unprotected:
                    return $"DalrilinPlantConfigurator.{nameof(Cyravex.Plugin.Product.ElectricalSettings.ProtectionType)}.Without";
                case Cyravex.Plugin.Product.ElectricalSettings.ProtectionType.Protected:
                    return $"DalrilinPlantConfigurator.{nameof(Cyravex.Plugin.Product.ElectricalSettings.ProtectionType)}.Protected";
            }

            return null;
        }

        internal static string Map(StartType value)
        {
            switch (value)
            {
                case StartType.DirectStarter:
                    return "TechnicalRequest.ControlFunction.DirectStarter";
                case StartType.DirectStarterWithSrc:
                    return "TechnicalRequest.ControlFunction.DirectStarterWithSolidStateReversingContactor";
                case StartType.ReversingStarter:
                    return "TechnicalRequest.ControlFunction.ReversingStarter";
                case StartType.SrcStarter:
                    return "TechnicalRequest.ControlFunction.SolidStateReversingContactor";
                case StartType.StarDeltaStarter:
                    return "TechnicalRequest.ControlFunction.StarDeltaStarter";
            }
            return null;
        }

        internal static string Map(Cyravex.Plugin.Product.ElectricalSettings.StartType value)
        {
            switch (value)
            {
                case Cyravex.Plugin.Product.ElectricalSettings.StartType.DirectStarter:
                    return "TechnicalRequest.ControlFunction.DirectStarter";
                case Cyravex.Plugin.Product.ElectricalSettings.StartType.DirectStarterWithSrc:
                    return "TechnicalRequest.ControlFunction.DirectStarterWithSolidStateReversingContactor";
                case Cyravex.Plugin.Product.ElectricalSettings.StartType.ReversingStarter:
                    return "TechnicalRequest.ControlFunction.ReversingStarter";
                case Cyravex.Plugin.Product.ElectricalSettings.StartType.SrcStarter:
                    return "TechnicalRequest.ControlFunction.SolidStateReversingContactor";
                case Cyravex.Plugin.Product.ElectricalSettings.StartType.StarDeltaStarter:
                    return "TechnicalRequest.ControlFunction.StarDeltaStarter";
            }
            return null;
        }

        /// <summary>
        /// The returned texts must match the page values exactly. UnmapConnectionType relies on the
        /// same literals to convert them back.
        /// </summary>
        internal static string Map(ConnectionType value)
        {
            switch (value)
            {
                case ConnectionType.Spring:
                    return "Federzuganschluss";
                case ConnectionType.Screw:
                    return "Schraubanschluss";
            }

            return null;
        }

        internal static string Map(Cyravex.Plugin.Product.ElectricalSettings.ConnectionType value)
        {
            switch (value)
            {
                case Cyravex.Plugin.Product.ElectricalSettings.ConnectionType.Spring:
                    return "Federzuganschluss";
                case Cyravex.Plugin.Product.ElectricalSettings.ConnectionType.Screw:
                    return "Schraubanschluss";
            }

            return null;
        }

        /// <summary>
        /// The page stores the trip class as a plain number string, for example Class10 becomes
        /// "10".
        /// </summary>
        internal static string Map(OverloadClass value)
        {
            switch (value)
            {
                case OverloadClass.Class5:
                    return "5";
                case OverloadClass.Class10:
                    return "10";
                case OverloadClass.Class20:
                    return "20";
                case OverloadClass.Class30:
                    return "30";
                case OverloadClass.Class40:
                    return "40";
            }

            return null;
        }

        internal static string Map(Cyravex.Plugin.Product.ElectricalSettings.OverloadClass value)
        {
            switch (value)
            {
                case Cyravex.Plugin.Product.ElectricalSettings.OverloadClass.Class5:
                    return "5";
                case Cyravex.Plugin.Product.ElectricalSettings.OverloadClass.Class10:
                    return "10";
                case Cyravex.Plugin.Product.ElectricalSettings.OverloadClass.Class20:
                    return "20";
                case Cyravex.Plugin.Product.ElectricalSettings.OverloadClass.Class30:
                    return "30";
                case Cyravex.Plugin.Product.ElectricalSettings.OverloadClass.Class40:
                    return "40";
            }

            return null;
        }

        internal static string Map(CoordinationType value)
        {
            switch (value)
            {
                case CoordinationType.Coordination1:
                    return "GlobalSettings.CoordinationType.Type1";
                case CoordinationType.Coordination2:
                    return "GlobalSettings.CoordinationType.Type2";
                case CoordinationType.Coordination12:
                    return "GlobalSettings.CoordinationType.Type1And2";
            }

            return null;
        }

        internal static string Map(Cyravex.Plugin.Product.ElectricalSettings.CoordinationType value)
        {
            switch (value)
            {
                case Cyravex.Plugin.Product.ElectricalSettings.CoordinationType.Coordination1:
                    return "GlobalSettings.CoordinationType.Type1";
                case Cyravex.Plugin.Product.ElectricalSettings.CoordinationType.Coordination2:
                    return "GlobalSettings.CoordinationType.Type2";
                case Cyravex.Plugin.Product.ElectricalSettings.CoordinationType.Coordination12:
                    return "GlobalSettings.CoordinationType.Type1And2";
            }

            return null;
        }

        /// <summary>
        /// Builds "Material.Isolation" from the enum names, for example Copper with isolation Pvc
        /// gives "Copper.Pvc". An unknown material gives null, and that option is left unchanged.
        /// </summary>
        private static string Map(Cyravex.Plugin.Product.ElectricalSettings.ConductorMaterial material, Cyravex.Plugin.Product.ElectricalSettings.Isolation isolation)
        {
            string materialString;
            switch (material)
            {
                case Cyravex.Plugin.Product.ElectricalSettings.ConductorMaterial.Copper:
                    materialString = "Copper";
                    break;
                case Cyravex.Plugin.Product.ElectricalSettings.ConductorMaterial.Aluminum:
                    materialString = "Alu";
                    break;
                default:
                    return null;
            }

            return materialString + "." + isolation.ToString();
        }


        /// <summary>
        /// Unlike the other maps this one throws for an unlisted value. An undefined control
        /// voltage type therefore stops Run before the remaining defaults are set.
        /// </summary>
        static string Map(VoltageType voltageType)
        {
            switch (voltageType)
            {
                case VoltageType.Dc:
                    return "DC";
                case VoltageType.Ac:
                    return "AC";
            }
            throw new ArgumentException("Not a valid VoltageType");
        }


        /// <summary>
        /// A single voltage fills the middle slot, "na;X;na". A range fills the outer slots,
        /// "Min;na;Max". The three semicolon-separated slots must stay in this order to match the
        /// page values.
        /// </summary>
        static string Map(Voltage voltage)
        {
            if (voltage.Maximum == voltage.Minimum)
            {
                return "na;" + voltage.Maximum.AsString() + ";na";
            }
            return voltage.Minimum.AsString() + ";na;" + voltage.Maximum.AsString();
        }


        /// <summary>
        /// Copies each feeder default onto the page. Each step is independent, so an absent option
        /// or unmatched value skips only that setting. Only an undefined control voltage type
        /// throws.
        /// </summary>
        public void Run()
        {
            TrySetValue("StarterIec", Map(_feederDefaultsIec.StartType));
            TrySetValue("FusingIec", Map(_feederDefaultsIec.ProtectionType));
            TrySetValue("OverloadRelayIec", Map(_feederDefaultsIec.OverloadProtection));

            TrySetValue("ControlSupplyVoltageTypeIec", Map(_feederDefaultsIec.ControlCircuitVoltage.VoltageType));
            TrySetValue("ControlSupplyVoltageIec", Map(_feederDefaultsIec.ControlCircuitVoltage));

            TrySetValue("ConnectionTypeIec", Map(_feederDefaultsIec.ConnectionType));
            TrySetIntValue("AmbientAirTemperatureInsideIec", _feederDefaultsIec.TemperatureInside.AsInt());

            // This uses the int overload, which writes the number without checking it against the
            // allowed values.
            TrySetValue("NoOfLoadsInDuctIec", _feederDefaultsIec.NoOfLoadsInDuct.AsInt());
            TrySetValue("CableInstallationMethodIec", _feederDefaultsIec.InstallationMethod.ToString());

            TrySetValue("ClassIec", Map(_feederDefaultsIec.OverloadClass));
            TrySetValue("ClassificationTypeIec", Map(_feederDefaultsIec.CoordinationType));

            TrySetValue("CableTypeIec", Map(_feederDefaultsIec.ConductorMaterial, _feederDefaultsIec.Isolation));
        }

        /// <summary>
        /// The option is written only if the page has it. No range check is done on the value.
        /// </summary>
        private void TrySetIntValue(string optionName, int value)
        {
            UserSelectionConfiguratorOptionalInt valueToSet = _model.GetIntOnPage("GlobalSettingsIec", optionName);
            if (valueToSet != null)
            {
                valueToSet.Value = value;
            }
        }

        private void TrySetValue(string optionName, string value)
        {
            UserSelectionConfiguratorOptionalString stateOfStarter = _model.GetStringOnPage("GlobalSettingsIec", optionName);
            if (stateOfStarter == null)
            {
                return;
            }
            // A mapped value is applied only when it is one of the option's allowed values. A null
            // or unknown mapping leaves the current selection untouched.
            string item = stateOfStarter.AvailableValues.FirstOrDefault(v => v == value);
            if (item != null)
            {
                stateOfStarter.Value = item;
            }
        }

        /// <summary>
        /// Unlike the string overload, this writes any number without checking the allowed values.
        /// Invariant culture keeps the digits free of locale formatting.
        /// </summary>
        private void TrySetValue(string optionName, int value)
        {
            UserSelectionConfiguratorOptionalString stateOfStarter = _model.GetStringOnPage("GlobalSettingsIec", optionName);
            if (stateOfStarter != null)
            {
                stateOfStarter.Value = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Converts a page value back into an enum name, with T choosing the table. For a T not
        /// listed, the value is returned unchanged.
        /// </summary>
        public static string Unmap<T>(string value)
        {
            if (typeof(T) == typeof(ConnectionType))
            {
                return UnmapConnectionType(value);
            }

            if (typeof(T) == typeof(ProtectionType))
            {
                return UnmapProtectionType(value);
            }

            if (typeof(T) == typeof(OverloadProtection))
            {
                return UnmapOverloadProtection(value);
            }

            if (typeof(T) == typeof(StartType))
            {
                return UnmapStartType(value);
            }

            if (typeof(T) == typeof(OverloadClass))
            {
                return UnmapOverloadClass(value);
            }

            if (typeof(T) == typeof(CoordinationType))
            {
                return UnmapCoordinationType(value);
            }

            if (typeof(T) == typeof(ConductorMaterial))
            {
                return UnmapConductorMaterial(value);
            }

            if (typeof(T) == typeof(Isolation))
            {
                return UnmapIsolation(value);
            }

            if (typeof(T) == typeof(Cyravex.Plugin.Product.ElectricalSettings.ConductorMaterial))
            {
                return UnmapNewConductorMaterial(value);
            }

            if (typeof(T) == typeof(Cyravex.Plugin.Product.ElectricalSettings.Isolation))
            {
                return UnmapNewIsolation(value);
            }

            return value;
        }

        /// <summary>
        /// Expects "Material.Isolation" as produced by the two-argument Map, and reads the part
        /// before the first dot. An unknown material gives null.
        /// </summary>
        private static string UnmapConductorMaterial(string value)
        {
            string[] split = value.Split('.');
            switch (split[0])
            {
                case "Copper":
                    return ConductorMaterial.Copper.ToString();
                case "Alu":
                    return ConductorMaterial.Aluminum.ToString();
            }

            return null;
        }

        /// <summary>
        /// Reads the third dot-separated part, so the value needs at least three parts or indexing
        /// throws. Anything that is neither Copper nor Alu maps to NotDefined.
        /// </summary>
        private static string UnmapNewConductorMaterial(string value)
        {
            string[] split = value.Split('.');
            if (split[2].StartsWith("Copper"))
            {
                return Cyravex.Plugin.Product.ElectricalSettings.ConductorMaterial.Copper.ToString();
            }
            if (split[2].StartsWith("Alu"))
            {
                return Cyravex.Plugin.Product.ElectricalSettings.ConductorMaterial.Aluminum.ToString();
            }

            return Cyravex.Plugin.Product.ElectricalSettings.ConductorMaterial.NotDefined.ToString();
        }

        /// <summary>
        /// An unknown text maps to NotDefined rather than null.
        /// </summary>
        private static string UnmapConnectionType(string value)
        {
            switch (value)
            {
                case "Federzuganschluss":
                    return ConnectionType.Spring.ToString();
                case "Schraubanschluss":
                    return ConnectionType.Screw.ToString();
            }

            return ConnectionType.NotDefined.ToString();
        }

        /// <summary>
        /// An unknown text falls back to Coordination1 instead of NotDefined.
        /// </summary>
        private static string UnmapCoordinationType(string value)
        {
            switch (value)
            {
                case "GlobalSettings.CoordinationType.Type1":
                    return CoordinationType.Coordination1.ToString();
                case "GlobalSettings.CoordinationType.Type2":
                    return CoordinationType.Coordination2.ToString();
                case "GlobalSettings.CoordinationType.Type1And2":
                    return CoordinationType.Coordination12.ToString();
            }

            return CoordinationType.Coordination1.ToString();
        }

        /// <summary>
        /// Reads the part after the first dot. The value needs at least one dot or indexing throws.
        /// Only upper-case PVC, XLPE and EPR are recognised, while Map(material, isolation) writes
        /// enum names such as Pvc.
        /// </summary>
        private static string UnmapIsolation(string value)
        {
            string[] split = value.Split('.');
            switch (split[1])
            {
                case "PVC":
                    return Isolation.Pvc.ToString();
                case "XLPE":
                    return Isolation.Xlpe.ToString();
                case "EPR":
                    return Isolation.Epr.ToString();
            }

            return null;
        }

        /// <summary>
        /// Matches on the ending of the value, case-sensitive. Anything else gives NotDefined.
        /// </summary>
        private static string UnmapNewIsolation(string value)
        {
            if(value.EndsWith("Pvc"))
                return Cyravex.Plugin.Product.ElectricalSettings.Isolation.Pvc.ToString();
            if (value.EndsWith("Epr"))
                return Cyravex.Plugin.Product.ElectricalSettings.Isolation.Epr.ToString();
            if (value.EndsWith("Xlpe"))
                return Cyravex.Plugin.Product.ElectricalSettings.Isolation.Xlpe.ToString();

            return Cyravex.Plugin.Product.ElectricalSettings.Isolation.NotDefined.ToString();
        }

        /// <summary>
        /// An unknown class falls back to Class5.
        /// </summary>
        private static string UnmapOverloadClass(string value)
        {
            switch (value)
            {
                case "5":
                    return OverloadClass.Class5.ToString();
                case "10":
                    return OverloadClass.Class10.ToString();
                case "20":
                    return OverloadClass.Class20.ToString();
                case "30":
                    return OverloadClass.Class30.ToString();
                case "40":
                    return OverloadClass.Class40.ToString();
            }

            return OverloadClass.Class5.ToString();
        }

        /// <summary>
        /// These texts must stay identical to the ones the Map overloads return, or values read
        /// back from the page become NotDefined.
        /// </summary>
        private static string UnmapOverloadProtection(string value)
        {
            switch (value)
            {
                case "ElectronicOverloadRelay":
                    return OverloadProtection.Electronic.ToString();
                case "DalrilinPlantConfigurator.OverloadProtection.Integrated":
                    return OverloadProtection.Integrated.ToString();
                case "SIMOCODE":
                    return OverloadProtection.Simocode.ToString();
                case "ThermalOverloadRelay":
                    return OverloadProtection.Thermal.ToString();
            }

            return OverloadProtection.NotDefined.ToString();
        }

        /// <summary>
        /// Must stay consistent with the texts Map(ProtectionType) builds from nameof. An unknown
        /// text gives NotDefined.
        /// </summary>
        private static string UnmapProtectionType(string value)
        {
            switch (value)
            {
                case "DalrilinPlantConfigurator.ProtectionType.Protected":
                    return ProtectionType.Protected.ToString();
                case "DalrilinPlantConfigurator.ProtectionType.Without":
                    return ProtectionType.Unprotected.ToString();
            }

            return ProtectionType.NotDefined.ToString();
        }

        /// <summary>
        /// An unknown text gives NotDefined.
        /// </summary>
        private static string UnmapStartType(string value)
        {
            switch (value)
            {
                case "TechnicalRequest.ControlFunction.DirectStarter":
                    return StartType.DirectStarter.ToString();
                case "TechnicalRequest.ControlFunction.DirectStarterWithSolidStateReversingContactor":
                    return StartType.DirectStarterWithSrc.ToString();
                case "TechnicalRequest.ControlFunction.ReversingStarter":
                    return StartType.ReversingStarter.ToString();
                case "TechnicalRequest.ControlFunction.SolidStateReversingContactor":
                    return StartType.SrcStarter.ToString();
                case "TechnicalRequest.ControlFunction.StarDeltaStarter":
                    return StartType.StarDeltaStarter.ToString();
            }

            return StartType.NotDefined.ToString();
        }
    }
}
