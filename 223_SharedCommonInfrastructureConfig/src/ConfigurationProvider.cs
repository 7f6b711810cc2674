/*
 * Routes each configuration request to an engine picked from the context's series id, passes the
 * arguments through unchanged and returns that engine's result. Every public call resolves an
 * engine anew, so no engine state is kept here, and each call checks for cancellation once the
 * engine has answered.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Shared.Common.Infrastructure.Commons.ConfigurationEngineResolver;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;

namespace Shared.Common.Infrastructure.ConfigurationEngineProxy;

public class ConfigurationProvider : IConfigurator
{
    /// <summary>
    /// Maps a numeric series id to the engine that serves it; used on every call.
    /// </summary>
    private readonly IConfigurationEngineResolver _configurationEngineResolver;
        
    public ConfigurationProvider(IConfigurationEngineResolver configurationEngineResolver)
    {
        _configurationEngineResolver = configurationEngineResolver;
    }

    public IConfiguration StartConfiguration(
        IOrderNumbers orderNumbers,
        IConfigContext configContext,
        CultureInfo cultureInfo,
        CancellationToken cancellationToken)
    {
        // The token is checked only after the engine returns, so a cancel raised during the call
        // still discards a finished result by throwing.
        var configResult =
            GetConfigurator(configContext).StartConfiguration(orderNumbers, configContext, cultureInfo,
                cancellationToken);

        cancellationToken.ThrowIfCancellationRequested();

        return configResult;
    }

    public IConfiguration GetConfiguration(
        IOrderNumbers orderNumbers,
        IConfigContext configContext,
        CultureInfo cultureInfo,
        CancellationToken cancellationToken)
    {
        var configResult =
            GetConfigurator(configContext).GetConfiguration(orderNumbers, configContext, cultureInfo, cancellationToken);

        cancellationToken.ThrowIfCancellationRequested();

        return configResult;
    }

    public IConfiguration ChangeConfiguration(
        IOrderNumbers orderNumbers,
        IConfigContext configContext,
        CultureInfo cultureInfo,
        IOption affectedOption,
        IOptionValue changedValue,
        CancellationToken cancellationToken)
    {
        // The changed option and its new value are passed through untouched; any validation
        // happens in the resolved engine.
        var configResult = GetConfigurator(configContext).ChangeConfiguration(orderNumbers, configContext, cultureInfo,
            affectedOption, changedValue, cancellationToken);

        cancellationToken.ThrowIfCancellationRequested();

        return configResult;
    }

    public IConfigurationStatus GetStatus(
        IOrderNumbers orderNumbers,
        IConfigContext configContext,
        CultureInfo cultureInfo,
        CancellationToken cancellationToken)
    {
        var configResult = GetConfigurator(configContext).GetStatus(orderNumbers, configContext, cultureInfo, cancellationToken);
        cancellationToken.ThrowIfCancellationRequested();

        return configResult;
    }

    public void Dispose()
    {
        // Calling Dispose always throws, and the provider holds no engine reference of its own to
        // release.
        throw new NotImplementedException("Dispose called directly onto the engines at application closing!");
    }

    public int CacheLimit { get; set; }
    public ISizerLogging Logger { get; }
    public IDictionary<string, bool> FeatureToggles { get; }
    /// <summary>
    /// Reads the series id as an integer: a stored 12 or "12" both become 12 via ToString and
    /// parsing.
    /// </summary>
    private IConfigurator GetConfigurator(IConfigContext configContext)
    {
        object seriesId = null;
        // A null context or dictionary skips the lookup, leaving seriesId null.
        configContext?.ContextDictionary?.TryGetValue(ConfigContextList.SeriesID, out seriesId);
        // Null or non-numeric input makes TryParse yield 0, which is still passed to the resolver.
        int.TryParse(seriesId?.ToString(), out var configSeries);
        return _configurationEngineResolver.ResolveEngine(configSeries);
    }
}
