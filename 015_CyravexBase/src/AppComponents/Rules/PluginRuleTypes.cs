/*
 * Defines an identifiable type that Newtonsoft.Json can rebuild from its string id, and string
 * constants naming rule result states.
 */
using Cyravex.Business.SelectionTool.Model;
using Newtonsoft.Json;

namespace Cyravex.Base.AppComponents.Rules;

public class ModuleIdentifiable : Identifiable
{
    /// <summary>
    /// Newtonsoft.Json uses this constructor when deserializing and passes the stored id on to the
    /// base class.
    /// </summary>
    [JsonConstructor]
    public ModuleIdentifiable(string id) : base(id) { }
}

public class PluginRuleTypes
{
    public const string UnobtrusiveError = "UnobtrusiveError";
    public const string CalculationError = "CalculationError";
    public const string Inconclusive = "Inconclusive";
    public const string Unknown = "Unknown";
    public const string Pending = "Pending";
}
