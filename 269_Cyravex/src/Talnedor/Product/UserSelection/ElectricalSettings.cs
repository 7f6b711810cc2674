namespace Cyravex.Talnedor.Product.UserSelection;

using System.Text;

public readonly partial struct TextIds
{
    /// <summary>
    /// Gets text ids for electrical settings.
    /// </summary>
    public readonly partial struct ElectricalSettings
    {
        /// <summary>
        /// Gets the text id of the category itself.
        /// </summary>
        public const string Self = nameof(ElectricalSettings);

        /// <summary>
        /// Gets text ids for cable types IEC.
        /// </summary>
        public readonly partial struct CableTypesIec
        {
            /// <summary>
            /// Every id in this struct begins with this prefix, and the trailing dot is part of it.
            /// The parts below are appended with no separator, so the results read
            /// "ElectricalSettings.CableTypesIec.CopperPvc" and so on.
            /// </summary>
            private const string InnerPath = $"{Self}.CableTypesIec.";

            /// <summary>
            /// These fragments are private building blocks. Their text must match the tail of the
            /// public ids, because FromValue rebuilds those ids from the same fragments.
            /// </summary>
            private const string Aluminium = nameof(Aluminium);
            private const string Copper = nameof(Copper);
            private const string Epr = nameof(Epr);
            private const string Pvc = nameof(Pvc);
            private const string Xlpe = nameof(Xlpe);

            /// <summary>
            /// Gets the text id for aluminium EPR cable.
            /// </summary>
            public const string AluminiumEpr = $"{InnerPath}{Aluminium}{Epr}";

            /// <summary>
            /// Gets the text id for aluminium PVC cable.
            /// </summary>
            public const string AluminiumPvc = $"{InnerPath}{Aluminium}{Pvc}";

            /// <summary>
            /// Gets the text id for aluminium XLPE cable.
            /// </summary>
            public const string AluminiumXlpe = $"{InnerPath}{Aluminium}{Xlpe}";

            /// <summary>
            /// Gets the text id for copper EPR cable.
            /// </summary>
            public const string CopperEpr = $"{InnerPath}{Copper}{Epr}";

            /// <summary>
            /// Gets the text id for copper PVC cable.
            /// </summary>
            public const string CopperPvc = $"{InnerPath}{Copper}{Pvc}";

            /// <summary>
            /// Gets the text id for copper XLPE cable..
            /// </summary>
            public const string CopperXlpe = $"{InnerPath}{Copper}{Xlpe}";

            /// <summary>
            /// Gets a text id from the given value.
            /// </summary>
            /// <param name="conductorMaterial">The conductor material value.</param>
            /// <param name="isolation">The isolation value.</param>
            /// <returns>The text id.</returns>
            public static string FromValue(Cyravex.Plugin.Product.LoadFeeder.ConductorMaterial conductorMaterial, Cyravex.Plugin.Product.ElectricalSettings.Isolation isolation)
            {
                // The builder starts with the prefix, so every result begins with
                // "ElectricalSettings.CableTypesIec.", even when a value has no named constant.
                var sb = new StringBuilder(InnerPath);

                // The material is appended before the isolation, matching the order the constants
                // are composed in. Swapping the two would produce ids such as "...PvcCopper" that
                // match no constant.
                if (conductorMaterial == Cyravex.Plugin.Product.LoadFeeder.ConductorMaterial.Alu)
                {
                    sb.Append(Aluminium);
                }
                // Cu is 016's name of the same copper member (its load defaults start with it).
                else if (conductorMaterial is Cyravex.Plugin.Product.LoadFeeder.ConductorMaterial.Copper or Cyravex.Plugin.Product.LoadFeeder.ConductorMaterial.Cu)
                {
                    sb.Append(Copper);
                }
                else
                {
                    // An unknown material falls back to the enum member's name, or to its number
                    // if the value is not defined. The method never throws on an unexpected value;
                    // it returns an id that may have no translation.
                    sb.Append(conductorMaterial);
                }

                // The isolation mapping is independent of the material. Any pairing of the two is
                // therefore accepted, including ones with no public constant.
                if (isolation == Cyravex.Plugin.Product.ElectricalSettings.Isolation.EPR)
                {
                    sb.Append(Epr);
                }
                else if (isolation == Cyravex.Plugin.Product.ElectricalSettings.Isolation.PVC)
                {
                    sb.Append(Pvc);
                }
                else if (isolation == Cyravex.Plugin.Product.ElectricalSettings.Isolation.XLPE)
                {
                    sb.Append(Xlpe);
                }
                else
                {
                    // This mirrors the material fallback. An unlisted isolation contributes its
                    // enum name, so the id is still well formed but may be unknown.
                    sb.Append(isolation);
                }

                // Worked example: Copper with Xlpe gives
                // "ElectricalSettings.CableTypesIec.CopperXlpe", which equals CopperXlpe.
                return sb.ToString();
            }
        }

        /// <summary>
        /// Gets text ids for connection types IEC.
        /// </summary>
        public readonly partial struct ConnectionTypeIec
        {
            /// <summary>
            /// This prefix ends with a dot, and every constant and fallback in this struct appends
            /// its name directly after it.
            /// </summary>
            private const string InnerPath = $"{Self}.ConnectionTypeIec.";

            /// <summary>
            /// Gets the text id for screw terminal.
            /// </summary>
            public const string ScrewTerminal = $"{InnerPath}ScrewTerminal";

            /// <summary>
            /// Gets the text id for screw type terminal.
            /// </summary>
            public const string ScrewTypeTerminal = $"{InnerPath}ScrewTypeTerminal";

            /// <summary>
            /// Gets the text id for spring loaded terminal.
            /// </summary>
            public const string SpringLoadedTerminal = $"{InnerPath}SpringLoadedTerminal";

            /// <summary>
            /// Gets the text id for spring type terminal.
            /// </summary>
            public const string SpringTypeTerminal = $"{InnerPath}SpringTypeTerminal";

            /// <summary>
            /// Gets a text id from the given value.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <returns>The text id.</returns>
            public static string FromValue(Cyravex.Plugin.Product.LoadFeeder.ConnectionType value)
            {
                // ScrewTerminal maps to the ScrewTypeTerminal constant; the generic fallback below
                // would give "...ScrewTerminal" instead.
                if (value == Cyravex.Plugin.Product.LoadFeeder.ConnectionType.ScrewTerminal)
                {
                    return ScrewTypeTerminal;
                }

                // SpringTypeTerminal deliberately maps to the SpringLoadedTerminal id, not to
                // SpringTypeTerminal. Without this branch, the fallback would return
                // "...ConnectionTypeIec.SpringTypeTerminal" instead.
                if (value == Cyravex.Plugin.Product.LoadFeeder.ConnectionType.SpringTypeTerminal)
                {
                    return SpringLoadedTerminal;
                }

                // All other values use the enum name after the prefix. A ThreePole member, for
                // example, would give "ElectricalSettings.ConnectionTypeIec.ThreePole".
                return $"{InnerPath}{value}";
            }
        }

        /// <summary>
        /// Gets text ids for connection types UL.
        /// </summary>
        public readonly partial struct ConnectionTypesUl
        {
            /// <summary>
            /// The UL prefix uses the plural "ConnectionTypesUl", while the IEC struct above uses
            /// the singular. These keys must match the text resources exactly.
            /// </summary>
            private const string InnerPath = $"{Self}.ConnectionTypesUl.";

            /// <summary>
            /// Gets the text id for spring loaded terminal.
            /// </summary>
            public const string SpringLoadedTerminal = $"{InnerPath}SpringLoadedTerminal";

            /// <summary>
            /// Gets the text id for spring type terminal.
            /// </summary>
            public const string SpringTypeTerminal = $"{InnerPath}SpringTypeTerminal";

            /// <summary>
            /// Gets the text id for screw terminal.
            /// </summary>
            public const string ScrewTerminal = $"{InnerPath}ScrewTerminal";

            /// <summary>
            /// Gets the text id for screw type terminal.
            /// </summary>
            public const string ScrewTypeTerminal = $"{InnerPath}ScrewTypeTerminal";

            /// <summary>
            /// Gets a text id from the given value.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <returns>The text id.</returns>
            public static string FromValue(Cyravex.Plugin.Product.LoadFeeder.ConnectionType value)
            {
                // ScrewTerminal is shown with the ScrewTypeTerminal text, as in the IEC variant.
                if (value == Cyravex.Plugin.Product.LoadFeeder.ConnectionType.ScrewTerminal)
                {
                    return ScrewTypeTerminal;
                }

                // As in the IEC variant, SpringTypeTerminal is shown with the SpringLoadedTerminal
                // text. Removing the branch would change the id that gets returned.
                if (value == Cyravex.Plugin.Product.LoadFeeder.ConnectionType.SpringTypeTerminal)
                {
                    return SpringLoadedTerminal;
                }

                // The enum member name is appended verbatim, so renaming an enum member changes
                // the text id.
                return $"{InnerPath}{value}";
            }
        }

        /// <summary>
        /// Gets the text ids for construction types UL.
        /// </summary>
        public readonly partial struct ConstructionTypesUl
        {
            /// <summary>
            /// ConstructionTypeUl values map purely by enum name. Construction type C gives
            /// "ElectricalSettings.ConstructionTypesUl.C".
            /// </summary>
            private const string InnerPath = $"{Self}.ConstructionTypesUl.";

            /// <summary>
            /// Gets the text id for construction type C.
            /// </summary>
            public const string C = $"{InnerPath}C";

            /// <summary>
            /// Gets the text id for construction type F.
            /// </summary>
            public const string F = $"{InnerPath}F";

            /// <summary>
            /// Gets a text id from the given value.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <returns>The text id.</returns>
            public static string FromValue(Cyravex.Plugin.Product.ElectricalSettings.ConstructionTypeUl value)
            {
                // There is no special casing, so any enum value, defined or not, yields an id
                // under this prefix.
                return $"{InnerPath}{value}";
            }
        }

        /// <summary>
        /// Gets the text ids for control circuit types IEC.
        /// </summary>
        public readonly partial struct ControlCircuitVoltageTypesIec
        {
            /// <summary>
            /// This struct takes a LoadFeeder.VoltageType, not an ElectricalSettings enum. Its
            /// members must be named Ac and Dc to hit the constants.
            /// </summary>
            private const string InnerPath = $"{Self}.ControlCircuitVoltageTypesIec.";

            /// <summary>
            /// Gets the text id for AC.
            /// </summary>
            public const string Ac = $"{InnerPath}Ac";

            /// <summary>
            /// Gets the text id for DC.
            /// </summary>
            public const string Dc = $"{InnerPath}Dc";

            /// <summary>
            /// Gets a text id from the given value.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <returns>The text id.</returns>
            public static string FromValue(Cyravex.Plugin.Product.LoadFeeder.VoltageType value)
            {
                // The enum name is appended directly. For example, Dc gives
                // "ElectricalSettings.ControlCircuitVoltageTypesIec.Dc", which equals Dc.
                return $"{InnerPath}{value}";
            }
        }

        /// <summary>
        /// Gets the text ids for control circuit voltage types UL.
        /// </summary>
        public readonly partial struct ControlCircuitVoltageTypesUl
        {
            /// <summary>
            /// This is the same scheme as the IEC variant, differing only in the prefix segment.
            /// </summary>
            private const string InnerPath = $"{Self}.ControlCircuitVoltageTypesUl.";

            /// <summary>
            /// Gets the text id for AC.
            /// </summary>
            public const string Ac = $"{InnerPath}Ac";

            /// <summary>
            /// Gets the text id for DC.
            /// </summary>
            public const string Dc = $"{InnerPath}Dc";

            /// <summary>
            /// Gets a text id from the given value.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <returns>The text id.</returns>
            public static string FromValue(Cyravex.Plugin.Product.LoadFeeder.VoltageType value)
            {
                // The result depends only on the enum member's name, so the IEC and UL ids for one
                // value differ only in the prefix.
                return $"{InnerPath}{value}";
            }
        }

        /// <summary>
        /// Gets text ids for coordination types IEC.
        /// </summary>
        public readonly partial struct CoordinationTypeIec
        {
            /// <summary>
            /// The constants below are built from literal names rather than nameof, so they must be
            /// kept in step with the enum member names by hand.
            /// </summary>
            private const string InnerPath = $"{Self}.CoordinationTypeIec.";

            /// <summary>
            /// Gets the text id for Type 1.
            /// </summary>
            public const string Type1 = $"{InnerPath}Type1";

            /// <summary>
            /// Gets the text id for Type 2.
            /// </summary>
            public const string Type2 = $"{InnerPath}Type2";

            /// <summary>
            /// Gets the text id for Type 1 and 2.
            /// </summary>
            public const string Type1And2 = $"{InnerPath}Type1And2";

            /// <summary>
            /// Gets a text id from the given value.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <returns>The text id.</returns>
            public static string FromValue(Cyravex.Plugin.Product.LoadFeeder.CoordinationType value)
            {
                // The known values map to prefixed constants. The fallback returns
                // value.ToString() without the prefix, so an unlisted value gives a bare enum name
                // rather than a "ElectricalSettings.CoordinationTypeIec." id.
                return value switch
                {
                    Cyravex.Plugin.Product.LoadFeeder.CoordinationType.CoordType1 => Type1,
                    Cyravex.Plugin.Product.LoadFeeder.CoordinationType.CoordType2 => Type2,
                    Cyravex.Plugin.Product.LoadFeeder.CoordinationType.CoordType1And2 => Type1And2,
                    _ => value.ToString(),
                };
            }
        }

        /// <summary>
        /// Gets the text ids for cross sections UL.
        /// </summary>
        public readonly partial struct CrossSectionsUl
        {
            /// <summary>
            /// AWG sizes are mapped by enum name. A value named Awg10 gives
            /// "ElectricalSettings.CrossSectionsUl.Awg10".
            /// </summary>
            private const string InnerPath = $"{Self}.CrossSectionsUl.";

            /// <summary>
            /// Gets the text id for AWG 4.
            /// </summary>
            public const string Awg4 = $"{InnerPath}Awg4";

            /// <summary>
            /// Gets the text id for AWG 8.
            /// </summary>
            public const string Awg8 = $"{InnerPath}Awg8";

            /// <summary>
            /// Gets the text id for AWG 10.
            /// </summary>
            public const string Awg10 = $"{InnerPath}Awg10";

            /// <summary>
            /// Gets the text id for AWG 12.
            /// </summary>
            public const string Awg12 = $"{InnerPath}Awg12";

            /// <summary>
            /// Gets the text id for AWG 14.
            /// </summary>
            public const string Awg14 = $"{InnerPath}Awg14";

            /// <summary>
            /// Gets a text id from the given value.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <returns>The text id.</returns>
            public static string FromValue(Cyravex.Plugin.Product.ElectricalSettings.CrossSectionUl value)
            {
                // Only enum members whose names match a constant suffix produce an id declared
                // above. Any other member yields an id that has no constant here.
                return $"{InnerPath}{value}";
            }
        }

        /// <summary>
        /// Gets text ids for installation altitudes IEC.
        /// </summary>
        public readonly partial struct InstallationAltitudesIec
        {
            /// <summary>
            /// The constant's suffix is "1000", not its member name "Equals1000". The explicit
            /// branch in FromValue is therefore what produces this id.
            /// </summary>
            private const string InnerPath = $"{Self}.InstallationAltitudesIec.";

            /// <summary>
            /// Gets the text id for 1000.
            /// </summary>
            public const string Equals1000 = $"{InnerPath}1000";

            /// <summary>
            /// Gets a text id from the given value.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <returns>The text id.</returns>
            public static string FromValue(Cyravex.Plugin.Product.ElectricalSettings.InstallationAltitudeIec value)
            {
                // This branch is required. Without it, the fallback would return
                // "...InstallationAltitudesIec.Equals1000" rather than the declared id
                // "...InstallationAltitudesIec.1000".
                if (value == Cyravex.Plugin.Product.ElectricalSettings.InstallationAltitudeIec.Equals1000)
                {
                    return Equals1000;
                }

                // Other altitude values use their enum name after the prefix.
                return $"{InnerPath}{value}";
            }
        }

        /// <summary>
        /// Gets the text ids for installation altitudes UL.
        /// </summary>
        public readonly partial struct InstallationAltitudesUl
        {
            /// <summary>
            /// Here the constant suffix equals the member name, unlike the IEC altitude struct, so
            /// the explicit branch and the fallback return the same string.
            /// </summary>
            private const string InnerPath = $"{Self}.InstallationAltitudesUl.";

            /// <summary>
            /// Gets the text id for less than 1000.
            /// </summary>
            public const string LessThan1000 = $"{InnerPath}LessThan1000";

            /// <summary>
            /// Gets a text id from the given value.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <returns>The text id.</returns>
            public static string FromValue(Cyravex.Plugin.Product.ElectricalSettings.InstallationAltitudeUl value)
            {
                // This returns the declared constant. The result matches what the fallback would
                // build for this member.
                if (value == Cyravex.Plugin.Product.ElectricalSettings.InstallationAltitudeUl.LessThan1000)
                {
                    return LessThan1000;
                }

                // Unlisted altitudes get their enum name appended to the UL prefix.
                return $"{InnerPath}{value}";
            }
        }

        /// <summary>
        /// Gets the text ids for installation methods IEC.
        /// </summary>
        public readonly partial struct InstallationMethodsIec
        {
            /// <summary>
            /// Installation methods map by enum name. Method B1 gives
            /// "ElectricalSettings.InstallationMethodsIec.B1".
            /// </summary>
            private const string InnerPath = $"{Self}.InstallationMethodsIec.";

            /// <summary>
            /// Gets the text id for installation method B1.
            /// </summary>
            public const string B1 = $"{InnerPath}B1";

            /// <summary>
            /// Gets the text id for installation method B2.
            /// </summary>
            public const string B2 = $"{InnerPath}B2";

            /// <summary>
            /// Gets the text id for installation method C.
            /// </summary>
            public const string C = $"{InnerPath}C";

            /// <summary>
            /// Gets the text id for installation method E.
            /// </summary>
            public const string E = $"{InnerPath}E";

            /// <summary>
            /// Gets a text id from the given value.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <returns>The text id.</returns>
            public static string FromValue(Cyravex.Plugin.Product.ElectricalSettings.InstallationMethodIec value)
            {
                // Only members named B1, B2, C or E correspond to the declared constants.
                return $"{InnerPath}{value}";
            }
        }

        /// <summary>
        /// Gets the the text ids for main circuit voltages IEC.
        /// </summary>
        public readonly partial struct MainCircuitVoltagesIec
        {
            /// <summary>
            /// Unlike the other prefixes, this one ends in "Ac" with no trailing dot. Ids therefore
            /// look like "ElectricalSettings.MainCircuitVoltagesIec.Ac400".
            /// </summary>
            private const string InnerPath = $"{Self}.MainCircuitVoltagesIec.Ac";

            /// <summary>
            /// Gets the text id for AC 400.
            /// </summary>
            public const string Ac400 = $"{InnerPath}400";

            /// <summary>
            /// Gets the text id for AC 500.
            /// </summary>
            public const string Ac500 = $"{InnerPath}500";

            /// <summary>
            /// Gets the text id for AC 690.
            /// </summary>
            public const string Ac690 = $"{InnerPath}690";

            /// <summary>
            /// Gets a text id from the given value.
            /// </summary>
            /// <param name="voltage">The voltage.</param>
            /// <returns>The text id.</returns>
            public static string FromValue(Cyravex.Shared.Units.ValueWithUnit voltage)
            {
                // The key is built from the unit value's string form rather than an enum. The id
                // matches Ac400 only when AsString yields exactly "400"; any other formatting
                // produces a different key.
                return $"{InnerPath}{voltage.AsString()}";
            }
        }

        /// <summary>
        /// Gets the text ids for main circuit voltages UL.
        /// </summary>
        public readonly partial struct MainCircuitVoltagesUl
        {
            /// <summary>
            /// The constants here append nameof(member), so renaming a constant also changes its
            /// text id.
            /// </summary>
            private const string InnerPath = $"{Self}.MainCircuitVoltagesUl.";

            /// <summary>
            /// Gets the text id for AC 240.
            /// </summary>
            public const string Ac240 = $"{InnerPath}{nameof(Ac240)}";

            /// <summary>
            /// Gets the text id for AC 480.
            /// </summary>
            public const string Ac480 = $"{InnerPath}{nameof(Ac480)}";

            /// <summary>
            /// Gets the text id for AC 480 277.
            /// </summary>
            public const string Ac480_277 = $"{InnerPath}{nameof(Ac480_277)}";

            /// <summary>
            /// Gets the text id for AC 600.
            /// </summary>
            public const string Ac600 = $"{InnerPath}{nameof(Ac600)}";

            /// <summary>
            /// Gets the text id for AC 600 347.
            /// </summary>
            public const string Ac600_347 = $"{InnerPath}{nameof(Ac600_347)}";

            /// <summary>
            /// Gets a text id from the given value.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <returns>The text id.</returns>
            public static string FromValue(Cyravex.Plugin.Product.ElectricalSettings.MainCircuitVoltageUl value)
            {
                // Each listed member maps to its constant, and the fallback produces the same form
                // for unlisted members. For example, Ac480_277 gives
                // "ElectricalSettings.MainCircuitVoltagesUl.Ac480_277".
                return value switch
                {
                    Cyravex.Plugin.Product.ElectricalSettings.MainCircuitVoltageUl.AC240 => Ac240,
                    Cyravex.Plugin.Product.ElectricalSettings.MainCircuitVoltageUl.AC480 => Ac480,
                    Cyravex.Plugin.Product.ElectricalSettings.MainCircuitVoltageUl.AC480Y_277 => Ac480_277,
                    Cyravex.Plugin.Product.ElectricalSettings.MainCircuitVoltageUl.AC600 => Ac600,
                    Cyravex.Plugin.Product.ElectricalSettings.MainCircuitVoltageUl.AC600Y_347 => Ac600_347,
                    _ => $"{InnerPath}{value}",
                };
            }
        }

        /// <summary>
        /// Gets the text ids for overload protections IEC.
        /// </summary>
        public readonly partial struct OverloadProtectionIec
        {
            /// <summary>
            /// Overload protection ids for IEC use the singular "OverloadProtectionIec" segment.
            /// </summary>
            private const string InnerPath = $"{Self}.OverloadProtectionIec.";

            /// <summary>
            /// Gets the text id for electronical overload relay.
            /// </summary>
            public const string ElectronicalOverloadRelay = $"{InnerPath}ElectronicalOverloadRelay";

            /// <summary>
            /// Gets the text id for InMCB.
            /// </summary>
            public const string InMcb = $"{InnerPath}InMcb";

            /// <summary>
            /// Gets the text id simocode.
            /// </summary>
            public const string Simocode = $"{InnerPath}Simocode";

            /// <summary>
            /// Gets the text id for thermal overload relay.
            /// </summary>
            public const string ThermalOverloadRelay = $"{InnerPath}ThermalOverloadRelay";

            /// <summary>
            /// Gets a text id from the given value.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <returns>The text id.</returns>
            public static string FromValue(Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection value)
            {
                // Known values return their constants. Anything else still gets the IEC prefix
                // plus its enum name.
                return value switch
                {
                    Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.ElectronicalOverloadRelay => ElectronicalOverloadRelay,
                    Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.InMCB => InMcb,
                    Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.Simocode => Simocode,
                    Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.ThermalOverloadRelay => ThermalOverloadRelay,
                    _ => $"{InnerPath}{value}",
                };
            }
        }

        /// <summary>
        /// Gets the text ids for overload protections UL.
        /// </summary>
        public readonly partial struct OverloadProtectionsUl
        {
            /// <summary>
            /// The UL prefix uses the plural "OverloadProtectionsUl". It is fed from the same
            /// OverloadProtection enum as the IEC struct.
            /// </summary>
            private const string InnerPath = $"{Self}.OverloadProtectionsUl.";

            /// <summary>
            /// Gets the text id for electronical overload relay.
            /// </summary>
            public const string ElectronicalOverloadRelay = $"{InnerPath}ElectronicalOverloadRelay";

            /// <summary>
            /// Gets the text id for InMCB.
            /// </summary>
            public const string InMcb = $"{InnerPath}InMcb";

            /// <summary>
            /// Gets the text id for Simocode.
            /// </summary>
            public const string Simocode = $"{InnerPath}Simocode";

            /// <summary>
            /// Gets the text id for thermal overload relay.
            /// </summary>
            public const string ThermalOverloadRelay = $"{InnerPath}{nameof(ThermalOverloadRelay)}";

            /// <summary>
            /// Gets a text id from the given value.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <returns>The text id.</returns>
            public static string FromValue(Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection value)
            {
                // The arm order differs from the IEC switch but has no effect, because each arm
                // matches a single distinct value.
                return value switch
                {
                    Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.InMCB => InMcb,
                    Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.ThermalOverloadRelay => ThermalOverloadRelay,
                    Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.ElectronicalOverloadRelay => ElectronicalOverloadRelay,
                    Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection.Simocode => Simocode,
                    _ => $"{InnerPath}{value}",
                };
            }
        }

        /// <summary>
        /// Gets the text ids for protection types IEC.
        /// </summary>
        public readonly partial struct ProtectionTypeIec
        {
            /// <summary>
            /// Protection type ids are composed with nameof, so the constants read
            /// "ElectricalSettings.ProtectionTypeIec.Fused" and
            /// "ElectricalSettings.ProtectionTypeIec.Fuseless".
            /// </summary>
            private const string InnerPath = $"{Self}.ProtectionTypeIec.";

            /// <summary>
            /// Gets the text id for fused.
            /// </summary>
            public const string Fused = $"{InnerPath}{nameof(Fused)}";

            /// <summary>
            /// Gets the text id for fuseless.
            /// </summary>
            public const string Fuseless = $"{InnerPath}{nameof(Fuseless)}";

            /// <summary>
            /// Gets a text id from the given value.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <returns>The text id.</returns>
            public static string FromValue(Cyravex.Plugin.Product.ElectricalSettings.ProtectionType value)
            {
                // The enum name is appended directly, which matches the constants only while the
                // ProtectionType members are named Fused and Fuseless.
                return $"{InnerPath}{value}";
            }
        }

        /// <summary>
        /// Gets the text ids for start types IEC.
        /// </summary>
        public readonly partial struct StartTypeIec
        {
            /// <summary>
            /// Every constant here is composed with this prefix.
            /// FromValue returns the same prefixed form for each value.
            /// </summary>
            private const string InnerPath = $"{Self}.StartTypeIec.";

            /// <summary>
            /// Gets the text id for direct.
            /// </summary>
            public const string Direct = $"{InnerPath}{nameof(Direct)}";

            /// <summary>
            /// Gets the text id for direct with semiconductor.
            /// </summary>
            public const string DirectWithSemiconductor = $"{InnerPath}{nameof(DirectWithSemiconductor)}";

            /// <summary>
            /// Gets the text id for reversing.
            /// </summary>
            public const string Reversing = $"{InnerPath}{nameof(Reversing)}";

            /// <summary>
            /// Gets the text id for reversing with semiconductor.
            /// </summary>
            public const string ReversingWithSemiconductor = $"{InnerPath}{nameof(ReversingWithSemiconductor)}";

            /// <summary>
            /// Gets the text id for star-delta.
            /// </summary>
            public const string StarDelta = $"{InnerPath}{nameof(StarDelta)}";

            /// <summary>
            /// Gets a text id from the given value.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <returns>The text id.</returns>
            public static string FromValue(Cyravex.Plugin.Product.ElectricalSettings.StartType value)
            {
                // For example, StarDelta gives "ElectricalSettings.StartTypeIec.StarDelta".
                return $"{InnerPath}{value}";
            }
        }

        /// <summary>
        /// Gets the text ids for start types UL.
        /// </summary>
        public readonly partial struct StartTypesUl
        {
            /// <summary>
            /// The UL variant declares no StarDelta constant, but FromValue still returns
            /// "...StartTypesUl.StarDelta" for that value.
            /// </summary>
            private const string InnerPath = $"{Self}.StartTypesUl.";

            /// <summary>
            /// Gets the text id for direct.
            /// </summary>
            public const string Direct = $"{InnerPath}{nameof(Direct)}";

            /// <summary>
            /// Gets the text id for direct with semiconductor.
            /// </summary>
            public const string DirectWithSemiconductor = $"{InnerPath}{nameof(DirectWithSemiconductor)}";

            /// <summary>
            /// Gets the text id for reversing.
            /// </summary>
            public const string Reversing = $"{InnerPath}{nameof(Reversing)}";

            /// <summary>
            /// Gets the text id for reversing with semiconductor.
            /// </summary>
            public const string ReversingWithSemiconductor = $"{InnerPath}{nameof(ReversingWithSemiconductor)}";

            /// <summary>
            /// Gets a text id from the given value.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <returns>The text id.</returns>
            public static string FromValue(Cyravex.Plugin.Product.ElectricalSettings.StartType value)
            {
                // This takes the same StartType enum as the IEC struct; only the prefix differs.
                return $"{InnerPath}{value}";
            }
        }

        /// <summary>
        /// Gets the text ids for system configurations IEC.
        /// </summary>
        public readonly partial struct SystemConfigurationsIec
        {
            /// <summary>
            /// The constant suffixes are "Tnc" and "Tns", matching the enum member names.
            /// </summary>
            private const string InnerPath = $"{Self}.SystemConfigurationsIec.";

            /// <summary>
            /// Gets the text id for TNC-S.
            /// </summary>
            public const string Tnc = $"{InnerPath}Tnc";

            /// <summary>
            /// Gets the text id for TN-S.
            /// </summary>
            public const string Tns = $"{InnerPath}Tns";

            /// <summary>
            /// Gets a text id from the given value.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <returns>The text id.</returns>
            public static string FromValue(Cyravex.Plugin.Product.ElectricalSettings.IecSystemConfiguration value)
            {
                // Known configurations return their constants, and any other value is prefixed
                // with its enum name. The two arms and the fallback produce identical strings for
                // Tns and Tnc.
                return value switch
                {
                    Cyravex.Plugin.Product.ElectricalSettings.IecSystemConfiguration.TN_S => Tns,
                    Cyravex.Plugin.Product.ElectricalSettings.IecSystemConfiguration.TN_C => Tnc,
                    _ => $"{InnerPath}{value}",
                };
            }
        }

        /// <summary>
        /// Gets the text ids for system configurations UL.
        /// </summary>
        public readonly partial struct SystemConfigurationsUl
        {
            /// <summary>
            /// The constants use nameof, so renaming them changes the ids.
            /// </summary>
            private const string InnerPath = $"{Self}.SystemConfigurationsUl.";

            /// <summary>
            /// Gets the text id for corner grounded delta.
            /// </summary>
            public const string CornerGroundedDelta = $"{InnerPath}{nameof(CornerGroundedDelta)}";

            /// <summary>
            /// Gets the text id for solidly grounded wye.
            /// </summary>
            public const string SolidlyGroundedWye = $"{InnerPath}{nameof(SolidlyGroundedWye)}";

            /// <summary>
            /// Gets a text id from the given value.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <returns>The text id.</returns>
            public static string FromValue(Cyravex.Plugin.Product.ElectricalSettings.SystemConfigurationUl value)
            {
                // For example, SolidlyGroundedWye gives
                // "ElectricalSettings.SystemConfigurationsUl.SolidlyGroundedWye".
                return value switch
                {
                    Cyravex.Plugin.Product.ElectricalSettings.SystemConfigurationUl.GroundedWye => SolidlyGroundedWye,
                    Cyravex.Plugin.Product.ElectricalSettings.SystemConfigurationUl.CornerGroundedDelta => CornerGroundedDelta,
                    _ => $"{InnerPath}{value}",
                };
            }
        }

        /// <summary>
        /// Gets the text ids for utilization categories IEC.
        /// </summary>
        public readonly partial struct UtilizationCategoriesIec
        {
            /// <summary>
            /// The constant is named in upper case "AC2". It matches FromValue only if the enum
            /// member is spelled "AC2" with the same casing.
            /// </summary>
            private const string InnerPath = $"{Self}.UtilizationCategoriesIec.";

            /// <summary>
            /// Gets the text id for AC2.
            /// </summary>
            public const string AC2 = $"{InnerPath}AC2";

            /// <summary>
            /// Gets a text id from the given value.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <returns>The text id.</returns>
            public static string FromValue(Cyravex.Plugin.Product.ElectricalSettings.UtilizationCategoryIec value)
            {
                // Enum names are appended as they are, with no case conversion.
                return $"{InnerPath}{value}";
            }
        }
    }
}
