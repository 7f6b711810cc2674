using System;
using System.Collections.Generic;
using System.Threading;
using Shared.Common.DomainModel;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.DomainServices.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Converter.ApplicationServices.Common.ConfigurationResultsProvider;

/// <summary>
/// Provides configuration consequences for converters.
/// </summary>
public class ConverterConfigurationResultsProvider : IConverterConfigurationResultsProvider, IConverterConfigConsequenceProvider
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ConverterConfigurationResultsProvider"/> class.
    /// </summary>
    /// <param name="configurator">The configurator.</param>
    /// <param name="configInputBuilder">The configuration input builder.</param>
    public ConverterConfigurationResultsProvider(IConfigurator configurator, IConfigInputBuilder? configInputBuilder)
    {
        // The configurator is kept as a shared reference, and the input builder may be null, in
        // which case no result can be produced.
        Configurator = configurator;
        ConfigInputBuilder = configInputBuilder;
    }

    /// <summary>
    /// Gets the configurator.
    /// </summary>
    public IConfigurator Configurator { get; }

    /// <summary>
    /// Gets the configuration input builder.
    /// </summary>
    public IConfigInputBuilder? ConfigInputBuilder { get; }

    /// <summary>
    /// Gets the configuration result.
    /// </summary>
    /// <returns>The configuration result.</returns>
    public IConfigurationStatus? GetConfigurationResult(CancellationToken cancelToken)
    {
        // When the builder is missing or produces no input, the method returns null without
        // calling the configurator.
        var config = ConfigInputBuilder?.CreateConfigInput();
        if (config == null)
        {
            return null;
        }

        // The status is fetched first, and cancellation is checked only after the call returns, so
        // a cancelled token throws instead of handing back a status that may be incomplete.
        var status = Configurator.GetStatus(config?.OrderNumbers, config?.ConfigContext, config?.CultureInfo, cancelToken);
        cancelToken.ThrowIfCancellationRequested();

        return status;
    }

    /// <summary>
    /// Gets the configuration consequence.
    /// </summary>
    /// <returns>The configuration consequence.</returns>
    public IConfigurationConsequence? GetConfigurationConsequence(CancellationToken cancelToken)
    {
        // This yields null when there is no configuration result.
        return GetConfigurationResult(cancelToken)?.ConfigurationConsequence;
    }

    /// <summary>
    /// Clones the configuration results provider.
    /// </summary>
    /// <returns>A clone of the configuration results provider.</returns>
    public IConverterConfigurationResultsProvider Clone()
    {
        // The builder is cloned but the configurator is shared, so clones query the same engine
        // with their own inputs.
        return new ConverterConfigurationResultsProvider(Configurator, ConfigInputBuilder?.Clone());
    }

    /// <summary>
    /// Clones the converter configuration consequence provider.
    /// </summary>
    /// <returns>A clone of the converter configuration consequence provider.</returns>
    IConverterConfigConsequenceProvider ICloneable<IConverterConfigConsequenceProvider>.Clone()
    {
        return new ConverterConfigurationResultsProvider(Configurator, ConfigInputBuilder?.Clone());
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current instance.
    /// </summary>
    /// <param name="obj">The object to compare with the current instance.</param>
    /// <returns>true if the specified object is equal to the current instance; otherwise, false.</returns>
    public override bool Equals(object? obj)
    {
        // Only the input builder counts for equality; two providers with different configurators
        // still compare as equal.
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not ConverterConfigurationResultsProvider other)
        {
            return false;
        }

        // Default comparer semantics apply here, so two null builders are equal.
        if (!EqualityComparer<IConfigInputBuilder?>.Default.Equals(ConfigInputBuilder, other.ConfigInputBuilder))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Gets the hash code for the current instance.
    /// </summary>
    /// <returns>The hash code for the current instance.</returns>
    public override int GetHashCode()
    {
        // The hash covers only the builder, which keeps it consistent with Equals.
        return HashCode.Combine(ConfigInputBuilder);
    }
}
