/*
 * Obtains the motor's configuration-engine result from one config input builder and a
 * configurator, and exposes the primary consequences of that result. GetConfigurationResult builds
 * the input and returns the Empty result when none can be built. Otherwise it asks the
 * configurator for a status and wraps it in a result. GetConfigurationConsequences reuses the same
 * path. Clones share the configurator and clone the builder, and equality and the hash look only
 * at the builder.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainServices.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using System;
using System.Collections.Generic;

namespace Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;

public class MotorConfigResultsProvider : EqualityComparerBase<MotorConfigResultsProvider>, IMotorConfigurationResultsProvider, IMotorConfigConsequenceProvider
{
    public MotorConfigResultsProvider(IConfigurator? configurator, IConfigInputBuilder? configInputBuilder)
    {
        Configurator = configurator;
        ConfigInputBuilder = configInputBuilder;
    }

    public IConfigurator? Configurator { get; }

    public IConfigInputBuilder? ConfigInputBuilder { get; }

    public ConfigurationEngineServiceResult GetConfigurationResult(System.Threading.CancellationToken cancelToken)
    {
        ConfigInput? configInput = ConfigInputBuilder?.CreateConfigInput();
        // With no builder, or a builder that returns null, the result is Empty and the
        // configurator is not called.
        if (configInput is null) return ConfigurationEngineServiceResult.Empty;
        IConfigurationStatus? configurationStatus = Configurator.GetStatus(configInput?.OrderNumbers, configInput?.ConfigContext, configInput?.CultureInfo, cancelToken);
        // Cancellation is checked after the configurator call, so a cancelled token throws here
        // instead of producing a result.
        cancelToken.ThrowIfCancellationRequested();
        return ConfigurationEngineServiceResult.CreateFrom(configurationStatus);
    }

    /// <summary>
    /// Yields an empty string when there is no builder or when the builder returns null.
    /// </summary>
    public string MotorPrimaryOrderNumber => ConfigInputBuilder?.GetPrimaryOrderNumber() ?? string.Empty;

    public IMotorConfigurationResultsProvider Clone()
    {
        // The configurator is shared by reference with the clone, while the builder is cloned.
        return new MotorConfigResultsProvider(Configurator, ConfigInputBuilder?.Clone());
    }

    IMotorConfigConsequenceProvider ICloneable<IMotorConfigConsequenceProvider>.Clone()
    {
        return new MotorConfigResultsProvider(Configurator, ConfigInputBuilder?.Clone());
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not MotorConfigResultsProvider other) return false;

        // Only the builder decides equality; two providers with equal builders are equal whatever
        // their configurators are.
        if (!EqualityComparer<IConfigInputBuilder>.Default.Equals(ConfigInputBuilder, other.ConfigInputBuilder)) return false;

        return true;
    }

    public override int GetHashCode()
    {
        // Hashes only the builder, matching Equals.
        return HashCode.Combine(ConfigInputBuilder);
    }

    /// <summary>
    /// Goes through GetConfigurationResult, so a missing input gives the
    /// PrimaryConsequenceDictionary of the Empty result, and a cancelled token throws before any
    /// dictionary is returned.
    /// </summary>
    public System.Collections.Generic.IDictionary<string, object> GetConfigurationConsequences(System.Threading.CancellationToken cancelToken) => GetConfigurationResult(cancelToken).PrimaryConsequenceDictionary;
}
