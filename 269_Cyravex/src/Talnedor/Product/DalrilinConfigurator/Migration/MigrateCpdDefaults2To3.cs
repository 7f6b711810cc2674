/*
 * Upgrades the user selections stored in an older solution file to a newer key and value scheme.
 * GetRepairAction checks the file version and, for files older than 2020.10, returns an action
 * that first runs the MigrateCpdDefaults repair and then Repair2To3. Repair2To3 reads the
 * selection list stored under UserSelectionsKey in the solution, passes it through
 * MigrateUserSelections, and writes the reformatted result back under the same key.
 * MigrateUserSelections renames keys and sends some values through the small Map helpers, each of
 * which translates known values and returns any other value unchanged.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Base.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Migration
{
    /// <summary>
    /// Holds no instance state, only a constant, so the returned action depends only on the graph
    /// and version passed in.
    /// </summary>
    internal class MigrateCpdDefaults2To3 : IOldTiaFileRepairer
    {
        /// <summary>
        /// Solution entry holding the persisted selections; Repair2To3 both reads and overwrites
        /// this entry, so the migrated list replaces the old one in place.
        /// </summary>
        const string UserSelectionsKey = "ElectricalEnvironmentUserSelections";

        /// <summary>
        /// Never returns null: a no-op when the version string cannot be parsed or is 2020.10 or
        /// later, the migration otherwise. Version compares part by part, so "2020.9" and "2020.1"
        /// migrate while "2020.10" and "2020.10.1" do not; a bare "2020" fails to parse and gets
        /// the no-op.
        /// </summary>
        public Action GetRepairAction(ISolutionGraph graph, string fileVersion)
        {
            if (Version.TryParse(fileVersion, out var version) && version < new Version(2020, 10))
            {
                // The work is deferred, so nothing touches the graph until the caller invokes the
                // returned action.
                return () =>
                {
                    var migrateCpdDefaults = new MigrateCpdDefaults();
                    // MigrateCpdDefaults runs first with the same graph and version, so Repair2To3
                    // sees whatever it changed; a null action is skipped by the null-conditional
                    // call and Repair2To3 still runs.
                    migrateCpdDefaults.GetRepairAction(graph, fileVersion)?.Invoke();

                    Repair2To3(graph);
                };
            }

            // Callers can invoke the result without a null check.
            return () => { };
        }

        /// <summary>
        /// Leaves the solution untouched when it has no selections entry.
        /// </summary>
        static void Repair2To3(ISolutionGraph graph)
        {
            var solution = graph.GetSolution();

            if (solution.ContainsKey(UserSelectionsKey))
            {
                var userSelections = UserSelectionPersistenceHelper.GetUserSelections(solution, null, UserSelectionsKey);
                // MigrateUserSelections is a lazy iterator, so no renaming happens on this line;
                // it runs only when the sequence is enumerated, here by
                // GetFormattedUserSelections.
                var changedUserSelections = MigrateUserSelections(userSelections);
                // Replaces the old entry with the formatted migrated list under the same key.
                solution[UserSelectionsKey] = UserSelectionPersistenceHelper.GetFormattedUserSelections(changedUserSelections);
            }
        }

        /// <summary>
        /// Streams the selections in order, yielding one output pair per input pair except for two
        /// dropped keys. GlobalSettings keys move to InfeedDefaultsIec, LoadDefaults keys to
        /// LoadDefaultsIec and LoadFeederDefaults keys to FeederDefaultsIec, with some values
        /// translated by a Map helper. Matching is exact and case sensitive, so a key differing in
        /// any character falls to the default branch and is kept as it is.
        /// </summary>
        static IEnumerable<KeyValuePair<string, string>> MigrateUserSelections(IEnumerable<KeyValuePair<string, string>> selections)
        {
            foreach (var selection in selections)
            {
                switch (selection.Key)
                {
                    // Example: NominalVoltage with value "400" becomes
                    // InfeedDefaultsIec.NominalVoltage with value
                    // ElectricalSettings.MainCircuitVoltagesIec.Ac400.
                    case "MainCircuitConfigurator.GlobalSettings.NominalVoltage":
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.InfeedDefaultsIec.NominalVoltage", MapNominalVoltage(selection.Value));
                        break;
                    case "MainCircuitConfigurator.GlobalSettings.Frequency":
                        // Pure renames like this one copy the value text unchanged; only keys
                        // routed through a Map helper get new values.
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.InfeedDefaultsIec.Frequency", selection.Value);
                        break;
                    case "MainCircuitConfigurator.GlobalSettings.SystemConfiguration":
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.InfeedDefaultsIec.SystemConfiguration", MapSystemConfiguration(selection.Value));
                        break;
                    case "MainCircuitConfigurator.GlobalSettings.MaxShortCircuitRating":
                        // The key suffix also changes here, from MaxShortCircuitRating to
                        // MaximumShortCircuitRating.
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.InfeedDefaultsIec.MaximumShortCircuitRating", selection.Value);
                        break;
                    case "MainCircuitConfigurator.LoadDefaults.IecUtilizationCategory":
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.LoadDefaultsIec.UtilizationCategory", MapUtilizationCategory(selection.Value));
                        break;
                    case "MainCircuitConfigurator.LoadDefaults.CableLength":
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.LoadDefaultsIec.CableLength", selection.Value);
                        break;
                    case "MainCircuitConfigurator.LoadDefaults.MinimumCrossSection":
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.LoadDefaultsIec.MinimumCrossSection", selection.Value);
                        break;
                    case "MainCircuitConfigurator.LoadDefaults.AmbientAirTemperatureOutside":
                        // The suffix changes from AmbientAirTemperatureOutside to
                        // TemperatureOutside; the inside temperature further down follows the same
                        // pattern.
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.LoadDefaultsIec.TemperatureOutside", selection.Value);
                        break;
                    case "MainCircuitConfigurator.LoadDefaults.LoadNoOfLoadsInDuct":
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.LoadDefaultsIec.LoadNoOfLoadsInDuct", selection.Value);
                        break;
                    case "MainCircuitConfigurator.LoadDefaults.LoadInstallationMethod":
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.LoadDefaultsIec.InstallationMethod", MapInstallationMethod(selection.Value));
                        break;
                    case "MainCircuitConfigurator.LoadDefaults.LoadIsolation":
                        // The load and feeder isolation keys land on CableType keys in different
                        // groups, so they stay separate even though both use MapCableType.
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.LoadDefaultsIec.CableType", MapCableType(selection.Value));
                        break;
                    case "MainCircuitConfigurator.LoadFeederDefaults.StartType":
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.FeederDefaultsIec.StartType", MapStartType(selection.Value));
                        break;
                    case "MainCircuitConfigurator.LoadFeederDefaults.FusedProtection":
                        // FusedProtection is renamed to ProtectionType, with values translated by
                        // MapProtectionType.
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.FeederDefaultsIec.ProtectionType", MapProtectionType(selection.Value));
                        break;
                    case "MainCircuitConfigurator.LoadFeederDefaults.OverloadProtection":
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.FeederDefaultsIec.OverloadProtection", MapOverloadProtection(selection.Value));
                        break;
                    case "MainCircuitConfigurator.LoadFeederDefaults.Class":
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.FeederDefaultsIec.TripClass", selection.Value);
                        break;
                    case "MainCircuitConfigurator.LoadFeederDefaults.CoordinationType":
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.FeederDefaultsIec.CoordinationType", MapCoordinationType(selection.Value));
                        break;
                    case "MainCircuitConfigurator.LoadFeederDefaults.ControlCircuitVoltageType":
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.FeederDefaultsIec.ControlCircuitVoltageType", MapControlCircuitVoltage(selection.Value));
                        break;
                    // The case label must match the stored key spelling exactly,
                    // ControlCiruitVoltage as written, while the output key uses
                    // ControlCircuitVoltage.
                    case "MainCircuitConfigurator.LoadFeederDefaults.ControlCiruitVoltage":
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.FeederDefaultsIec.ControlCircuitVoltage", selection.Value);
                        break;
                    case "MainCircuitConfigurator.LoadFeederDefaults.ConnectionType":
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.FeederDefaultsIec.ConnectionType", MapConnectionType(selection.Value));
                        break;
                    case "MainCircuitConfigurator.LoadFeederDefaults.AmbientAirTemperatureInside":
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.FeederDefaultsIec.TemperatureInside", selection.Value);
                        break;
                    case "MainCircuitConfigurator.LoadFeederDefaults.LoadFeederNoOfLoadsInDuct":
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.FeederDefaultsIec.NoOfLoadsInDuct", selection.Value);
                        break;
                    case "MainCircuitConfigurator.LoadFeederDefaults.LoadFeederInstallationMethod":
                        // Shares MapInstallationMethod with the load-side key, so both get the
                        // same value translation.
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.FeederDefaultsIec.InstallationMethod", MapInstallationMethod(selection.Value));
                        break;
                    case "MainCircuitConfigurator.LoadFeederDefaults.LoadFeederIsolation":
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.FeederDefaultsIec.CableType", MapCableType(selection.Value));
                        break;
                    case "MainCircuitConfigurator.LoadFeederDefaults.InstallationAltitude":
                        yield return new KeyValuePair<string, string>("MainCircuitConfigurator.FeederDefaultsIec.InstallationAltitude", MapInstallationAltitude(selection.Value));
                        break;
                    // These two keys are dropped: the break runs without a yield, so they are
                    // absent from the migrated list.
                    case "MainCircuitConfigurator.GlobalSettings.Standard":
                    case "MainCircuitConfigurator.GlobalSettings.RatedDiversityFactor":
                        break;
                    default:
                        // Any other key, including one already in the new scheme, passes through
                        // untouched.
                        yield return selection;
                        break;
                }
            }
        }

        /// <summary>
        /// Only AC2 is translated; any other category value, or null, is returned as given.
        /// </summary>
        static string MapUtilizationCategory(string value)
        {
            if (value == "GlobalSettings.IecUtilizationCategory.AC2")
            {
                return "ElectricalSettings.UtilizationCategoriesIec.AC2";
            }

            return value;
        }

        /// <summary>
        /// Conductor and insulation codes such as "Alu.XLPE" become
        /// ElectricalSettings.CableTypesIec.AluminiumXlpe; a null value matches no constant and
        /// reaches the discard, so it comes back as null.
        /// </summary>
        static string MapCableType(string value)
        {
            return value switch
            {
                "Copper.PVC" => "ElectricalSettings.CableTypesIec.CopperPvc",
                "Copper.XLPE" => "ElectricalSettings.CableTypesIec.CopperXlpe",
                "Copper.EPR" => "ElectricalSettings.CableTypesIec.CopperEpr",
                "Alu.PVC" => "ElectricalSettings.CableTypesIec.AluminiumPvc",
                "Alu.EPR" => "ElectricalSettings.CableTypesIec.AluminiumEpr",
                "Alu.XLPE" => "ElectricalSettings.CableTypesIec.AluminiumXlpe",
                _ => value,
            };
        }

        /// <summary>
        /// Handles only methods B1, B2, C and E; any other method code is kept unchanged.
        /// </summary>
        static string MapInstallationMethod(string value)
        {
            return value switch
            {
                "GlobalSettings.IecInstallationMethod.B1" => "ElectricalSettings.InstallationMethodsIec.B1",
                "GlobalSettings.IecInstallationMethod.B2" => "ElectricalSettings.InstallationMethodsIec.B2",
                "GlobalSettings.IecInstallationMethod.C" => "ElectricalSettings.InstallationMethodsIec.C",
                "GlobalSettings.IecInstallationMethod.E" => "ElectricalSettings.InstallationMethodsIec.E",
                _ => value,
            };
        }

        /// <summary>
        /// Example: LessThan2000 becomes ElectricalSettings.InstallationAltitudesIec.1000; every
        /// other altitude value is kept.
        /// </summary>
        static string MapInstallationAltitude(string value)
        {
            if (value == "GlobalSettings.InstallationAltitude.LessThan2000")
            {
                return "ElectricalSettings.InstallationAltitudesIec.1000";
            }

            return value;
        }

        /// <summary>
        /// Both group and member names change here: ScrewTerminal becomes ScrewTypeTerminal and
        /// SpringTypeTerminal becomes SpringLoadedTerminal.
        /// </summary>
        static string MapConnectionType(string value)
        {
            return value switch
            {
                "GlobalSettings.ConnectionType.ScrewTerminal" => "ElectricalSettings.ConnectionTypeIec.ScrewTypeTerminal",
                "GlobalSettings.ConnectionType.SpringTypeTerminal" => "ElectricalSettings.ConnectionTypeIec.SpringLoadedTerminal",
                _ => value
            };
        }

        /// <summary>
        /// The three coordination values keep their member names and only move into the
        /// CoordinationTypeIec group.
        /// </summary>
        static string MapCoordinationType(string value)
        {
            return value switch
            {
                "GlobalSettings.CoordinationType.Type1" => "ElectricalSettings.CoordinationTypeIec.Type1",
                "GlobalSettings.CoordinationType.Type2" => "ElectricalSettings.CoordinationTypeIec.Type2",
                "GlobalSettings.CoordinationType.Type1And2" => "ElectricalSettings.CoordinationTypeIec.Type1And2",
                _ => value,
            };
        }

        /// <summary>
        /// The four known relay values keep their member names and move into OverloadProtectionIec.
        /// </summary>
        static string MapOverloadProtection(string value)
        {
            return value switch
            {
                "GlobalSettings.OverloadProtection.InMcb" => "ElectricalSettings.OverloadProtectionIec.InMcb",
                "GlobalSettings.OverloadProtection.ThermalOverloadRelay" => "ElectricalSettings.OverloadProtectionIec.ThermalOverloadRelay",
                "GlobalSettings.OverloadProtection.ElectronicalOverloadRelay" => "ElectricalSettings.OverloadProtectionIec.ElectronicalOverloadRelay",
                "GlobalSettings.OverloadProtection.Simocode" => "ElectricalSettings.OverloadProtectionIec.Simocode",
                _ => value,
            };
        }

        static string MapProtectionType(string value)
        {
            return value switch
            {
                "GlobalSettings.FusedProtection.Fuseless" => "ElectricalSettings.ProtectionTypeIec.Fuseless",
                "GlobalSettings.FusedProtection.Fused" => "ElectricalSettings.ProtectionTypeIec.Fused",
                _ => value,
            };
        }

        /// <summary>
        /// The five start types keep their member names and only change group.
        /// </summary>
        static string MapStartType(string value)
        {
            return value switch
            {
                "GlobalSettings.StartType.Direct" => "ElectricalSettings.StartTypeIec.Direct",
                "GlobalSettings.StartType.DirectWithSemiconductor" => "ElectricalSettings.StartTypeIec.DirectWithSemiconductor",
                "GlobalSettings.StartType.Reversing" => "ElectricalSettings.StartTypeIec.Reversing",
                "GlobalSettings.StartType.ReversingWithSemiconductor" => "ElectricalSettings.StartTypeIec.ReversingWithSemiconductor",
                "GlobalSettings.StartType.StarDelta" => "ElectricalSettings.StartTypeIec.StarDelta",
                _ => value,
            };
        }

        /// <summary>
        /// Takes a bare number string: "400" becomes
        /// ElectricalSettings.MainCircuitVoltagesIec.Ac400, while an unlisted voltage such as "230"
        /// or a padded " 400" stays as stored.
        /// </summary>
        static string MapNominalVoltage(string value)
        {
            return value switch
            {
                "400" => "ElectricalSettings.MainCircuitVoltagesIec.Ac400",
                "500" => "ElectricalSettings.MainCircuitVoltagesIec.Ac500",
                "690" => "ElectricalSettings.MainCircuitVoltagesIec.Ac690",
                _ => value,
            };
        }

        /// <summary>
        /// Only Tns and Tnc are translated.
        /// </summary>
        static string MapSystemConfiguration(string value)
        {
            return value switch
            {
                "GlobalSettings.SystemConfiguration.Tns" => "ElectricalSettings.SystemConfigurationsIec.Tns",
                "GlobalSettings.SystemConfiguration.Tnc" => "ElectricalSettings.SystemConfigurationsIec.Tnc",
                _ => value,
            };
        }

        /// <summary>
        /// Comparison is case sensitive: "AC" becomes
        /// ElectricalSettings.ControlCircuitVoltageTypesIec.Ac, but "ac" is returned unchanged.
        /// </summary>
        static string MapControlCircuitVoltage(string value)
        {
            return value switch
            {
                "AC" => "ElectricalSettings.ControlCircuitVoltageTypesIec.Ac",
                "DC" => "ElectricalSettings.ControlCircuitVoltageTypesIec.Dc",
                _ => value,
            };
        }
    }
}
