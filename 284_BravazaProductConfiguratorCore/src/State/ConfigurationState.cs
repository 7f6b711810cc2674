namespace Bravaza.ProductConfigurator.Core.State;

/// <summary>
/// The state of a configuration: the configured object with its attributes as the rules left them.
/// </summary>
public sealed class ConfigurationState
{
    public ConfigurationObject RootObject { get; init; } = new();
}

public sealed class ConfigurationObject
{
    public string Id { get; init; } = "";

    public IList<ConfigurationAttribute> Attributes { get; init; } = new List<ConfigurationAttribute>();
}

/// <summary>
/// A property of an attribute or value taken from the model (for example Control, ViewLevel, InfoFile).
/// </summary>
public sealed class ConfigurationProperty
{
    public object? Value { get; init; }
}

public sealed class ConfigurationAttribute
{
    public string Id { get; init; } = "";

    public IList<ConfigurationValue> Values { get; init; } = new List<ConfigurationValue>();

    public IDictionary<string, ConfigurationProperty>? Properties { get; init; }

    public IList<string>? Groups { get; init; }

    /// <summary>True while at least one value may be chosen (or the attribute takes free input).</summary>
    public bool IsAllowed { get; internal set; } = true;

    public bool IsReadOnly { get; init; }

    public bool IsActive { get; internal set; } = true;

    public bool IsVisible { get; internal set; } = true;

    public bool IsLanguageDependent { get; init; }

    /// <summary>Takes free input instead of a choice among its values.</summary>
    public bool IsEditable { get; init; }
}

public sealed class ConfigurationValue
{
    public object? Value { get; init; }

    public string? Image { get; init; }

    public bool IsActive { get; internal set; } = true;

    public bool IsSelected { get; internal set; }

    public IDictionary<string, ConfigurationProperty>? Properties { get; init; }
}
