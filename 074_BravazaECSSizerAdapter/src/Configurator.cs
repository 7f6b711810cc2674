/*
 * Forwards every IConfigurator member to an instance created from the configuration plugin
 * assembly, which PluginManager loads from the BravazaEngine folder next to the executing
 * assembly. Both constructors find the plugin type the same way and differ only in the constructor
 * arguments they pass on. No member adds logic beyond the call it forwards.
 */
using System.Globalization;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;

namespace Bravaza.ECS.SizerAdapter;

public class Configurator : IConfigurator
{
    /// <summary>
    /// Set once by a constructor and never replaced, so every property and method, Dispose
    /// included, goes straight to this instance.
    /// </summary>
    private readonly IConfigurator _instance;

    public Configurator()
    {
        // LoadAssembly builds a new PluginLoadContext on every call, so each construction loads
        // the plugin into its own fresh context; load failures surface as PluginLoadException.
        var type = PluginManager<IConfigurator>.LoadPluginType(Path.Join("BravazaEngine", "Bravaza.ECS.ConfigurationPlugin.dll"));
        _instance = (IConfigurator) Activator.CreateInstance(type)
                  ?? throw new InvalidOperationException("Can not create ConfigurationPlugin");
    }

    public Configurator(ISizerLogging logger, IDictionary<string, bool> featureToggle)
    {
        var type = PluginManager<IConfigurator>.LoadPluginType(Path.Join("BravazaEngine", "Bravaza.ECS.ConfigurationPlugin.dll"));
        // Activator picks the plugin constructor whose parameters match logger and featureToggle,
        // so the plugin type needs such a constructor or this call throws.
        _instance = (IConfigurator) Activator.CreateInstance(type, logger, featureToggle)
                    ?? throw new InvalidOperationException("Can not create ConfigurationPlugin");
    }

    public void Dispose()
    {
        _instance.Dispose();
    }

    public int CacheLimit
    {
        get => _instance.CacheLimit;
        // The setter writes through, so the value is stored only in the plugin.
        set => _instance.CacheLimit = value;
    }

    public ISizerLogging Logger => _instance.Logger;

    public IDictionary<string, bool> FeatureToggles => _instance.FeatureToggles;

    public IConfiguration ChangeConfiguration(IOrderNumbers orderNumbers, IConfigContext configContext, CultureInfo cultureInfo, IOption affectedOption,
        IOptionValue changedValue, CancellationToken cancellationToken)
    {
        return _instance.ChangeConfiguration(orderNumbers, configContext, cultureInfo, affectedOption, changedValue, cancellationToken);
    }

    public IConfiguration GetConfiguration(IOrderNumbers orderNumbers, IConfigContext configContext, CultureInfo cultureInfo, CancellationToken cancellationToken)
    {
        return _instance.GetConfiguration(orderNumbers, configContext, cultureInfo, cancellationToken);
    }

    public IConfigurationStatus GetStatus(IOrderNumbers orderNumbers, IConfigContext configContext, CultureInfo cultureInfo, CancellationToken cancellationToken)
    {
        return _instance.GetStatus(orderNumbers, configContext, cultureInfo, cancellationToken);
    }

    public IConfiguration StartConfiguration(IOrderNumbers orderNumbers, IConfigContext configContext, CultureInfo cultureInfo, CancellationToken cancellationToken)
    {
        return _instance.StartConfiguration(orderNumbers, configContext, cultureInfo, cancellationToken);
    }
}
