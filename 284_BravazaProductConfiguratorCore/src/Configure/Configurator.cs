using System.Text.Json;
using Microsoft.Extensions.Logging;

namespace Bravaza.ProductConfigurator.Core.Configure;

/// <summary>
/// Builds the engine from its options and an optional logger.
/// </summary>
public sealed class ConfiguratorBuilder
{
    private ILogger? _logger;
    private ConfiguratorOptions? _options;

    public ConfiguratorBuilder WithLogger(ILogger logger)
    {
        _logger = logger;
        return this;
    }

    public ConfiguratorBuilder WithConfiguratorOptions(ConfiguratorOptions? options)
    {
        _options = options;
        return this;
    }

    /// <summary>The model is read here, once; a missing model file throws.</summary>
    public Configurator Build()
    {
        var path = _options?.ModelPath ?? throw new InvalidOperationException("ConfiguratorOptions.ModelPath is not set");
        if (!Path.IsPathRooted(path))
        {
            path = Path.Combine(Path.GetDirectoryName(typeof(Configurator).Assembly.Location) ?? AppContext.BaseDirectory, path);
        }
        var model = JsonSerializer.Deserialize<Model>(File.ReadAllText(path)) ?? throw new InvalidDataException("empty model: " + path);
        return new Configurator(model, _logger);
    }
}

/// <summary>
/// The engine: holds the model (objects, their attributes and rules, translations) and creates a
/// configuration of one object on request. Shared by all callers; configurations are independent.
/// </summary>
public sealed class Configurator
{
    private readonly Model _model;
    private readonly ILogger? _logger;

    internal Configurator(Model model, ILogger? logger)
    {
        _model = model;
        _logger = logger;
    }

    /// <summary>Unknown object ids throw; the new configuration has its rules already applied.</summary>
    public Configuration CreateConfiguration(ConfigurationOptions options)
    {
        var definition = _model.Objects.FirstOrDefault(x => x.Id == options.ObjectId)
            ?? throw new KeyNotFoundException("configuration object not found: " + options.ObjectId);
        _logger?.LogDebug("create configuration {ObjectId} ({LocaleId})", options.ObjectId, options.LocaleId);
        return new Configuration(definition, _model.Translations, _logger);
    }
}

/// <summary>The model file: configuration objects and texts per language.</summary>
internal sealed class Model
{
    public List<ObjectDefinition> Objects { get; set; } = [];

    public Dictionary<string, Dictionary<string, string>> Translations { get; set; } = [];
}

internal sealed class ObjectDefinition
{
    public string Id { get; set; } = "";

    public List<AttributeDefinition> Attributes { get; set; } = [];
}

/// <summary>
/// An attribute and its rules, all formulas over the selected values of other attributes:
/// Formula computes the value, Default proposes one while nothing is selected, Visible shows or
/// hides it, and each value's Condition decides whether it may be chosen.
/// </summary>
internal sealed class AttributeDefinition
{
    public string Id { get; set; } = "";

    public List<string>? Groups { get; set; }

    public Dictionary<string, JsonElement>? Properties { get; set; }

    public bool Editable { get; set; }

    public bool ReadOnly { get; set; }

    public bool LanguageDependent { get; set; }

    public string? Formula { get; set; }

    public string? Default { get; set; }

    public string? Visible { get; set; }

    public List<ValueDefinition> Values { get; set; } = [];
}

internal sealed class ValueDefinition
{
    public JsonElement Value { get; set; }

    public string? Image { get; set; }

    public string? Condition { get; set; }

    public Dictionary<string, JsonElement>? Properties { get; set; }
}
