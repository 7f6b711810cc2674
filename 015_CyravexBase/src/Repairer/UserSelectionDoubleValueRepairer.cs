/*
 * Finds devices whose UserSelections text stores decimal values in German format and prepares a
 * rewrite of those values in invariant format. Subclasses name which device product types and
 * which selection keys to inspect. Scanning changes nothing: MustRepairSolutionGraph returns null
 * when no device needs repair, or a single action that rewrites every affected device when the
 * caller invokes it.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Cyravex.Base.Repairer;

public abstract class UserSelectionDoubleValueRepairer
{
    public abstract List<string> ConfiguratorDeviceTypesToConvert { get; }
    public abstract List<string> FieldsToConvert { get; }

    public Action MustRepairSolutionGraph(ISolutionGraph graph, string fileVersion)
    {
        ArgumentNullException.ThrowIfNull(graph);

        // Only devices whose ProductType appears in ConfiguratorDeviceTypesToConvert are scanned.
        var devices = graph.GetIdentifiables<Device>().Where((Device device) => ConfiguratorDeviceTypesToConvert.Contains(device.ProductType));

        var repairActions = GetRepairActions(devices);
        // Null tells the caller that no repair is needed.
        if (!repairActions.Any()) return null;

        return new Action(() => { repairActions.ForEach(action => action.Invoke()); });
    }

    private List<Action> GetRepairActions(IEnumerable<Device> devices)
    {
        var repairActions = new List<Action>();

        foreach (var distanceCalculator in devices)
        {
            // Devices without a UserSelections property are skipped before any parsing.
            if (distanceCalculator.GetProperty("UserSelections") is null) continue;

            var userSelectionsPairs = UserSelectionPersistenceHelper.GetUserSelections(distanceCalculator, null).ToList();

            if (!userSelectionsPairs.Any(IsFaultyDoubleOption))
                continue;

            // Each foreach iteration has its own loop variable, so every action targets its own
            // device. The selection pairs read during the scan are the ones written back.
            repairActions.Add(new Action(() => { ConvertDoubleValuesToInvariantCulture(distanceCalculator, userSelectionsPairs); }));
        }

        return repairActions;
    }

    private void ConvertDoubleValuesToInvariantCulture(Device distanceCalculator, IEnumerable<KeyValuePair<string, string>> userSelectionsPairs)
    {
        string userSelections = UserSelectionPersistenceHelper.GetFormattedUserSelections(userSelectionsPairs.Select(ConvertFaultyDoubleOptionsToInvariantCulture));
        distanceCalculator.SetProperty("UserSelections", userSelections);
    }

    private KeyValuePair<string, string> ConvertFaultyDoubleOptionsToInvariantCulture(KeyValuePair<string, string> pair)
    {
        if (IsFaultyDoubleOption(pair))
            pair = new(pair.Key, TryConvertToInvariantCulture(pair.Value, CultureInfo.CreateSpecificCulture("de")));

        return pair;
    }

    private bool IsFaultyDoubleOption(KeyValuePair<string, string> pair)
    {
        return IsFaultyOptionStructureName(pair) && !IsInInvariantCulture(pair.Value);
    }

    private bool IsFaultyOptionStructureName(KeyValuePair<string, string> pair)
    {
        // Keys match by substring, so a key only has to contain one of the configured field names.
        return FieldsToConvert.Any(field => pair.Key.Contains(field));
    }

    /// <summary>
    /// Values made only of digits, or starting with digits followed by '.', count as already
    /// invariant. For example, "12" and "12.5" pass, while "12,5" does not.
    /// </summary>
    private static bool IsInInvariantCulture(string value) => Regex.Match(value, @"^\d+\.|^\d+$").Success;

    private static string TryConvertToInvariantCulture(string value, IFormatProvider oldFormat)
    {
        if (!double.TryParse(value, NumberStyles.Any, oldFormat, out var doubleValue))
            return value;

        // An empty culture name gives the invariant culture.
        return doubleValue.ToString(new CultureInfo(""));
    }
}
