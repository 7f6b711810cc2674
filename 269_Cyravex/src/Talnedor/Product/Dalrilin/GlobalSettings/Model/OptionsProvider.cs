/*
 * Supplies the fixed choice lists for the global-settings options and maps a few selected values
 * to numbers or enum members. Most lists are iterator methods that yield resource-style keys or
 * plain numeric strings. Several take the value currently chosen for another option, such as a
 * system configuration, construction type, protection type or voltage type, and return only the
 * choices that fit it. The IEC control-circuit voltages come from two static arrays, and
 * MapMainCircuitVoltageUl reads the UL infeed nominal voltage from the graph through
 * StructureHelper. IdsSystemConfigurationsUl holds the two UL system-configuration keys as
 * constants, so they serve both as yielded values and as switch labels.
 */
namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Model
{
    using System.Collections.Generic;
    using System.Globalization;
    using Cyravex.Graph;
    using Cyravex.Plugin.Product.ElectricalSettings;
    using Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Core;

    /// <summary>
    /// Its only fields are two static arrays, so every instance gives the same results.
    /// </summary>
    internal class OptionsProvider
    {
        /// <summary>
        /// Iterator methods like this one run lazily. Nothing is produced until the caller
        /// enumerates, and each new enumeration starts again from the first value.
        /// </summary>
        internal IEnumerable<string> CrossSectionsUl()
        {
            yield return "ElectricalSettings.CrossSectionsUl.Awg14";
            yield return "ElectricalSettings.CrossSectionsUl.Awg12";
            yield return "ElectricalSettings.CrossSectionsUl.Awg10";
            yield return "ElectricalSettings.CrossSectionsUl.Awg8";
            yield return "ElectricalSettings.CrossSectionsUl.Awg4";
        }

        internal IEnumerable<string> CrossSectionsIec()
        {
            // Formatting with the invariant culture gives "1.5" even where the current culture
            // uses a comma as the decimal separator, so these strings are the same on every
            // machine.
            yield return 1.5.ToString(CultureInfo.InvariantCulture);
            yield return 2.5.ToString(CultureInfo.InvariantCulture);
            yield return 4.ToString(CultureInfo.InvariantCulture);
            yield return 6.ToString(CultureInfo.InvariantCulture);
        }

        internal IEnumerable<string> UtilizationCategoriesIec()
        {
            yield return "ElectricalSettings.UtilizationCategoriesIec.AC2";
        }

        /// <summary>
        /// UL offers only "60", while FrequenciesIec offers "50" and "60".
        /// </summary>
        internal IEnumerable<string> FrequenciesUl()
        {
            yield return "60";
        }

        /// <summary>
        /// Returns the UL voltage keys allowed for a system configuration: two voltages for the wye
        /// key or three for the delta key.
        /// </summary>
        internal IEnumerable<string> MainCircuitVoltagesUl(string systemConfiguration)
        {
            // Because this is an iterator, the switch runs only when enumeration starts, not when
            // the method is called.
            switch (systemConfiguration)
            {
                case IdsSystemConfigurationsUl.SolidlyGroundedWye:
                    yield return "ElectricalSettings.MainCircuitVoltagesUl.Ac480_277";
                    yield return "ElectricalSettings.MainCircuitVoltagesUl.Ac600_347";
                    break;

                case IdsSystemConfigurationsUl.CornerGroundedDelta:
                    yield return "ElectricalSettings.MainCircuitVoltagesUl.Ac240";
                    yield return "ElectricalSettings.MainCircuitVoltagesUl.Ac480";
                    yield return "ElectricalSettings.MainCircuitVoltagesUl.Ac600";
                    break;

                // Any other value, including null, gives an empty sequence.
                default:
                    break;
            }
        }

        /// <summary>
        /// Yields the same constants that MainCircuitVoltagesUl and NominalVoltageUlDefault compare
        /// against, so each value here has its own voltage list.
        /// </summary>
        internal IEnumerable<string> SystemConfigurationsUl()
        {
            yield return IdsSystemConfigurationsUl.SolidlyGroundedWye;
            yield return IdsSystemConfigurationsUl.CornerGroundedDelta;
        }

        internal IEnumerable<string> FrequenciesIec()
        {
            yield return "50";
            yield return "60";
        }

        internal IEnumerable<string> MainCircuitVoltagesIec()
        {
            yield return "ElectricalSettings.MainCircuitVoltagesIec.Ac400";
            yield return "ElectricalSettings.MainCircuitVoltagesIec.Ac500";
            yield return "ElectricalSettings.MainCircuitVoltagesIec.Ac690";
        }

        internal IEnumerable<string> SystemConfigurationsIec()
        {
            yield return "ElectricalSettings.SystemConfigurationsIec.Tns";
            yield return "ElectricalSettings.SystemConfigurationsIec.Tnc";
        }

        internal IEnumerable<string> ConstructionTypesUl()
        {
            yield return "ElectricalSettings.ConstructionTypesUl.C";
            yield return "ElectricalSettings.ConstructionTypesUl.F";
        }

        /// <summary>
        /// Maps a UL construction type key to its overload protections. The F key gives one entry
        /// and the C key gives three.
        /// </summary>
        internal IEnumerable<string> OverloadProtectionsUl(string constructionType)
        {
            // There is no default branch, so an unknown or null construction type yields an empty
            // sequence.
            switch (constructionType)
            {
                case "ElectricalSettings.ConstructionTypesUl.F":
                    yield return "ElectricalSettings.OverloadProtectionsUl.InMcb";
                    break;

                case "ElectricalSettings.ConstructionTypesUl.C":
                    yield return "ElectricalSettings.OverloadProtectionsUl.ThermalOverloadRelay";
                    yield return "ElectricalSettings.OverloadProtectionsUl.ElectronicalOverloadRelay";
                    yield return "ElectricalSettings.OverloadProtectionsUl.Simocode";
                    break;
            }
        }

        /// <summary>
        /// UL coordination types are bare numbers, unlike the keys yielded by CoordinationTypesIec.
        /// </summary>
        internal IEnumerable<string> CoordinationTypesUl()
        {
            yield return "1";
            yield return "2";
        }

        internal IEnumerable<string> ControlCircuitVoltageTypesUl()
        {
            yield return "ElectricalSettings.ControlCircuitVoltageTypesUl.Ac";
            yield return "ElectricalSettings.ControlCircuitVoltageTypesUl.Dc";
        }

        internal IEnumerable<string> InstallationAltitudesUl()
        {
            yield return "ElectricalSettings.InstallationAltitudesUl.LessThan1000";
        }

        internal IEnumerable<string> ConnectionTypesUl()
        {
            yield return "ElectricalSettings.ConnectionTypesUl.ScrewTypeTerminal";
            yield return "ElectricalSettings.ConnectionTypesUl.SpringLoadedTerminal";
        }

        internal IEnumerable<string> StartTypesUl()
        {
            yield return "ElectricalSettings.StartTypesUl.Direct";
            yield return "ElectricalSettings.StartTypesUl.Reversing";
        }

        /// <summary>
        /// The values jump from 9 to 12, 16 and 20. They are strings, which matches the string
        /// options added on the IEC pages.
        /// </summary>
        internal IEnumerable<string> NoOfLoadsInDuctIec()
        {
            yield return "1";
            yield return "2";
            yield return "3";
            yield return "4";
            yield return "5";
            yield return "6";
            yield return "7";
            yield return "8";
            yield return "9";
            yield return "12";
            yield return "16";
            yield return "20";
        }

        internal IEnumerable<string> InstallationMethodsIec()
        {
            yield return "ElectricalSettings.InstallationMethodsIec.B1";
            yield return "ElectricalSettings.InstallationMethodsIec.B2";
            yield return "ElectricalSettings.InstallationMethodsIec.C";
            yield return "ElectricalSettings.InstallationMethodsIec.E";
        }

        internal IEnumerable<string> CableTypesIec()
        {
            yield return "ElectricalSettings.CableTypesIec.CopperPvc";
            yield return "ElectricalSettings.CableTypesIec.CopperEpr";
            yield return "ElectricalSettings.CableTypesIec.CopperXlpe";
            yield return "ElectricalSettings.CableTypesIec.AluminiumPvc";
            yield return "ElectricalSettings.CableTypesIec.AluminiumEpr";
            yield return "ElectricalSettings.CableTypesIec.AluminiumXlpe";
        }

        internal IEnumerable<string> ControlCircuitVoltageTypesIec()
        {
            yield return "ElectricalSettings.ControlCircuitVoltageTypesIec.Ac";
            yield return "ElectricalSettings.ControlCircuitVoltageTypesIec.Dc";
        }

        internal IEnumerable<string> TripClassesIec()
        {
            yield return "5";
            yield return "10";
            yield return "20";
            yield return "30";
            yield return "40";
        }

        internal IEnumerable<string> StartTypesIec()
        {
            yield return "ElectricalSettings.StartTypeIec.Direct";
            yield return "ElectricalSettings.StartTypeIec.Reversing";
            yield return "ElectricalSettings.StartTypeIec.StarDelta";
        }

        internal IEnumerable<string> ProtectionTypesIec()
        {
            yield return "ElectricalSettings.ProtectionTypeIec.Fuseless";
            yield return "ElectricalSettings.ProtectionTypeIec.Fused";
        }

        /// <summary>
        /// The test is an exact string comparison against the Fuseless key. Every other value,
        /// including the Fused key, null and unknown text, falls to the else branch.
        /// </summary>
        internal IEnumerable<string> OverloadProtectionsIec(string protectionType)
        {
            if (protectionType == "ElectricalSettings.ProtectionTypeIec.Fuseless")
            {
                // Only the fuseless case offers InMcb, and it is listed first. The remaining three
                // entries are the same in both branches and in the same order.
                yield return "ElectricalSettings.OverloadProtectionIec.InMcb";
                yield return "ElectricalSettings.OverloadProtectionIec.ThermalOverloadRelay";
                yield return "ElectricalSettings.OverloadProtectionIec.ElectronicalOverloadRelay";
                yield return "ElectricalSettings.OverloadProtectionIec.Simocode";
            }
            else
            {
                yield return "ElectricalSettings.OverloadProtectionIec.ThermalOverloadRelay";
                yield return "ElectricalSettings.OverloadProtectionIec.ElectronicalOverloadRelay";
                yield return "ElectricalSettings.OverloadProtectionIec.Simocode";
            }
        }

        internal IEnumerable<string> CoordinationTypesIec()
        {
            yield return "ElectricalSettings.CoordinationTypeIec.Type1";
            yield return "ElectricalSettings.CoordinationTypeIec.Type2";
        }

        internal IEnumerable<string> ConnectionTypesIec()
        {
            yield return "ElectricalSettings.ConnectionTypeIec.ScrewTypeTerminal";
            yield return "ElectricalSettings.ConnectionTypeIec.SpringLoadedTerminal";
        }

        internal IEnumerable<string> InstallationAltitudesIec()
        {
            yield return "ElectricalSettings.InstallationAltitudesIec.1000";
        }

        /// <summary>
        /// The feeder list offers only "75", while the load list below offers "60", "75" and "90".
        /// </summary>
        internal IEnumerable<string> MaximumTerminalTemperaturesFeederUl()
        {
            yield return "75";
        }

        internal IEnumerable<string> MaximumTerminalTemperaturesLoadUl()
        {
            yield return "60";
            yield return "75";
            yield return "90";
        }

        /// <summary>
        /// Static and readonly, so a single AC array and a single DC array are shared by all
        /// instances, and the fields cannot be pointed at other arrays.
        /// </summary>
        private static readonly string[] ControlCircuitVoltagesIecAc =
        {
            "12",
            "24",
            "34",
            "42",
            "48",
            "60",
            "72",
            "110",
            "125",
            "220",
            "230",
            "250"
        };

        private static readonly string[] ControlCircuitVoltagesIecDc =
        {
            "24",
            "32",
            "42",
            "48",
            "92",
            "100",
            "110",
            "115",
            "120",
            "125",
            "189",
            "200",
            "208",
            "220",
            "230",
            "240",
            "380",
            "400",
            "415",
            "500"
        };

        /// <summary>
        /// Chooses a list by exact match on the voltage-type key. Both the IEC and the UL AC keys
        /// select the AC array, so "ElectricalSettings.ControlCircuitVoltageTypesUl.Ac" gives the
        /// twelve values from "12" to "250".
        /// </summary>
        public IEnumerable<string> ControlCircuitVoltagesIec(string voltage)
        {
            // Unlike the iterator methods, this returns the static array itself, and the choice is
            // made as soon as the method is called.
            if (voltage == "ElectricalSettings.ControlCircuitVoltageTypesIec.Ac" || voltage == "ElectricalSettings.ControlCircuitVoltageTypesUl.Ac")
                return ControlCircuitVoltagesIecAc;
            // Any other value, including a DC key, null or an unknown key, gets the twenty DC
            // values.
            return ControlCircuitVoltagesIecDc;
        }

        /// <summary>
        /// For UL, the DC key gives "24" and "48" and the AC key gives "120" and "240". Any other
        /// value yields nothing because there is no default branch.
        /// </summary>
        public IEnumerable<string> ControlCircuitVoltagesUl(string voltageType)
        {
            switch (voltageType)
            {
                case "ElectricalSettings.ControlCircuitVoltageTypesUl.Dc":
                    yield return "24";
                    yield return "48";
                    break;

                case "ElectricalSettings.ControlCircuitVoltageTypesUl.Ac":
                    yield return "120";
                    yield return "240";
                    break;
            }
        }

        /// <summary>
        /// Reads the chosen UL infeed nominal voltage from the graph and turns its key into a
        /// MainCircuitVoltageUl member. The keys it handles are the five yielded by
        /// MainCircuitVoltagesUl.
        /// </summary>
        public MainCircuitVoltageUl MapMainCircuitVoltageUl(IGraph model)
        {
            var option = StructureHelper.GetInfeedDefaultsUlNominalVoltageOption(model);
            // An unset option maps to None, the same result as an unrecognised key.
            if (!option.HasValue)
                return MainCircuitVoltageUl.None;

            // For example, a stored value of "ElectricalSettings.MainCircuitVoltagesUl.Ac600_347"
            // returns AC600Y_347.
            switch (option.Value)
            {
                case "ElectricalSettings.MainCircuitVoltagesUl.Ac240": return MainCircuitVoltageUl.AC240;
                case "ElectricalSettings.MainCircuitVoltagesUl.Ac480": return MainCircuitVoltageUl.AC480;
                case "ElectricalSettings.MainCircuitVoltagesUl.Ac600": return MainCircuitVoltageUl.AC600;
                case "ElectricalSettings.MainCircuitVoltagesUl.Ac480_277": return MainCircuitVoltageUl.AC480Y_277;
                case "ElectricalSettings.MainCircuitVoltagesUl.Ac600_347": return MainCircuitVoltageUl.AC600Y_347;
                default: return MainCircuitVoltageUl.None;
            }
        }

        /// <summary>
        /// Converts an IEC voltage key to its number, for example the Ac690 key to 690. Unknown
        /// keys and null both give 0, so the result cannot tell them apart.
        /// </summary>
        public int MapNominalVoltageIec(string voltage)
        {
            switch (voltage)
            {
                case "ElectricalSettings.MainCircuitVoltagesIec.Ac400": return 400;
                case "ElectricalSettings.MainCircuitVoltagesIec.Ac500": return 500;
                case "ElectricalSettings.MainCircuitVoltagesIec.Ac690": return 690;
                default: return 0;
            }
        }

        /// <summary>
        /// Picks the default UL nominal voltage for a configuration key. The wye key gives
        /// Ac480_277, which is in the wye list of MainCircuitVoltagesUl. Any other value gives
        /// Ac480, which is in the delta list.
        /// </summary>
        public string NominalVoltageUlDefault(string systemConfiguration)
        {
            if (systemConfiguration == IdsSystemConfigurationsUl.SolidlyGroundedWye)
                return "ElectricalSettings.MainCircuitVoltagesUl.Ac480_277";
            return "ElectricalSettings.MainCircuitVoltagesUl.Ac480";
        }

        /// <summary>
        /// These must be constants because they are used as switch case labels in
        /// MainCircuitVoltagesUl, and case labels must be compile-time constants.
        /// </summary>
        public struct IdsSystemConfigurationsUl
        {
            public const string SolidlyGroundedWye = "ElectricalSettings.SystemConfigurationsUl.SolidlyGroundedWye";
            public const string CornerGroundedDelta = "ElectricalSettings.SystemConfigurationsUl.CornerGroundedDelta";
        }
    }
}
