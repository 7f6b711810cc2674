using System.Globalization;
using System.Text.Json;
using Bravaza.ProductConfigurator.Core.State;
using Bravaza.ProductConfigurator.Formulas;
using Microsoft.Extensions.Logging;

namespace Bravaza.ProductConfigurator.Core.Configure;

/// <summary>
/// One configuration of a model object: selections are set through SetValueSelected, after which
/// the object's rules are applied again in model order; State shows the result.
/// </summary>
public sealed class Configuration : IDisposable
{
    private readonly Dictionary<string, Dictionary<string, string>> _translations;
    private readonly ILogger? _logger;
    private readonly List<(ConfigurationAttribute Attribute, AttributeDefinition Definition, List<Formula?> Conditions)> _rules = [];
    private readonly Dictionary<string, Formula> _formulas = [];
    private bool _disposed;

    internal Configuration(ObjectDefinition definition, Dictionary<string, Dictionary<string, string>> translations, ILogger? logger)
    {
        _translations = translations;
        _logger = logger;
        var root = new ConfigurationObject { Id = definition.Id };
        foreach (var a in definition.Attributes)
        {
            var attribute = new ConfigurationAttribute
            {
                Id = a.Id,
                Groups = a.Groups,
                Properties = ToProperties(a.Properties),
                IsEditable = a.Editable,
                IsReadOnly = a.ReadOnly,
                IsLanguageDependent = a.LanguageDependent,
                Values = a.Values.Select(v => new ConfigurationValue { Value = ToObject(v.Value), Image = v.Image, Properties = ToProperties(v.Properties) }).ToList(),
            };
            root.Attributes.Add(attribute);
            _rules.Add((attribute, a, a.Values.Select(v => Parse(v.Condition)).ToList()));
        }
        State = new ConfigurationState { RootObject = root };
        Evaluate();
    }

    public ConfigurationState State { get; }

    /// <summary>
    /// Selects (or deselects) a value of an attribute and applies the rules. A value that is a JSON
    /// array of {"attribute", "value"} pairs sets each named attribute instead, creating hidden
    /// input attributes for names the model does not hold, so rules can read the caller's context.
    /// Returns false for an attribute that is neither in the model nor given that way.
    /// </summary>
    public bool SetValueSelected(string attributeId, string value, bool selected)
    {
        ObjectDisposedException.ThrowIf(_disposed, this);
        bool result;
        if (TryReadPairs(value, out var pairs))
        {
            foreach (var (id, pairValue) in pairs)
            {
                if (Find(id) == null)
                {
                    State.RootObject.Attributes.Add(new ConfigurationAttribute { Id = id, IsEditable = true });
                }
                Select(Find(id)!, pairValue, true);
            }
            result = true;
        }
        else
        {
            var attribute = Find(attributeId);
            result = attribute != null && Select(attribute, value, selected);
        }
        _logger?.LogDebug("set {Attribute} = {Value} ({Selected}): {Result}", attributeId, value, selected, result);
        Evaluate();
        return result;
    }

    /// <summary>The text for key in the language (full name first, then its first two letters); the key itself if none.</summary>
    public string GetTranslationForLanguage(string key, string lang)
    {
        if (key == null)
        {
            return "";
        }
        foreach (var name in new[] { lang ?? "", (lang ?? "").Length > 2 ? lang![..2] : "" })
        {
            if (_translations.TryGetValue(name.ToLowerInvariant(), out var texts) && texts.TryGetValue(key, out var text))
            {
                return text;
            }
        }
        return key;
    }

    /// <summary>A value's text is looked up as "attribute.value" first, then as the value alone.</summary>
    public string GetTranslationForLanguageAndContext(string text, string lang, string context)
    {
        var withContext = GetTranslationForLanguage(context + "." + text, lang);
        return withContext != context + "." + text ? withContext : GetTranslationForLanguage(text, lang);
    }

    public void Dispose()
    {
        _disposed = true;
        _rules.Clear();
        _formulas.Clear();
    }

    private ConfigurationAttribute? Find(string id) => State.RootObject.Attributes.FirstOrDefault(x => x.Id == id);

    private static bool Select(ConfigurationAttribute attribute, string value, bool selected)
    {
        var match = attribute.Values.FirstOrDefault(x => Convert.ToString(x.Value, CultureInfo.InvariantCulture) == value);
        if (!selected)
        {
            if (match != null)
            {
                match.IsSelected = false;
            }
            return match != null;
        }
        if (match == null && !attribute.IsEditable)
        {
            return false;
        }
        foreach (var x in attribute.Values)
        {
            x.IsSelected = false;
        }
        if (match == null)
        {
            attribute.Values.Clear();
            match = new ConfigurationValue { Value = value };
            attribute.Values.Add(match);
        }
        match.IsSelected = true;
        return true;
    }

    /// <summary>Rules run in model order, so an attribute sees the values the earlier ones were given.</summary>
    private void Evaluate()
    {
        var context = new AttributeContext(this);
        foreach (var (attribute, definition, conditions) in _rules)
        {
            for (int i = 0; i < attribute.Values.Count && i < conditions.Count; i++)
            {
                attribute.Values[i].IsActive = conditions[i]?.Evaluate(context).AsBoolean() ?? true;
            }
            if (definition.Formula != null)
            {
                SelectComputed(attribute, Parse(definition.Formula)!.Evaluate(context));
            }
            else if (definition.Default != null && !attribute.Values.Any(x => x.IsSelected))
            {
                SelectComputed(attribute, Parse(definition.Default)!.Evaluate(context));
            }
            attribute.IsVisible = definition.Visible == null || Parse(definition.Visible)!.Evaluate(context).AsBoolean();
            attribute.IsAllowed = attribute.IsEditable || attribute.Values.Any(x => x.IsActive);
            attribute.IsActive = attribute.IsAllowed;
        }
    }

    private static void SelectComputed(ConfigurationAttribute attribute, FormulaVariant value)
    {
        // An empty result, or one outside the listed values, selects nothing; an attribute
        // without listed values takes the result as its value.
        var text = value.AsString();
        if (string.IsNullOrEmpty(text) || Select(attribute, text, true) || attribute.Values.Count > 0)
        {
            return;
        }
        attribute.Values.Add(new ConfigurationValue { Value = text, IsSelected = true });
    }

    private Formula? Parse(string? text)
    {
        if (text == null)
        {
            return null;
        }
        if (!_formulas.TryGetValue(text, out var formula))
        {
            formula = Formula.Parse(text);
            _formulas[text] = formula;
        }
        return formula;
    }

    private static bool TryReadPairs(string value, out List<(string, string)> pairs)
    {
        pairs = [];
        if (value == null || !value.TrimStart().StartsWith('['))
        {
            return false;
        }
        try
        {
            foreach (var item in JsonSerializer.Deserialize<List<Dictionary<string, string>>>(value) ?? [])
            {
                if (!item.TryGetValue("attribute", out var id) || !item.TryGetValue("value", out var v))
                {
                    return false;
                }
                pairs.Add((id, v));
            }
            return true;
        }
        catch (JsonException)
        {
            return false;
        }
    }

    private static IDictionary<string, ConfigurationProperty>? ToProperties(Dictionary<string, JsonElement>? properties) =>
        properties?.ToDictionary(x => x.Key, x => new ConfigurationProperty { Value = ToObject(x.Value) });

    private static object? ToObject(JsonElement element) => element.ValueKind switch
    {
        JsonValueKind.String => element.GetString(),
        JsonValueKind.Number => element.GetDouble(),
        JsonValueKind.True => true,
        JsonValueKind.False => false,
        JsonValueKind.Undefined or JsonValueKind.Null => null,
        _ => element.GetRawText()
    };

    /// <summary>Formula variables are the attributes' selected values (text); unselected ones are null.</summary>
    private sealed class AttributeContext(Configuration configuration) : IFormulaContext
    {
        public FormulaVariant CallFunction(string functionName, IReadOnlyList<IFormulaNode> args, IFormulaContext context) => (string?)null;

        public FormulaVariant GetVariableValue(string identifier, IFormulaContext context) =>
            Convert.ToString(configuration.Find(identifier)?.Values.FirstOrDefault(x => x.IsSelected)?.Value, CultureInfo.InvariantCulture);

        public IReadOnlyList<FormulaVariant> Stack { get; set; } = [];
    }
}
