using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Text;
using System.Threading;
using Microsoft.Extensions.Logging;
using Bravaza.ECS.ConfigurationPlugin.Helpers;
using Bravaza.ProductConfigurator.Core.Configure;
using Serilog;
using Serilog.Events;
using Serilog.Extensions.Logging;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using System;
using System.Text.Json;
using AppSettings = Bravaza.ECS.ConfigurationPlugin.Helpers.AppSettings;
using IConfiguration = Siemens.Sizer.ConfigurationEngineInterface.IConfiguration;
using Option = Siemens.Sizer.ConfigurationEngineInterface.Implementation.Option;
using OptionValue = Siemens.Sizer.ConfigurationEngineInterface.Implementation.OptionValue;

namespace Bravaza.ECS.ConfigurationPlugin;

/// <summary>
///     Sizer configurator plugin supporting configuration of Bravaza-<see cref="Configuration">Configurations</see>.
/// </summary>
public class Configurator : IConfigurator, IDisposable
{
#region Internal

    private const string _defaultLanguage = "en-US";
    private const string _logFileName = "log.txt";
    private const string _logPrefix = "BravazaEngine";
    private static readonly ResourceManager _strings = new(typeof(strings));
    private static readonly object _initLock = new();

    /// <summary>
    /// One engine configurator is shared by every plugin instance. It is built lazily, once, and
    /// the static constructor starts building it early so the first request does not pay the full
    /// start-up cost.
    /// </summary>
    private static readonly Lazy<Bravaza.ProductConfigurator.Core.Configure.Configurator> _configurator =
        new(InitializeConfigurator);

    /// <summary>
    /// The resolver maps series to configuration objects through the settings. It is built on first
    /// use, which is also the only point where the debugger can be launched.
    /// </summary>
    private static readonly Lazy<ConfigurationObjectResolver> _cfgObjectResolver = new(InitializeObjectResolver);

    /// <summary>
    /// Caching stays on unless the settings explicitly turn it off. It also stays on when no
    /// settings could be loaded. The value is read once per process.
    /// </summary>
    private static readonly bool _enableCache = AppSettings.LoadConfiguration()
        ?.SizerAdapterOptions.EnableCache
        ?? true;

    private readonly ConfigurationCache _cache;
    private Siemens.Sizer.Logging.Interfaces.ISizerLogger _log;

    private static ConfigurationObjectResolver InitializeObjectResolver()
    {
        var settings = AppSettings.LoadConfiguration();
        // When debugging is enabled, the debugger is launched during the first lookup of a
        // configuration object, not when the plugin loads.
        if (settings?.SizerAdapterOptions.EnableDebugging ?? false) Debugger.Launch();

        return new ConfigurationObjectResolver(settings.CreateSeriesToCfgObjectMap());
    }

    private static Bravaza.ProductConfigurator.Core.Configure.Configurator InitializeConfigurator()
    {
        var settings = AppSettings.LoadConfiguration();
        var BasePath = AppSettings.GetBaseDirectory();
        // With logging enabled, engine output goes at Verbose level to log.txt in the base
        // directory. Without it, the engine is built with no logger.
        if (settings?.SizerAdapterOptions.EnableLogging == true)
        {
            ILogger<Configurator> logger = new SerilogLoggerFactory(
                    new LoggerConfiguration()
                        .MinimumLevel.Verbose()
                        .WriteTo.File(Path.Join(BasePath, _logFileName), LogEventLevel.Verbose)
                        .CreateLogger())
                .CreateLogger<Configurator>();

            return new ConfiguratorBuilder()
                .WithLogger(logger)
                .WithConfiguratorOptions(settings.ConfiguratorOptions)
                .Build();
        }

        return new ConfiguratorBuilder()
            .WithConfiguratorOptions(settings.ConfiguratorOptions)
            .Build();
    }

#endregion

#region Constructors

    /// <summary>
    ///     Initializes a new instance of the <see cref="Configurator" /> class.
    /// </summary>
    public Configurator() : this(ConfigurationCache.Shared)
    {
    }

    /// <summary>
    ///     Initializes a new instance of the <see cref="Configurator" /> class.
    /// </summary>
    /// <param name="logger">The logger.</param>
    /// <param name="featureToggle">The feature toggle dictionary.</param>
    public Configurator(Siemens.Sizer.Logging.Interfaces.ISizerLogging? logger,
        IDictionary<string, bool> featureToggle)
        : this(ConfigurationCache.Shared)
    {
        Logger = logger;
        FeatureToggles = featureToggle;
    }

    /// <summary>
    /// Runs once per process, before the first instance is created. Under the acceptance test
    /// binaries the configurator is built synchronously, so tests see a finished engine. Everywhere
    /// else it is warmed on a background thread.
    /// </summary>
    static Configurator()
    {
        if (AppDomain.CurrentDomain.BaseDirectory.Contains("ConfigurationEngineAcceptanceTest\\bin\\"))
        {
            _ = _configurator.Value;
            return;
        }

        // Concurrent access to the Lazy value is thread-safe by default. A request that arrives
        // while this thread is still building the configurator waits for the same instance instead
        // of building a second one.
        var initConfigurator = new Thread(() => { _ = _configurator.Value; })
        {
            // As a background thread it cannot keep the host process alive if the process shuts
            // down during initialization.
            IsBackground = true
        };
        initConfigurator.Start();
    }

#endregion

    internal Configurator(ConfigurationCache cache)
    {
        // A null cache gets a private cache with limit 32 instead of the shared one.
        _cache = cache ?? new ConfigurationCache(32);
        // Both public constructors pass the shared cache. Disabling it therefore affects every
        // Configurator instance that uses it.
        if (!_enableCache) _cache.Disable();
    }

#region Properties

    /// <summary>
    ///     Gets or sets the limit for MRU (most recently used) cache of configurations.
    ///     Set to 0 to disable caching.
    /// </summary>
    public int CacheLimit
    {
        get => _cache.Size;
        set => _cache.Size = value;
    }

    /// <summary>
    ///     Gets or sets the logger used by this plugin.
    /// </summary>
    public Siemens.Sizer.Logging.Interfaces.ISizerLogging? Logger { get; set; }

    /// <summary>
    ///     Gets or sets the feature toggle dictionary, which may set feature toggles that are requested with context
    ///     attributes "ECSI_FT_" + feature name (set by adapter).
    /// </summary>
    public IDictionary<string, bool>? FeatureToggles { get; }

    /// <summary>
    /// The logger is resolved on first use and then kept. Assigning Logger after that does not
    /// change the prefixed logger already in use.
    /// </summary>
    private Siemens.Sizer.Logging.Interfaces.ISizerLogger? Log => _log ??= Logger?.GetLogger(_logPrefix);

#endregion

#region Implementation of IConfigurator

    /// <summary>
    ///     Clear the cache.
    /// </summary>
    public void ClearCache()
    {
        _cache.Clear();
    }

#endregion

#region Errors

    /// <summary>
    ///     Generate a configuration error.
    /// </summary>
    /// <param name="internalResultMessage">The message to be sent as status message.</param>
    /// <param name="cultureInfo">The culture info.</param>
    /// <param name="canceled">True if cancellation was requested.</param>
    /// <param name="message">The string key to a custom string resource, or null to use the default internal error.</param>
    /// <returns>The generated error.</returns>
    private Configuration MakeError(string internalResultMessage,
        CultureInfo cultureInfo, bool canceled = false, string? message = null)
    {
        // All resource lookups are serialized on the shared ResourceManager. A cancellation error
        // always uses the cancellation text and ignores the message key.
        lock (_strings)
        {
            if (canceled)
                return cultureInfo == null
                    ? Configuration.NewError(_strings.GetString("CancelationRequestedError", new CultureInfo(_defaultLanguage))!, internalResultMessage)
                    : Configuration.NewError(_strings.GetString("CancelationRequestedError", cultureInfo)!, internalResultMessage);
            // A null culture falls back to en-US text. A null message key selects the generic
            // internal error text.
            return cultureInfo == null
                ? Configuration.NewError(_strings.GetString(message ?? "InternalConfigurationError", new CultureInfo(_defaultLanguage)!)!, internalResultMessage)
                : Configuration.NewError(_strings.GetString(message ?? "InternalConfigurationError", cultureInfo)!, internalResultMessage);
        }
    }

    /// <summary>
    ///     Generate a status error
    /// </summary>
    /// <param name="internalResultMessage">The message to be sent as status message.</param>
    /// <param name="cultureInfo">The culture info.</param>
    /// <param name="canceled">True if cancellation was requested.</param>
    /// <param name="message">The string key to a custom string resource, or null to use the default internal error.</param>
    /// <returns>The generated error.</returns>
    private ConfigurationStatus MakeErrorStatus(string internalResultMessage,
        CultureInfo cultureInfo, bool canceled = false, string? message = null)
    {
        // Mirrors MakeError but returns a status object, for GetStatus.
        lock (_strings)
        {
            if (canceled)
                return cultureInfo == null
                    ? ConfigurationStatus.NewError(_strings.GetString("CancelationRequestedError",
                            new CultureInfo(_defaultLanguage)),
                        internalResultMessage)
                    : ConfigurationStatus.NewError(_strings.GetString("CancelationRequestedError", cultureInfo),
                        internalResultMessage);


            return cultureInfo == null
                ? ConfigurationStatus.NewError(
                    _strings.GetString(message ?? "InternalConfigurationError", new CultureInfo(_defaultLanguage)),
                    internalResultMessage)
                : ConfigurationStatus.NewError(
                    _strings.GetString(message ?? "InternalConfigurationError", cultureInfo), internalResultMessage);
        }
    }

#endregion

#region Configuration

    /// <summary>
    ///     Returns a <see cref="IConfiguration">configuration</see> by a given MLFBs for a given locale.
    ///     SetValue/ChangeConfiguration is not called after this function call!
    /// </summary>
    /// <param name="orderNumbers">
    ///     The MLFBs, <see cref="IConfigurationEngine">for more details see Order number handling</see>.
    /// </param>
    /// <param name="configContext">
    ///     The configContext, <see cref="IConfigurationEngine">for more details see Order number handling</see>.
    /// </param>
    /// <param name="cultureInfo">
    ///     The language.
    /// </param>
    /// <param name="cancel">
    ///     The CancellationToken.
    /// </param>
    /// <returns>
    ///     The new <see cref="IConfiguration">configuration</see>.
    /// </returns>
    public Siemens.Sizer.ConfigurationEngineInterface.IConfiguration StartConfiguration(IOrderNumbers orderNumbers, IConfigContext configContext,
        CultureInfo cultureInfo, CancellationToken cancel)
    {
        var stopwatch = new Stopwatch();
        stopwatch.Start();

        var funcName = "StartConfiguration (ECSI_IS_START_CONFIGURATION=1)";
        // Each public entry point logs begin and end with elapsed time. The funcName shows which
        // ECSI_IS_START_CONFIGURATION value is written to the engine.
        Log?.Trace(
            $"{_logPrefix} - {funcName} - Begin: OrderNumbers: {Helpers.Logging.ToString(orderNumbers)}, FeatureToggles: {Helpers.Logging.ToString(FeatureToggles)}, ConfigContext: {Helpers.Logging.ToString(configContext)}, CultureInfo: {cultureInfo}");

        // check article numbers
        if (orderNumbers == null)
        {
            Log?.Error($"{_logPrefix} - {funcName}: OrderNumbers is null, {StopWatchAndGetResult(stopwatch)}");
            return MakeError("order numbers are null", cultureInfo, message: "OrderNumbersIsNull");
        }

        // Both the primary and the base type order number are required. They are written as
        // ECSI_MLFB and ECSI_MLFB_BASE_TYPE.
        if (orderNumbers.PrimaryOrderNumber == null)
        {
            Log?.Error($"{_logPrefix} - {funcName}: PrimaryOrderNumber is null, {StopWatchAndGetResult(stopwatch)}");
            return MakeError("primary order number is null", cultureInfo, message: "PrimaryOrderNumberIsNull");
        }

        if (orderNumbers.BaseTypeOrderNumber == null)
        {
            Log?.Error($"{_logPrefix} - {funcName}: BaseTypeOrderNumber is null, {StopWatchAndGetResult(stopwatch)}");
            return MakeError("base type order number is null", cultureInfo, message: "BaseTypeOrderNumberIsNull");
        }

        // Check if the requested configuration is equal to the configuration stored in the cache.
        var (cachedConfiguration, internalConfiguration, cachedStatus) =
            _cache.GetInstance(orderNumbers, configContext, cultureInfo, dispose: true);

        if (cachedConfiguration == null)
        {
            // New configuration or configuration is not available in the cache (of the current Sizer.exe instance).
            Log?.Trace($"{_logPrefix} - {funcName} - Cache: miss");

            var cfgObject = _cfgObjectResolver.Value.GetCfgObject(orderNumbers, configContext);
            if (cfgObject == null)
            {
                Log?.Error($"{_logPrefix} - {funcName}: no configuration object found, {StopWatchAndGetResult(stopwatch)}");
                return MakeError("no configuration object found", cultureInfo);
            }

            var cfgLanguage = GetCfgLanguage(cultureInfo);

            var options = new ConfigurationOptions()
            {
                ObjectId = cfgObject,
                LocaleId = cfgLanguage,
            };

            // Every cache miss creates a fresh engine configuration. Cancellation is checked only
            // between steps, so a running engine call is not interrupted.
            internalConfiguration = _configurator.Value.CreateConfiguration(options);

            if (cancel.IsCancellationRequested)
            {
                Log?.Trace($"{_logPrefix} - {funcName}: operation canceled, {StopWatchAndGetResult(stopwatch)}");
                return MakeError("operation canceled", cultureInfo, true);
            }

            // Set context attributes in configurator (specified in order numbers, here only MLFB and extended MLFB data).
            WriteAttributesToConfigurator(orderNumbers, configContext, internalConfiguration, true, cancel,
                "StartConfiguration");

            if (cancel.IsCancellationRequested)
            {
                Log?.Trace($"{_logPrefix} - {funcName}: operation canceled, {StopWatchAndGetResult(stopwatch)}");
                return MakeError("operation canceled", cultureInfo, true);
            }

            // Compile the MLFBs into a Sizer configuration.
            (cachedConfiguration, cachedStatus) =
                ConfigurationBuilder.BuildConfiguration(internalConfiguration, orderNumbers, cfgLanguage, _strings);

            ((ResultStatus)cachedStatus.ResultStatus).CacheHit = false;
        }
        else
        {
            Log?.Trace($"{_logPrefix} - {funcName} - Cache: hit");
            ((ResultStatus)cachedStatus.ResultStatus).CacheHit = true;
        }

        var configuration = cachedConfiguration;

        // Put in the cache.
        _cache.PutInstance(orderNumbers, configuration.OrderNumbers, configContext, cultureInfo, null, null,
            (cachedConfiguration, internalConfiguration, cachedStatus));

        Log?.Trace(
            $"{_logPrefix} - {funcName} - End: OrderNumbers: {Helpers.Logging.ToString(configuration.OrderNumbers)}, FeatureToggles: {Helpers.Logging.ToString(FeatureToggles)}, ConfigConsequence: {Helpers.Logging.ToString(configuration.ConfigConsequence)}, Status: {configuration.ResultStatus.State}:{configuration.ResultStatus.Message}, {StopWatchAndGetResult(stopwatch)}");

        return configuration;
    }

    /// <summary>
    ///     Returns a <see cref="IConfiguration">configuration</see> from an already existing configuration.
    ///     SetValue/ChangeConfiguration is not called after this function call!
    /// </summary>
    /// <param name="orderNumbers">
    ///     The <see cref="IOrderNumbers">order numbers</see>.
    /// </param>
    /// <param name="configContext">
    ///     The context attributes.
    /// </param>
    /// <param name="cultureInfo">
    ///     The language.
    /// </param>
    /// <param name="cancel">
    ///     The CancellationToken.
    /// </param>
    /// <returns>
    ///     The <see cref="IConfiguration">configuration</see>, using an instance from cache if possible.
    /// </returns>
    public Siemens.Sizer.ConfigurationEngineInterface.IConfiguration GetConfiguration(IOrderNumbers orderNumbers, IConfigContext configContext, CultureInfo cultureInfo, CancellationToken cancel)
    {
        var stopwatch = new Stopwatch();
        stopwatch.Start();

        var funcName = "GetConfiguration (ECSI_IS_START_CONFIGURATION=0)";
        Log?.Trace(
            $"{_logPrefix} - {funcName} - Begin: OrderNumbers: {Helpers.Logging.ToString(orderNumbers)}, FeatureToggles: {Helpers.Logging.ToString(FeatureToggles)}, ConfigContext: {Helpers.Logging.ToString(configContext)}, CultureInfo: {cultureInfo}");

        // check article numbers
        if (orderNumbers == null)
        {
            Log?.Error($"{_logPrefix} - {funcName}: OrderNumbers is null, {StopWatchAndGetResult(stopwatch)}");
            return MakeError("order numbers are null", cultureInfo, message: "OrderNumbersIsNull");
        }

        if (orderNumbers.PrimaryOrderNumber == null)
        {
            Log?.Error($"{_logPrefix} - {funcName}: PrimaryOrderNumber is null, {StopWatchAndGetResult(stopwatch)}");
            return MakeError("primary order number is null", cultureInfo, message: "PrimaryOrderNumberIsNull");
        }

        if (orderNumbers.BaseTypeOrderNumber == null)
        {
            Log?.Error($"{_logPrefix} - {funcName}: BaseTypeOrderNumber is null, {StopWatchAndGetResult(stopwatch)}");
            return MakeError("base type order number is null", cultureInfo, message: "BaseTypeOrderNumberIsNull");
        }


        // Check if the requested configuration is equal to the configuration stored in the cache.
        var (cachedConfiguration, internalConfiguration, cachedStatus) =
            _cache.GetInstance(orderNumbers, configContext, cultureInfo, dispose: false);

        if (cachedConfiguration == null)
        {
            Log?.Trace($"{_logPrefix} - {funcName} - Cache: miss");

            var cfgObject = _cfgObjectResolver.Value.GetCfgObject(orderNumbers, configContext);
            if (cfgObject == null)
            {
                Log?.Error($"{_logPrefix} - {funcName}: no configuration object found, {StopWatchAndGetResult(stopwatch)}");
                return MakeError("no configuration object found", cultureInfo);
            }

            var cfgLanguage = GetCfgLanguage(cultureInfo);

            var options = new ConfigurationOptions()
            {
                ObjectId = cfgObject,
                LocaleId = cfgLanguage,
            };

            internalConfiguration = _configurator.Value.CreateConfiguration(options);

            if (cancel.IsCancellationRequested)
            {
                Log?.Trace($"{_logPrefix} - {funcName}: operation canceled, {StopWatchAndGetResult(stopwatch)}");
                internalConfiguration.Dispose();
                return MakeError("operation canceled", cultureInfo, true);
            }

            // Set context attributes in configurator (specified in order numbers, here only MLFB and extended MLFB data).
            WriteAttributesToConfigurator(orderNumbers, configContext, internalConfiguration, false, cancel,
                "GetConfiguration");

            if (cancel.IsCancellationRequested)
            {
                Log?.Trace($"{_logPrefix} - {funcName}: operation canceled, {StopWatchAndGetResult(stopwatch)}");
                internalConfiguration.Dispose();
                return MakeError("operation canceled", cultureInfo, true);
            }

            // Compile the MLFBs into a Sizer configuration.
            (cachedConfiguration, cachedStatus) =
                ConfigurationBuilder.BuildConfiguration(internalConfiguration, orderNumbers, cfgLanguage, _strings);

            _cache.PutInstance(orderNumbers, cachedConfiguration.OrderNumbers, configContext, cultureInfo, null, null,
                (cachedConfiguration, internalConfiguration, cachedStatus));

            ((ResultStatus)cachedStatus.ResultStatus).CacheHit = false;
        }
        else
        {
            Log?.Trace($"{_logPrefix} - {funcName} - Cache: hit");
            ((ResultStatus)cachedStatus.ResultStatus).CacheHit = true;
        }

        var configuration = cachedConfiguration;
        var status = cachedStatus;

        // A cached configuration whose order numbers differ from the request is accepted only when
        // its state is Modified. Any other mismatch is reported as ConfigurationInvalid.
        if (!OrderNumbersEquals.Comparer.Equals(configuration.OrderNumbers, orderNumbers)
            && !(status.ResultStatus?.State == ResultState.Modified))
        {
            // This indicates a problem while saving the configuration
            Log?.Error(
                $"{_logPrefix} - {funcName}: configuration should not change: OrderNumbers: {Helpers.Logging.ToString(configuration.OrderNumbers)}, FeatureToggles: {Helpers.Logging.ToString(FeatureToggles)}, ConfigConsequence: {Helpers.Logging.ToString(configuration.ConfigConsequence)}, {StopWatchAndGetResult(stopwatch)}");
            return MakeError("configuration should not change: OrderNumbers: " + Helpers.Logging.ToString(configuration.OrderNumbers), cultureInfo, message: "ConfigurationInvalid");
        }


        Log?.Trace(
            $"{_logPrefix} - {funcName} - End: OrderNumbers: {Helpers.Logging.ToString(configuration.OrderNumbers)}, FeatureToggles: {Helpers.Logging.ToString(FeatureToggles)}, ConfigConsequence: {Helpers.Logging.ToString(configuration.ConfigConsequence)}, Status: {configuration.ResultStatus.State}:{configuration.ResultStatus.Message}, {StopWatchAndGetResult(stopwatch)}");

        return configuration;
    }

    /// <summary>
    ///     Returns a new <see cref="IConfiguration">configuration</see> derived by a given
    ///     <see cref="OptionValue">option value</see>
    ///     from an already existing configuration.
    /// </summary>
    /// <param name="orderNumbers">
    ///     The <see cref="IOrderNumbers">order numbers</see>.
    /// </param>
    /// <param name="configContext">
    ///     The context attributes.
    /// </param>
    /// <param name="cultureInfo">
    ///     The language.
    /// </param>
    /// <param name="affectedOption">
    ///     The affected option.
    /// </param>
    /// <param name="changedValue">
    ///     The changed option value.
    /// </param>
    /// <param name="cancel">
    ///     The CancellationToken.
    /// </param>
    /// <returns>
    ///     The changed <see cref="IConfiguration">configuration</see>.
    /// </returns>
    public Siemens.Sizer.ConfigurationEngineInterface.IConfiguration ChangeConfiguration(IOrderNumbers orderNumbers, IConfigContext configContext,
        CultureInfo cultureInfo, IOption affectedOption, IOptionValue changedValue, CancellationToken cancel)
    {
        var stopwatch = new Stopwatch();
        stopwatch.Start();

        var funcName = "ChangeConfiguration (ECSI_IS_START_CONFIGURATION=0)";
        Log?.Trace(
            $"{_logPrefix} - {funcName} - Begin: OrderNumbers: {Helpers.Logging.ToString(orderNumbers)}, FeatureToggles: {Helpers.Logging.ToString(FeatureToggles)}, ConfigContext: {Helpers.Logging.ToString(configContext)}, CultureInfo: {cultureInfo}, Option: {affectedOption?.OptionId}, Value: {changedValue?.Id}");

        // check article numbers
        if (orderNumbers == null)
        {
            Log?.Error($"{_logPrefix} - {funcName}: OrderNumbers is null, {StopWatchAndGetResult(stopwatch)}");
            return MakeError("order numbers are null", cultureInfo, message: "OrderNumbersIsNull");
        }

        if (orderNumbers.PrimaryOrderNumber == null)
        {
            Log?.Error($"{_logPrefix} - {funcName}: PrimaryOrderNumber is null, {StopWatchAndGetResult(stopwatch)}");
            return MakeError("primary order number is null", cultureInfo, message: "PrimaryOrderNumberIsNull");
        }

        if (orderNumbers.BaseTypeOrderNumber == null)
        {
            Log?.Error($"{_logPrefix} - {funcName}: BaseTypeOrderNumber is null, {StopWatchAndGetResult(stopwatch)}");
            return MakeError("base type order number is null", cultureInfo, message: "BaseTypeOrderNumberIsNull");
        }


        // First, get cache entry so we can take the internal configuration object from cache
        // or create a new configuration object if it's not already in the cache.
        var (cachedConfiguration, internalConfiguration, cachedStatus) =
            _cache.TakeInstance(orderNumbers, configContext, cultureInfo, dispose: false);

        var cfgLanguage = GetCfgLanguage(cultureInfo);
        var hasCacheHit = false;

        // A hit needs both the Sizer configuration and the internal engine configuration. If
        // either is missing, a new engine configuration is built.
        if (cachedConfiguration == null || internalConfiguration == null)
        {
            // The requested configuration is not in the cache.
            // Create a new configuration.
            Log?.Trace($"{_logPrefix} - {funcName} - Cache: miss");

            var cfgObject = _cfgObjectResolver.Value.GetCfgObject(orderNumbers, configContext);
            if (cfgObject == null)
            {
                Log?.Error($"{_logPrefix} - {funcName}: no configuration object found, {StopWatchAndGetResult(stopwatch)}");
                // Every error exit after this point disposes the internal configuration, whether
                // it was taken from the cache or newly created.
                internalConfiguration?.Dispose();
                return MakeError("no configuration object found", cultureInfo);
            }

            internalConfiguration?.Dispose();

            var options = new ConfigurationOptions()
            {
                ObjectId = cfgObject,
                LocaleId = cfgLanguage,
            };

            internalConfiguration = _configurator.Value.CreateConfiguration(options);

            if (cancel.IsCancellationRequested)
            {
                Log?.Trace($"{_logPrefix} - {funcName}: operation canceled, {StopWatchAndGetResult(stopwatch)}");
                internalConfiguration.Dispose();
                return MakeError("operation canceled", cultureInfo, true);
            }

            // Set context attributes in configurator (specified in order numbers, here only MLFB and extended MLFB data).
            WriteAttributesToConfigurator(orderNumbers, configContext, internalConfiguration, false, cancel,
                "ChangeConfiguration");

            if (cancel.IsCancellationRequested)
            {
                Log?.Trace($"{_logPrefix} - {funcName}: operation canceled, {StopWatchAndGetResult(stopwatch)}");
                internalConfiguration.Dispose();
                return MakeError("operation canceled", cultureInfo, true);
            }
        }
        else
        {
            Log?.Trace($"{_logPrefix} - {funcName} - Cache: hit");
            hasCacheHit = true;
        }

        // Check option type
        if (affectedOption is not Option configOption)
        {
            Log?.Error($"{_logPrefix} - {funcName}: option type not supported, {StopWatchAndGetResult(stopwatch)}");
            internalConfiguration.Dispose();
            return MakeError("option type not supported", cultureInfo);
        }

        // Check if value is null (used by Sizer to indicate certain changes)
        if (changedValue == null)
            changedValue = new OptionValue("", "");
        if (changedValue is not OptionValue configOptionValue)
        {
            Log?.Error($"{_logPrefix} - {funcName}: value type not supported, {StopWatchAndGetResult(stopwatch)}");
            internalConfiguration.Dispose();
            return MakeError("value type not supported", cultureInfo);
        }

        // Set new configuration value.
        Log?.Trace(
            $"{_logPrefix} - {funcName}: set value {affectedOption.OptionId}: {changedValue.Id}");

        // A checkbox is always set through the value id "T". It is selected unless the id is empty
        // or equals "false" in any letter case. For example, "False" deselects and "1" selects.
        if (configOption.RenderType == RenderTypes.Checkbox)
        {
            var selected = !string.IsNullOrEmpty(changedValue.Id)
                           && changedValue.Id.ToLowerInvariant() != "false";
            internalConfiguration.SetValueSelected(affectedOption.OptionId, "T", selected);
        }
        else
        {
            // For a changeable value (free input) the entered Value is sent. Otherwise the value
            // Id is sent.
            internalConfiguration.SetValueSelected(configOption.OptionId,
                configOptionValue.Changeable ? configOptionValue.Value : configOptionValue.Id, true);
        }

        if (cancel.IsCancellationRequested)
        {
            Log?.Trace($"{_logPrefix} - {funcName}: operation canceled, {StopWatchAndGetResult(stopwatch)}");
            internalConfiguration.Dispose();
            return MakeError("operation canceled", cultureInfo, true);
        }


        // Compile the new configuration object into a Sizer configuration object.
        var (modifiedConfiguration, status) = ConfigurationBuilder.BuildConfiguration(internalConfiguration,
            orderNumbers, cfgLanguage, _strings);

        ((ResultStatus)status.ResultStatus).CacheHit = hasCacheHit;

        var configuration = modifiedConfiguration;

        _cache.PutInstance(orderNumbers, configuration.OrderNumbers, configContext, cultureInfo, null, null,
            (modifiedConfiguration, internalConfiguration, status));

        Log?.Trace(
            $"{_logPrefix} - {funcName} - End: OrderNumbers: {Helpers.Logging.ToString(configuration.OrderNumbers)}, FeatureToggles: {Helpers.Logging.ToString(FeatureToggles)}, ConfigConsequence: {Helpers.Logging.ToString(configuration.ConfigConsequence)}, Status: {configuration.ResultStatus.State}:{configuration.ResultStatus.Message}, {StopWatchAndGetResult(stopwatch)}");

        return configuration;
    }

    /// <summary>
    ///     Returns a <see cref="IConfiguration">Configuration Status</see> object.
    /// </summary>
    /// <param name="orderNumbers">
    ///     The <see cref="IOrderNumbers">order numbers</see>.
    /// </param>
    /// <param name="configContext">
    ///     The ConfigurationContect
    /// </param>
    /// <param name="cultureInfo">
    ///     The language.
    /// </param>
    /// <param name="cancel">
    ///     The CancellationToken.
    /// </param>
    /// <returns>
    ///     The <see cref="IConfiguration">configuration status</see>.
    /// </returns>
    public Siemens.Sizer.ConfigurationEngineInterface.IConfigurationStatus GetStatus(IOrderNumbers orderNumbers, IConfigContext configContext, CultureInfo cultureInfo,
        CancellationToken cancel)
    {
        var stopwatch = new Stopwatch();
        stopwatch.Start();

        var funcName = "GetStatus (ECSI_IS_START_CONFIGURATION=0)";
        Log?.Trace(
            $"{_logPrefix} - {funcName} - Begin: OrderNumbers: {Helpers.Logging.ToString(orderNumbers)}, FeatureToggles: {Helpers.Logging.ToString(FeatureToggles)}, ConfigContext: {Helpers.Logging.ToString(configContext)}, CultureInfo: {cultureInfo}");

        // check article numbers
        if (orderNumbers == null)
        {
            Log?.Error($"{_logPrefix} - {funcName}: OrderNumbers is null, {StopWatchAndGetResult(stopwatch)}");
            return MakeErrorStatus("order numbers are null", cultureInfo, message: "OrderNumbersIsNull");
        }

        if (orderNumbers.PrimaryOrderNumber == null)
        {
            Log?.Error($"{_logPrefix} - {funcName}: PrimaryOrderNumber is null, {StopWatchAndGetResult(stopwatch)}");
            return MakeErrorStatus("primary order number is null", cultureInfo, message: "PrimaryOrderNumberIsNull");
        }

        if (orderNumbers.BaseTypeOrderNumber == null)
        {
            Log?.Error($"{_logPrefix} - {funcName}: BaseTypeOrderNumber is null, {StopWatchAndGetResult(stopwatch)}");
            return MakeErrorStatus("base type order number is null", cultureInfo, message: "BaseTypeOrderNumberIsNull");
        }


        // Check if the requested configuration is equal to the configuration stored in the cache.
        var (cachedConfiguration, internalConfiguration, cachedStatus) =
            _cache.GetInstance(orderNumbers, configContext, cultureInfo, dispose: false);

        if (cachedConfiguration == null)
        {
            Log?.Trace($"{_logPrefix} - {funcName} - Cache: miss");

            var cfgObject = _cfgObjectResolver.Value.GetCfgObject(orderNumbers, configContext);
            if (cfgObject == null)
            {
                Log?.Error($"{_logPrefix} - {funcName}: no configuration object found, {StopWatchAndGetResult(stopwatch)}");
                return MakeErrorStatus("no configuration object found", cultureInfo);
            }

            var cfgLanguage = GetCfgLanguage(cultureInfo);

            var options = new ConfigurationOptions()
            {
                ObjectId = cfgObject,
                LocaleId = cfgLanguage,
            };

            internalConfiguration = _configurator.Value.CreateConfiguration(options);

            if (cancel.IsCancellationRequested)
            {
                Log?.Trace($"{_logPrefix} - {funcName}: operation canceled, {StopWatchAndGetResult(stopwatch)}");
                internalConfiguration.Dispose();
                return MakeErrorStatus("operation canceled", cultureInfo, true);
            }

            // Set context attributes in configurator (specified in order numbers, here only MLFB and extended MLFB data).
            WriteAttributesToConfigurator(orderNumbers, configContext, internalConfiguration, false, cancel,
                "GetStatus");

            if (cancel.IsCancellationRequested)
            {
                Log?.Trace($"{_logPrefix} - {funcName}: operation canceled, {StopWatchAndGetResult(stopwatch)}");
                internalConfiguration.Dispose();
                return MakeErrorStatus("operation canceled", cultureInfo, true);
            }

            // Compile the MLFBs into a Sizer configuration.
            (cachedConfiguration, cachedStatus) =
                ConfigurationBuilder.BuildConfiguration(internalConfiguration, orderNumbers, cfgLanguage, _strings);

            _cache.PutInstance(orderNumbers, cachedConfiguration.OrderNumbers, configContext, cultureInfo, null, null,
                (cachedConfiguration, internalConfiguration, cachedStatus));

            ((ResultStatus)cachedStatus.ResultStatus).CacheHit = false;

        }
        else
        {
            Log?.Trace($"{_logPrefix} - {funcName} - Cache: hit");
            ((ResultStatus)cachedStatus.ResultStatus).CacheHit = true;

        }

        var configuration = cachedConfiguration;
        var status = cachedStatus;

        if (!OrderNumbersEquals.Comparer.Equals(configuration.OrderNumbers, orderNumbers)
            && !(status.ResultStatus?.State == ResultState.Modified))
        {
            // This indicates a problem while saving the configuration
            Log?.Error(
                $"{_logPrefix} - {funcName}: configuration should not change: OrderNumbers: {Helpers.Logging.ToString(configuration.OrderNumbers)}, FeatureToggles: {Helpers.Logging.ToString(FeatureToggles)}, ConfigConsequence: {Helpers.Logging.ToString(configuration.ConfigConsequence)}, {StopWatchAndGetResult(stopwatch)}");
            return MakeErrorStatus("configuration should not change: OrderNumbers: " + Helpers.Logging.ToString(configuration.OrderNumbers), cultureInfo, message: "ConfigurationInvalid");
        }


        Log?.Trace(
            $"{_logPrefix} - {funcName} - End: OrderNumbers: {Helpers.Logging.ToString(configuration.OrderNumbers)}, FeatureToggles: {Helpers.Logging.ToString(FeatureToggles)}, ConfigConsequence: {Helpers.Logging.ToString(configuration.ConfigConsequence)}, Status: {configuration.ResultStatus.State}:{configuration.ResultStatus.Message}, {StopWatchAndGetResult(stopwatch)}");

        // The returned status comes from the cache entry or the new build. It is not recomputed
        // from the configuration.
        return status;
    }

#endregion

    /// <summary>
    /// The elapsed time is read before Stop. Every log exit calls this, so the stopwatch is stopped
    /// at the first logged exit.
    /// </summary>
    private static string StopWatchAndGetResult(Stopwatch stopwatch)
    {
        var duration = stopwatch.ElapsedMilliseconds;
        stopwatch.Stop();
        return $"Time: {duration} ms";
    }

    /// <summary>
    ///     Map CultureInfo to cfg language.
    /// </summary>
    /// <param name="cultureInfo">
    ///     The culture info.
    /// </param>
    /// <returns>
    ///     Supported cfg language.
    /// </returns>
    public static string GetCfgLanguage(CultureInfo cultureInfo)
    {
        // A null culture maps to en-US.
        if (cultureInfo == null)
            return _defaultLanguage;

        var language = cultureInfo.TwoLetterISOLanguageName;

        // Only German, English and Chinese are supported. Any other language maps to en-US.
        switch (cultureInfo.TwoLetterISOLanguageName)
        {
            case "de":
            case "en":
            case "zh":
                break;
            default:
                return _defaultLanguage;
        }

        // The region is ignored. For example, de-AT gives de-DE, zh-TW gives zh-ZH and en-GB gives
        // en-US.
        if (language == "de") return "de-DE";

        if (language == "zh")
            return "zh-ZH";

        return _defaultLanguage;
    }

    /// <summary>
    ///     Write the <see cref="IOrderNumbers">order numbers</see>
    ///     to the <see cref="Configuration">Configuration</see>.
    /// </summary>
    /// <param name="orderNumbers">
    ///     The <see cref="IOrderNumbers">order numbers</see>.
    /// </param>
    /// <param name="configContext">
    ///     The <see cref="ConfigurationContext">ConfigurationContext</see>
    /// </param>
    /// <param name="configuration">
    ///     The <see cref="Configuration">Configuration</see>.
    /// </param>
    /// <param name="startConfiguration">
    ///     Indicates if the configuration is new created.
    /// </param>
    /// <param name="cancel">
    ///     The CancellationToken.
    /// </param>
    /// <param name="calledFunction">
    ///     The name of the calling function.
    /// </param>
    /// <returns>
    ///     The result of setting the attribute value in the configuration.
    /// </returns>
    private bool WriteAttributesToConfigurator(IOrderNumbers orderNumbers, IConfigContext? configContext, Bravaza.ProductConfigurator.Core.Configure.Configuration configuration, bool startConfiguration, CancellationToken cancel, string calledFunction)
    {
        // All context is passed to the engine as one JSON array of {"attribute","value"} pairs.
        // The two fixed entries always come first.
        var attributes = new List<Dictionary<string, string>>
        {
            new(){
                {"attribute", "ECSI_IS_START_CONFIGURATION"},
                {"value", startConfiguration ? "1" : "0"}
            },
            new()
            {
                {"attribute", "ECSI_CALLED_FUNCTION"},
                {"value", calledFunction}
            }
        };

        // Null order numbers are tolerated here, so only the two fixed attributes are written.
        if (orderNumbers?.BaseTypeOrderNumber != null)
            attributes.Add(new() { { "attribute", "ECSI_MLFB_BASE_TYPE" }, { "value", orderNumbers.BaseTypeOrderNumber } });

        if (orderNumbers?.PrimaryOrderNumber != null)
            attributes.Add(new() { { "attribute", "ECSI_MLFB" }, { "value", orderNumbers.PrimaryOrderNumber } });

        if (orderNumbers?.SecondaryOrderNumbers != null)
        {
            var final = "";
            // Null entries are skipped. Each order number gets a ";" terminator and goes through
            // ReplicateString with its Quantity before being appended.
            foreach (var mlfb in orderNumbers.SecondaryOrderNumbers)
                if (mlfb != null)
                    final += ConfigurationBuilder.ReplicateString(mlfb.OrderNumber + ";", mlfb.Quantity);

            // The attribute is added only when the resulting text is not empty.
            if (final.Length > 0)
                attributes.Add(new() { { "attribute", "ECSI_MLFB_SEC" }, { "value", final } });
        }

        if (configContext?.ContextDictionary != null)
            foreach (var pair in configContext.ContextDictionary)
            {
                // Context keys get the ECSI_CX_ prefix, and feature toggles below get ECSI_FT_.
                // Values are converted with GenerateContextValueString.
                var key = "ECSI_CX_" + pair.Key;
                var value = ConfigurationBuilder.GenerateContextValueString(pair.Value);
                attributes.Add(new() { { "attribute", key }, { "value", value } });
            }

        if (FeatureToggles != null)
            foreach (var pair in FeatureToggles)
            {
                var key = "ECSI_FT_" + pair.Key;
                var value = ConfigurationBuilder.GenerateContextValueString(pair.Value);
                attributes.Add(new() { { "attribute", key }, { "value", value } });
            }

        // The whole array is sent in one call as the selected value of option ECSI_MLFB. The
        // engine's result is returned, but all callers here ignore it.
        var attributeString = JsonSerializer.Serialize(attributes);

        return configuration.SetValueSelected("ECSI_MLFB", attributeString, true);
    }

    /// <summary>
    ///     Checks if the requested order numbers and configuration context is cached.
    /// </summary>
    /// <param name="orderNumbers">The order numbers.</param>
    /// <param name="configContext">The configuration context.</param>
    /// <param name="cultureInfo">The culture info.</param>
    /// <returns>True if in cache; otherwise False.</returns>
    public bool IsCacheHit(IOrderNumbers orderNumbers, IConfigContext configContext, CultureInfo cultureInfo)
    {
        // Uses the same lookup as the read paths, with dispose: false.
        return _cache.GetInstance(orderNumbers, configContext, cultureInfo, dispose: false).Item1 is not null;
    }

    public void Dispose() => Dispose(true);
    private bool _disposed;

    /// <summary>
    /// Only marks the instance as disposed. The shared cache and the static configurator are left
    /// untouched.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (_disposed)
            return;

        _disposed = true;
    }
}
