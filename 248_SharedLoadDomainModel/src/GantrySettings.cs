/*
 * Describes how three kinds of load are shared, as init-only doubles that cannot change after
 * construction, with two preset instances, a field-by-field Clone and value equality. Equality
 * compares each share through the imported Double.IsEqual helper rather than with ==, so the hash
 * code is kept independent of the values.
 */
using System;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Load.DomainModel;

public sealed class GantrySettings : IEquatable<GantrySettings>, global::Shared.Common.DomainModel.ICloneable<GantrySettings>
{
    public required double LoadDistributionOfDrivetrainSpecificValues { get; init; }
    public required double LoadDistributionOfSymmetricLoad            { get; init; }
    public required double LoadDistributionOfAsymmetricPayload        { get; init; }

    /// <summary>
    /// Preset with every share at 1; being static readonly with init-only double properties, this
    /// single shared instance cannot be altered by callers.
    /// </summary>
    public static readonly GantrySettings Disabled = new()
    {
        LoadDistributionOfDrivetrainSpecificValues = 1d,
        LoadDistributionOfSymmetricLoad            = 1d,
        LoadDistributionOfAsymmetricPayload        = 1d
    };

    /// <summary>
    /// Same as Disabled except that the symmetric load and asymmetric payload shares drop to 0.5.
    /// </summary>
    public static readonly GantrySettings DefaultForDcLink = new()
    {
        LoadDistributionOfDrivetrainSpecificValues = 1d,
        LoadDistributionOfSymmetricLoad            = 0.5,
        LoadDistributionOfAsymmetricPayload        = 0.5
    };
    
    public GantrySettings Clone()
    {
        return new GantrySettings
        {
            LoadDistributionOfDrivetrainSpecificValues = LoadDistributionOfDrivetrainSpecificValues,
            LoadDistributionOfSymmetricLoad            = LoadDistributionOfSymmetricLoad,
            LoadDistributionOfAsymmetricPayload        = LoadDistributionOfAsymmetricPayload
        };
    }
    
    public override bool Equals(object obj)
    {
        // The as cast yields null for null or any other type, which the typed overload then turns
        // into false.
        return Equals(obj as GantrySettings);
    }
    
    public bool Equals(GantrySettings other)
    {
        return other != null && 
               Double.IsEqual(LoadDistributionOfDrivetrainSpecificValues, other.LoadDistributionOfDrivetrainSpecificValues) &&
               Double.IsEqual(LoadDistributionOfSymmetricLoad, other.LoadDistributionOfSymmetricLoad) &&
               Double.IsEqual(LoadDistributionOfAsymmetricPayload, other.LoadDistributionOfAsymmetricPayload);
    }
    
    public override int GetHashCode()
    {
        // Shares compare with a tolerance, so the hash cannot depend on their exact values.
        return typeof(GantrySettings).GetHashCode();
    }
}
