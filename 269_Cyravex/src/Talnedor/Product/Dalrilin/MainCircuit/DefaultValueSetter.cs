/*
 * Copies IEC feeder defaults from an ElectricalSettings IFeederDefaultsIec into the options of the
 * "GlobalSettingsIec" page of a user-selection graph, and converts stored option texts back into
 * enum member names. Static Map overloads turn each enum value into the text that the page's
 * options hold. Run feeds those texts to TrySetValue and TrySetIntValue, which look up an option
 * by name and assign it. Unmap<T> goes the other way: it picks a per-enum helper by T, and each
 * helper returns a member name or a fallback for unknown text. Missing options are skipped. A text
 * that is not among an option's AvailableValues leaves that option unchanged.
 */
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
        /// Graph searched by UserSelectionStructureHelper for the page's options; it is never
        /// replaced after construction.
        /// </summary>
        private readonly IGraph _model;
        private readonly Cyravex.Plugin.Product.ElectricalSettings.IFeederDefaultsIec _feederDefaultsIec;

        public DefaultValueSetter(IGraph model, Cyravex.Plugin.Product.ElectricalSettings.IFeederDefaultsIec feederDefaultsIec)
        {
            _model = model;
            _feederDefaultsIec = feederDefaultsIec;
        }

        /// <summary>
        /// Texts for the LoadFeeder enum, read back by UnmapOverloadProtection. Integrated becomes
        /// "DalrilinPlantConfigurator.OverloadProtection.Integrated", because nameof gives only the
        /// simple type name. Any other member returns null.
        /// </summary>
        internal static string Map(OverloadProtection value)
        {
            switch (value)
            {
                case OverloadProtection.ElectronicalOverloadRelay:
                    return "ElectronicOverloadRelay";
                case OverloadProtection.Integrated:
                    return $"DalrilinPlantConfigurator.{nameof(OverloadProtection)}.Integrated";
                case OverloadProtection.Simocode:
                    return "SIMOCODE";
                case OverloadProtection.ThermalOverloadRelay:
                    return "ThermalOverloadRelay";
            }
            return null;
        }

        /// <summary>
        /// Gives the same four texts as the LoadFeeder overload; nameof(ThermalOverloadRelay)
        /// yields "ThermalOverloadRelay", which equals the literal used there. Run selects this
        /// overload because the defaults expose the ElectricalSettings enum.
        /// </summary>
        internal static string Map(Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection value)
        {
            switch (value)
            {
                case Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.ElectronicalOverloadRelay:
                    return "ElectronicOverloadRelay";
                case Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.Integrated:
                    return $"DalrilinPlantConfigurator.{nameof(OverloadProtection)}.Integrated";
                case Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.Simocode:
                    return "SIMOCODE";
                case Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.ThermalOverloadRelay:
                    return nameof(Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.ThermalOverloadRelay);
            }
            return null;
        }

        /// <summary>
        /// Fuseless becomes "DalrilinPlantConfigurator.ProtectionType.Without" and Fused becomes
        /// "...Protected". These are the two texts UnmapProtectionType accepts. Any other member
        /// returns null.
        /// </summary>
        static string Map(Cyravex.Plugin.Product.ElectricalSettings.ProtectionType value)
        {
            switch (value)
            {
                case Cyravex.Plugin.Product.ElectricalSettings.ProtectionType.Fuseless:
                    return $"DalrilinPlantConfigurator.{nameof(Cyravex.Plugin.Product.ElectricalSettings.ProtectionType)}.Without";
                case Cyravex.Plugin.Product.ElectricalSettings.ProtectionType.Fused:
                    return $"DalrilinPlantConfigurator.{nameof(Cyravex.Plugin.Product.ElectricalSettings.ProtectionType)}.Protected";
            }

            return null;
        }

        /// <summary>
        /// The DirectWithSemiconductor text names a solid-state reversing contactor, and
        /// UnmapStartType maps that same text back, so both directions must change together.
        /// </summary>
        internal static string Map(StartType value)
        {
            switch (value)
            {
                case StartType.Direct:
                    return "TechnicalRequest.ControlFunction.DirectStarter";
                case StartType.DirectWithSemiconductor:
                    return "TechnicalRequest.ControlFunction.DirectStarterWithSolidStateReversingContactor";
                case StartType.Reversing:
                    return "TechnicalRequest.ControlFunction.ReversingStarter";
                case StartType.ReversingWithSemiconductor:
                    return "TechnicalRequest.ControlFunction.SolidStateReversingContactor";
                case StartType.StarDelta:
                    return "TechnicalRequest.ControlFunction.StarDeltaStarter";
            }
            return null;
        }

        /// <summary>
        /// Mirrors the LoadFeeder StartType overload text for text. This is the one Run calls.
        /// </summary>
        internal static string Map(Cyravex.Plugin.Product.ElectricalSettings.StartType value)
        {
            switch (value)
            {
                case Cyravex.Plugin.Product.ElectricalSettings.StartType.Direct:
                    return "TechnicalRequest.ControlFunction.DirectStarter";
                case Cyravex.Plugin.Product.ElectricalSettings.StartType.DirectWithSemiconductor:
                    return "TechnicalRequest.ControlFunction.DirectStarterWithSolidStateReversingContactor";
                case Cyravex.Plugin.Product.ElectricalSettings.StartType.Reversing:
                    return "TechnicalRequest.ControlFunction.ReversingStarter";
                case Cyravex.Plugin.Product.ElectricalSettings.StartType.ReversingWithSemiconductor:
                    return "TechnicalRequest.ControlFunction.SolidStateReversingContactor";
                case Cyravex.Plugin.Product.ElectricalSettings.StartType.StarDelta:
                    return "TechnicalRequest.ControlFunction.StarDeltaStarter";
            }
            return null;
        }

        /// <summary>
        /// The option values are the German terminal names; UnmapConnectionType expects exactly
        /// these strings. Any other member returns null.
        /// </summary>
        internal static string Map(ConnectionType value)
        {
            switch (value)
            {
                case ConnectionType.SpringTypeTerminal:
                    return "Federzuganschluss";
                case ConnectionType.ScrewTerminal:
                    return "Schraubanschluss";
            }

            return null;
        }

        /// <summary>
        /// The class number becomes plain text, for example Class10 becomes "10".
        /// UnmapOverloadClass parses it back and defaults to Class5.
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

        /// <summary>
        /// Only the LoadFeeder CoordinationType has an overload here, so Run's call must resolve to
        /// it.
        /// </summary>
        internal static string Map(CoordinationType value)
        {
            switch (value)
            {
                case CoordinationType.CoordType1:
                    return "GlobalSettings.CoordinationType.Type1";
                case CoordinationType.CoordType2:
                    return "GlobalSettings.CoordinationType.Type2";
                case CoordinationType.CoordType1And2:
                    return "GlobalSettings.CoordinationType.Type1And2";
            }

            return null;
        }

        /// <summary>
        /// Builds the combined cable-type key as material, a dot, then the isolation member's name.
        /// For example, Copper with PVC gives "Copper.PVC". UnmapConductorMaterial later reads the
        /// first part of this key and UnmapIsolation the second. A material other than Copper or
        /// Alu gives null whatever the isolation is.
        /// </summary>
        private static string Map(ConductorMaterial material, Cyravex.Plugin.Product.ElectricalSettings.Isolation isolation)
        {
            string materialString;
            switch (material)
            {
                case ConductorMaterial.Copper:
                    materialString = "Copper";
                    break;
                case ConductorMaterial.Alu:
                    materialString = "Alu";
                    break;
                default:
                    return null;
            }

            return materialString + "." + isolation.ToString();
        }


        /// <summary>
        /// Unlike the other Map overloads, this one throws on an unknown value instead of returning
        /// null. Because it is called partway through Run, the throw stops every setting after it.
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
        /// Encodes the range as three semicolon-separated fields. A fixed voltage, where minimum
        /// equals maximum, fills only the middle field ("na;X;na"). A range fills the outer two
        /// ("Min;na;Max").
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
        /// Each setting is attempted on its own; a null mapping or a missing option affects only
        /// that option. The order matters only because the VoltageType Map can throw.
        /// </summary>
        public void Run()
        {
            TrySetValue("StarterIec", Map(_feederDefaultsIec.StartType));
            TrySetValue("FusingIec", Map(_feederDefaultsIec.ProtectionType));
            TrySetValue("OverloadRelayIec", Map(_feederDefaultsIec.OverloadProtection));

            TrySetValue("ControlSupplyVoltageTypeIec", Map(_feederDefaultsIec.ControlCircuitVoltage.VoltageType));
            TrySetValue("ControlSupplyVoltageIec", Map(_feederDefaultsIec.ControlCircuitVoltage));

            TrySetValue("ConnectionTypeIec", Map(_feederDefaultsIec.ConnectionType));
            // Temperature goes to an int option, so no AvailableValues check applies.
            TrySetIntValue("AmbientAirTemperatureInsideIec", _feederDefaultsIec.TemperatureInside.AsInt());

            // AsInt's result selects the int overload of TrySetValue, so the count is written as
            // text without checking AvailableValues.
            TrySetValue("NoOfLoadsInDuctIec", _feederDefaultsIec.NoOfLoadsInDuct.AsInt());
            // The installation method is written as its enum member name, with no mapping table;
            // it is still set only if that name is one of the available values.
            TrySetValue("CableInstallationMethodIec", _feederDefaultsIec.InstallationMethod.ToString());

            TrySetValue("ClassIec", Map(_feederDefaultsIec.OverloadClass));
            TrySetValue("ClassificationTypeIec", Map(_feederDefaultsIec.CoordinationType));

            // Material and isolation are combined into one key, because the page stores both in a
            // single cable-type option.
            TrySetValue("CableTypeIec", Map(_feederDefaultsIec.ConductorMaterial, _feederDefaultsIec.Isolation));
        }

        /// <summary>
        /// A missing option, where the lookup returns null, is skipped silently. The value is
        /// assigned with no range check.
        /// </summary>
        private void TrySetIntValue(string optionName, int value)
        {
            UserSelectionConfiguratorOptionalInt valueToSet = UserSelectionStructureHelper.GetIntOnPage(_model, "GlobalSettingsIec", optionName);
            if (valueToSet != null)
            {
                valueToSet.Value = value;
            }
        }

        /// <summary>
        /// The value is assigned only when it exactly equals one of the option's AvailableValues.
        /// Assigning the matched element rather than the argument stores the list's own string.
        /// </summary>
        private void TrySetValue(string optionName, string value)
        {
            UserSelectionConfiguratorOptionalString stateOfStarter = UserSelectionStructureHelper.GetStringOnPage(_model, "GlobalSettingsIec", optionName);
            if (stateOfStarter == null)
            {
                return;
            }
            string item = stateOfStarter.AvailableValues.FirstOrDefault(v => v == value);
            if (item != null)
            {
                stateOfStarter.Value = item;
            }
        }

        /// <summary>
        /// Writes the number with the invariant culture, so 3 is always stored as "3" whatever the
        /// UI culture. Unlike the string overload, it does not check AvailableValues.
        /// </summary>
        private void TrySetValue(string optionName, int value)
        {
            UserSelectionConfiguratorOptionalString stateOfStarter = UserSelectionStructureHelper.GetStringOnPage(_model, "GlobalSettingsIec", optionName);
            if (stateOfStarter != null)
            {
                stateOfStarter.Value = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Dispatches on exact type equality, so any T not listed here returns the text unchanged.
        /// The result is an enum member name, or a helper's fallback, rather than the enum value
        /// itself. Every helper except the ConductorMaterial and Isolation ones switches on the
        /// whole string.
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
                // LoadFeeder's ConductorMaterial is also the ElectricalSettings contract's (049 IFeederDefaultsIec), so
                // the key's form tells the two apart: "ElectricalSettings.CableTypesIec.CopperPvc" is the new one,
                // "Copper.Pvc" the old one.
                return value.Split('.').Length > 2 ? UnmapNewConductorMaterial(value) : UnmapConductorMaterial(value);
            }

            // This is the Isolation type in scope here; the ElectricalSettings Isolation is
            // checked next and handled separately.
            if (typeof(T) == typeof(Isolation))
            {
                return UnmapIsolation(value);
            }

            if (typeof(T) == typeof(Cyravex.Plugin.Product.ElectricalSettings.Isolation))
            {
                return UnmapNewIsolation(value);
            }

            return value;
        }

        /// <summary>
        /// Reads only the first dot-separated part, so "Copper.PVC" gives "Copper" and a text with
        /// no dot is compared whole. Unknown material gives null, where the three-part form gives
        /// None.
        /// </summary>
        private static string UnmapConductorMaterial(string value)
        {
            string[] split = value.Split('.');
            switch (split[0])
            {
                case "Copper":
                    return ConductorMaterial.Copper.ToString();
                case "Alu":
                    return ConductorMaterial.Alu.ToString();
            }

            return null;
        }

        /// <summary>
        /// Reads the third dot-separated part, so the value needs at least three parts or indexing
        /// throws. Anything that is neither Copper nor Alu maps to None.
        /// </summary>
        private static string UnmapNewConductorMaterial(string value)
        {
            string[] split = value.Split('.');
            if (split[2].StartsWith("Copper"))
            {
                return ConductorMaterial.Copper.ToString();
            }
            if (split[2].StartsWith("Alu"))
            {
                return ConductorMaterial.Alu.ToString();
            }

            return ConductorMaterial.None.ToString();
        }

        /// <summary>
        /// An unknown text maps to None rather than null.
        /// </summary>
        private static string UnmapConnectionType(string value)
        {
            switch (value)
            {
                case "Federzuganschluss":
                    return ConnectionType.SpringTypeTerminal.ToString();
                case "Schraubanschluss":
                    return ConnectionType.ScrewTerminal.ToString();
            }

            return ConnectionType.None.ToString();
        }

        /// <summary>
        /// An unknown text falls back to CoordType1 instead of None.
        /// </summary>
        private static string UnmapCoordinationType(string value)
        {
            switch (value)
            {
                case "GlobalSettings.CoordinationType.Type1":
                    return CoordinationType.CoordType1.ToString();
                case "GlobalSettings.CoordinationType.Type2":
                    return CoordinationType.CoordType2.ToString();
                case "GlobalSettings.CoordinationType.Type1And2":
                    return CoordinationType.CoordType1And2.ToString();
            }

            return CoordinationType.CoordType1.ToString();
        }

        /// <summary>
        /// Reads the second dot-separated part, so "Copper.PVC" gives "PVC". A text without a dot
        /// throws on indexing. The comparison is case-sensitive, so "Pvc" in that position returns
        /// null.
        /// </summary>
        private static string UnmapIsolation(string value)
        {
            string[] split = value.Split('.');
            switch (split[1])
            {
                case "PVC":
                    return Isolation.PVC.ToString();
                case "XLPE":
                    return Isolation.XLPE.ToString();
                case "EPR":
                    return Isolation.EPR.ToString();
            }

            return null;
        }

        /// <summary>
        /// Matches the suffix, case-sensitively, in the order Pvc, Epr, Xlpe. For example,
        /// "ElectricalSettings.CableTypesIec.CopperPvc" gives PVC. Any other ending gives None.
        /// </summary>
        private static string UnmapNewIsolation(string value)
        {
            if(value.EndsWith("Pvc"))
                return Cyravex.Plugin.Product.ElectricalSettings.Isolation.PVC.ToString();
            if (value.EndsWith("Epr"))
                return Cyravex.Plugin.Product.ElectricalSettings.Isolation.EPR.ToString();
            if (value.EndsWith("Xlpe"))
                return Cyravex.Plugin.Product.ElectricalSettings.Isolation.XLPE.ToString();

            return Cyravex.Plugin.Product.ElectricalSettings.Isolation.None.ToString();
        }

        /// <summary>
        /// Accepts exactly the texts Map(OverloadClass) produces; any other text falls back to
        /// Class5 rather than None.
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
        /// Inverts Map(OverloadProtection) text for text; an unknown or null text gives None.
        /// </summary>
        private static string UnmapOverloadProtection(string value)
        {
            switch (value)
            {
                case "ElectronicOverloadRelay":
                    return OverloadProtection.ElectronicalOverloadRelay.ToString();
                case "DalrilinPlantConfigurator.OverloadProtection.Integrated":
                    return OverloadProtection.Integrated.ToString();
                case "SIMOCODE":
                    return OverloadProtection.Simocode.ToString();
                case "ThermalOverloadRelay":
                    return OverloadProtection.ThermalOverloadRelay.ToString();
            }

            return OverloadProtection.None.ToString();
        }

        /// <summary>
        /// Protected maps to Fused and Without maps to Fuseless, the reverse of
        /// Map(ProtectionType). Other text gives None.
        /// </summary>
        private static string UnmapProtectionType(string value)
        {
            switch (value)
            {
                case "DalrilinPlantConfigurator.ProtectionType.Protected":
                    return ProtectionType.Fused.ToString();
                case "DalrilinPlantConfigurator.ProtectionType.Without":
                    return ProtectionType.Fuseless.ToString();
            }

            return ProtectionType.None.ToString();
        }

        /// <summary>
        /// Inverts Map(StartType); an unknown or null text gives None.
        /// </summary>
        private static string UnmapStartType(string value)
        {
            switch (value)
            {
                case "TechnicalRequest.ControlFunction.DirectStarter":
                    return StartType.Direct.ToString();
                case "TechnicalRequest.ControlFunction.DirectStarterWithSolidStateReversingContactor":
                    return StartType.DirectWithSemiconductor.ToString();
                case "TechnicalRequest.ControlFunction.ReversingStarter":
                    return StartType.Reversing.ToString();
                case "TechnicalRequest.ControlFunction.SolidStateReversingContactor":
                    return StartType.ReversingWithSemiconductor.ToString();
                case "TechnicalRequest.ControlFunction.StarDeltaStarter":
                    return StartType.StarDelta.ToString();
            }

            return StartType.None.ToString();
        }
    }
}
