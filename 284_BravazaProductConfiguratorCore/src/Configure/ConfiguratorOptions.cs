namespace Bravaza.ProductConfigurator.Core.Configure;

/// <summary>
/// Settings of the engine (section ConfiguratorOptions of configurator.json).
/// </summary>
public sealed class ConfiguratorOptions
{
    /// <summary>The model file (JSON); a relative path is taken from the engine's directory.</summary>
    public string? ModelPath { get; set; }
}

/// <summary>
/// What to configure: the object of the model and the language of the texts.
/// </summary>
public sealed class ConfigurationOptions
{
    public string? ObjectId { get; init; }

    public string? LocaleId { get; init; }
}
