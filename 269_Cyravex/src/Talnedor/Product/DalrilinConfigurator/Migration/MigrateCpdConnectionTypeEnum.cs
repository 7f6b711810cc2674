/*
 * Renames the connection-type values stored in a solution's electrical environment user selections
 * to their newer enum names, for files saved before version 2021.9. The action that
 * GetRepairAction returns first runs the MigrateCpdDefaults repair and then Repair, so Repair
 * reads the selections as that migration left them. Repair parses the stored selections and
 * streams them through MigrateUserSelections, which sends the values of two connection-type keys
 * through MapConnectionType. It then writes the formatted result back under the same key.
 */
using System;
using System.Collections.Generic;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Migration
{
    internal class MigrateCpdConnectionTypeEnum : IOldTiaFileRepairer
    {
        private const string UserSelectionsKey = "ElectricalEnvironmentUserSelections";

        public Action GetRepairAction(ISolutionGraph graph, string fileVersion)
        {
            // Version.TryParse needs at least major.minor, so a null, bare-year or unparsable
            // version gets the empty action. "2021.09" compares as 2021.9, so "2021.8" is migrated
            // but "2021.9" is not.
            if (Version.TryParse(fileVersion, out var fileNumberVersion) && fileNumberVersion < new Version(2021, 09))
            {
                return () =>
                {
                    new MigrateCpdDefaults().GetRepairAction(graph, fileVersion)?.Invoke();

                    Repair(graph);
                };
            }

            return () => { };
        }

        private static void Repair(ISolutionGraph graph)
        {
            var solution = graph.GetSolution();

            // Solutions with no stored selections are left untouched.
            if (solution.ContainsKey(UserSelectionsKey))
            {
                var userSelections =
                    MigrateUserSelections(UserSelectionPersistenceHelper.GetUserSelections(solution, null, UserSelectionsKey));

                solution[UserSelectionsKey] = UserSelectionPersistenceHelper.GetFormattedUserSelections(userSelections);
            }
        }

        private static IEnumerable<KeyValuePair<string, string>> MigrateUserSelections(
            IEnumerable<KeyValuePair<string, string>> selections)
        {
            // The sequence is lazy: entries are produced only when GetFormattedUserSelections
            // enumerates it. Entry order and count are kept.
            foreach (var (key, value) in selections)
            {
                switch (key)
                {
                    case "MainCircuitConfigurator.FeederDefaultsIec.ConnectionType":
                        yield return new KeyValuePair<string, string>(key, MapConnectionType(value));
                        break;
                    case "MainCircuitConfigurator.FeederDefaultsUl.ConnectionType":
                        yield return new KeyValuePair<string, string>(key, MapConnectionType(value));
                        break;
                    default:
                        yield return new KeyValuePair<string, string>(key, value);
                        break;
                }
            }
        }

        private static string MapConnectionType(string value)
        {
            // Unknown or already renamed values pass through unchanged, so mapping twice gives the
            // same result. Example: "GlobalSettings.ConnectionType.SpringTypeTerminal" becomes
            // "ElectricalSettings.ConnectionTypeIec.SpringLoadedTerminal".
            return value switch
            {
                "GlobalSettings.ConnectionType.ScrewTerminal" or "ElectricalSettings.ConnectionTypeIec.ScrewTerminal" =>
                    "ElectricalSettings.ConnectionTypeIec.ScrewTypeTerminal",
                "GlobalSettings.ConnectionType.SpringTypeTerminal" or "ElectricalSettings.ConnectionTypeIec.SpringTypeTerminal" =>
                    "ElectricalSettings.ConnectionTypeIec.SpringLoadedTerminal",
                "ElectricalSettings.ConnectionTypesUl.ScrewTerminal" =>
                    "ElectricalSettings.ConnectionTypesUl.ScrewTypeTerminal",
                "ElectricalSettings.ConnectionTypesUl.SpringTypeTerminal" =>
                    "ElectricalSettings.ConnectionTypesUl.SpringLoadedTerminal",
                _ => value
            };
        }
    }
}
