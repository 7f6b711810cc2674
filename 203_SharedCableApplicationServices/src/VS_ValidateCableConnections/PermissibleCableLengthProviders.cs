/*
 * Bundles six permissible-cable-length providers, one per cable kind, into one value object that
 * is passed to cable connection validation. It supports deep copies and value equality. Clone,
 * Equals and GetHashCode all walk the same six properties. Whoever adds a provider must extend all
 * three, or equal objects could hash differently or copies could share state.
 */
using System;
using System.Collections.Generic;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Cable.ApplicationServices.VS_ValidateCableConnections;

public class PermissibleCableLengthProviders
    : EqualityComparerBase<PermissibleCableLengthProviders>, ICloneable<PermissibleCableLengthProviders>
{
    public IPermissibleCableLengthProvider PermissiblePowerCableLengthProvider { get; }
    public IPermissibleCableLengthProvider PermissibleSignalCableLengthProvider { get; }
    public IPermissibleCableLengthProvider PermissibleBrakeCableLengthProvider { get; }
    public IPermissibleCableLengthProvider PermissibleTemperatureCableLengthProvider { get; }
    public IPermissibleCableLengthProvider PermissibleDms1CableLengthProvider { get; }
    public IPermissibleCableLengthProvider PermissibleDms2CableLengthProvider { get; }
    
    public PermissibleCableLengthProviders(
        IPermissibleCableLengthProvider permissiblePowerCableLengthProvider,
        IPermissibleCableLengthProvider permissibleSignalCableLengthProvider,
        IPermissibleCableLengthProvider permissibleBrakeCableLengthProvider,
        IPermissibleCableLengthProvider permissibleTemperatureCableLengthProvider,
        IPermissibleCableLengthProvider permissibleDms1CableLengthProvider,
        IPermissibleCableLengthProvider permissibleDms2CableLengthProvider
        )
    {
        PermissiblePowerCableLengthProvider = permissiblePowerCableLengthProvider;
        PermissibleSignalCableLengthProvider = permissibleSignalCableLengthProvider;
        PermissibleBrakeCableLengthProvider = permissibleBrakeCableLengthProvider;
        PermissibleTemperatureCableLengthProvider = permissibleTemperatureCableLengthProvider;
        PermissibleDms1CableLengthProvider = permissibleDms1CableLengthProvider;
        PermissibleDms2CableLengthProvider = permissibleDms2CableLengthProvider;
    }

    /// <summary>
    /// Makes a deep copy by cloning each provider through its own Clone. The null-conditional keeps
    /// a null provider null instead of throwing, and the ! only silences the nullable warning for
    /// the constructor parameter.
    /// </summary>
    public PermissibleCableLengthProviders Clone() => new PermissibleCableLengthProviders(
        PermissiblePowerCableLengthProvider?.Clone()!,
        PermissibleSignalCableLengthProvider?.Clone()!,
        PermissibleBrakeCableLengthProvider?.Clone()!,
        PermissibleTemperatureCableLengthProvider?.Clone()!,
        PermissibleDms1CableLengthProvider?.Clone()!,
        PermissibleDms2CableLengthProvider?.Clone()!
        );

    /// <summary>
    /// Value equality: first the same-instance and type checks, then each provider in turn,
    /// returning false at the first mismatch.
    /// </summary>
    public override bool Equals(object? obj)
    {
        // Since obj is typed object, this compares references, so an object equals itself without
        // checking any fields.
        if (this == obj) { return true; }
        if (obj == null) { return false; }
        if (!(obj is PermissibleCableLengthProviders pt)) { return false; }

        // The default comparer treats two null providers as equal and otherwise defers to the
        // provider's own Equals.
        if (!EqualityComparer<IPermissibleCableLengthProvider>.Default.Equals(
            PermissiblePowerCableLengthProvider, pt.PermissiblePowerCableLengthProvider)) { return false; }

        if (!EqualityComparer<IPermissibleCableLengthProvider>.Default.Equals(
            PermissibleSignalCableLengthProvider, pt.PermissibleSignalCableLengthProvider)) { return false; }

        if (!EqualityComparer<IPermissibleCableLengthProvider>.Default.Equals(
            PermissibleBrakeCableLengthProvider, pt.PermissibleBrakeCableLengthProvider)) { return false; }

        if (!EqualityComparer<IPermissibleCableLengthProvider>.Default.Equals(
            PermissibleTemperatureCableLengthProvider, pt.PermissibleTemperatureCableLengthProvider)) { return false; }

        if (!EqualityComparer<IPermissibleCableLengthProvider>.Default.Equals(
            PermissibleDms1CableLengthProvider, pt.PermissibleDms1CableLengthProvider)) { return false; }

        if (!EqualityComparer<IPermissibleCableLengthProvider>.Default.Equals(
            PermissibleDms2CableLengthProvider, pt.PermissibleDms2CableLengthProvider)) { return false; }

        return true;
    }

    /// <summary>
    /// Hashes the same six providers that Equals compares, so equal instances get equal hash codes.
    /// HashCode.Add accepts null providers.
    /// </summary>
    public override int GetHashCode()
    {
        var hc = new HashCode();
        hc.Add(PermissiblePowerCableLengthProvider);
        hc.Add(PermissibleSignalCableLengthProvider);
        hc.Add(PermissibleBrakeCableLengthProvider);
        hc.Add(PermissibleTemperatureCableLengthProvider);
        hc.Add(PermissibleDms1CableLengthProvider);
        hc.Add(PermissibleDms2CableLengthProvider);
        return hc.ToHashCode();
    }
}
