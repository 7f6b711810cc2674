/*
 * Groups the inputs that steer use of the configuration engine: the engine's service input, a
 * provider of motor configuration results, and a flag. Instances are immutable. Clone copies the
 * two reference members through their own Clone methods and copies the flag by value. Equality
 * covers all three members. The results provider is compared through a helper that handles nulls
 * before it calls the provider's Equals. The hash combines the same three members.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;

namespace Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;

public class ConfigurationRelatedData : EqualityComparerBase<ConfigurationRelatedData>, ICloneable<ConfigurationRelatedData>
{
    public ConfigurationEngineServiceInput? ConfigurationEngineServiceInput { get; }
    public IMotorConfigurationResultsProvider? MotorConfigurationResultsProvider { get; }
    public bool UseConfiguration { get; }
    public ConfigurationRelatedData(ConfigurationEngineServiceInput? configurationEngineServiceInput, IMotorConfigurationResultsProvider? motorConfigurationResultsProvider, bool useConfiguration)
    {
        this.ConfigurationEngineServiceInput = configurationEngineServiceInput;
        this.MotorConfigurationResultsProvider = motorConfigurationResultsProvider;
        this.UseConfiguration = useConfiguration;
    }

    public ConfigurationRelatedData Clone()
    {
        return new ConfigurationRelatedData(
            this.ConfigurationEngineServiceInput?.Clone(),
            this.MotorConfigurationResultsProvider?.Clone(),
            this.UseConfiguration);
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not ConfigurationRelatedData other) return false;

        if (!EqualityComparer<ConfigurationEngineServiceInput>.Default.Equals(
                ConfigurationEngineServiceInput, other.ConfigurationEngineServiceInput)) return false;
        // The results provider is declared as an interface, so its comparison goes to the helper
        // below rather than a typed default comparer.
        if (!IsMotorConfigurationResultsProviderEqual(MotorConfigurationResultsProvider, other.MotorConfigurationResultsProvider)) return false;
        // The flag is compared last, so two inputs that match in every other member are still
        // unequal when only UseConfiguration differs.
        if (UseConfiguration != other.UseConfiguration) return false;

        return true;
    }

    /// <summary>
    /// Two nulls count as equal and exactly one null counts as unequal; otherwise the result is
    /// a.Equals(b). For a MotorConfigResultsProvider, for example, that Equals compares only its
    /// ConfigInputBuilder and ignores the configurator.
    /// </summary>
    private static bool IsMotorConfigurationResultsProviderEqual(IMotorConfigurationResultsProvider? a, IMotorConfigurationResultsProvider? b)
    {
        if (a == null && b == null) return true;
        if (a == null || b == null) return false;
        if (!a.Equals(b)) return false;

        return true;
    }

    public override int GetHashCode()
    {
        // Hashes the same three members that Equals compares; a null member contributes zero.
        return HashCode.Combine(
            ConfigurationEngineServiceInput,
            MotorConfigurationResultsProvider,
            UseConfiguration);
    }
}
