/*
 * Builds an EquipmentIdentifier for one identifiable from four parts. Label and sub-label are read
 * straight from the identifiable's own properties. Unit and location are resolved indirectly: the
 * identifiable's property holds a key that is looked up in a JSON list of EquipmentTag entries
 * stored on the solution, and the matching tag's Identifier is used. Any missing key, null value
 * or unmatched entry yields string.Empty rather than null, so the constructor receives non-null
 * strings for all four parts.
 */
using System.Text.Json;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Helper;

public static class EquipmentIdentifierHelper
{
    public static EquipmentIdentifier EquipmentIdentifierFor(Identifiable identifiable, ISolutionGraph solutionGraph)
    {
        Solution solution = solutionGraph.GetSolution();

        string equipmentUnit = EquipmentIdentifierResolved(identifiable, solution, "EquipmentIdentifierUnits", "EquipmentUnit");
        string equipmentIdentifierLocations = EquipmentIdentifierResolved(identifiable, solution, "EquipmentIdentifierLocations", "EquipmentLocation");
        string equipmentLabel = EquipmentIdentifierProperty("EquipmentLabel", identifiable);
        string equipmentSubLabel = EquipmentIdentifierProperty("EquipmentSubLabel", identifiable);

        var equipmentIdentifier = new EquipmentIdentifier(equipmentUnit,
                                                          equipmentIdentifierLocations,
                                                          equipmentLabel,
                                                          equipmentSubLabel);
        return equipmentIdentifier;
    }

    /// <summary>
    /// Maps the identifiable's reference to display text through the solution-level tag list; for
    /// example, an "EquipmentUnit" value of "g1" and a tag whose Guid is "g1" and Identifier is
    /// "U1" give "U1".
    /// </summary>
    private static string EquipmentIdentifierResolved(Identifiable identifiable, Solution solution, string equipmentIdentifierListName, string equipmentIdentifierPropertyName)
    {
        // Without the list on the solution there is nothing to resolve against, so the
        // identifiable's property is not even read.
        if (!solution.ContainsKey(equipmentIdentifierListName))
        {
            return string.Empty;
        }

        string equipmentIdentifierProperty = EquipmentIdentifierProperty(equipmentIdentifierPropertyName, identifiable);

        string? equipmentIdentifiers = solution.GetProperty(equipmentIdentifierListName)?.ToString();

        if (equipmentIdentifiers == null)
        {
            return string.Empty;
        }

        // Deserialize throws a JsonException on malformed text, and may return null, which the
        // null-conditional below absorbs. If several tags share a Guid, the first one wins.
        List<EquipmentTag>? equipmentUnitTagList = JsonSerializer.Deserialize<List<EquipmentTag>>(equipmentIdentifiers);
        string? dynamicEquipmentIdentifier = equipmentUnitTagList?.Where(x => x.Guid == equipmentIdentifierProperty).Select(x => x.Identifier).FirstOrDefault();
        // A matched tag with an empty or null Identifier is treated the same as no match.
        if (!string.IsNullOrEmpty(dynamicEquipmentIdentifier))
        {
            return dynamicEquipmentIdentifier;
        }

        return string.Empty;
    }

    /// <summary>
    /// Checks the key exists before reading, and folds a null or empty value into string.Empty.
    /// </summary>
    private static string EquipmentIdentifierProperty(string key, Identifiable identifiable)
    {
        if (!identifiable.Properties.ContainsKey(key))
        {
            return string.Empty;
        }

        string? value = identifiable.GetProperty(key)?.ToString();
        if (string.IsNullOrEmpty(value))
        {
            return string.Empty;
        }

        return value;
    }
}
