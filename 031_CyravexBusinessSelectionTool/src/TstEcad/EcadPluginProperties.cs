/*
 * Maps each key to a list of export properties paired with their unit-tagged values. It starts
 * empty.
 */
using Cyravex.Shared.TstEcad;
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.TstEcad;

public class EcadPluginProperties
{
    public Dictionary<string, List<(EcadExportProperty Property, ValueWithUnit Value)>> Properties { get; set; } = new();
}
