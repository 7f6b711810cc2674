/*
 * Holds three portfolio validation results (technology, selected solutions and product
 * certificates) and folds them into one sum state on demand. Instances do not change after
 * construction. Clone builds a new instance from the same values, and the ISerializable pair
 * writes and reads the three values under matching key names.
 */
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.Common.Validation;

[Serializable]
public class DimensioningStatusPortfolioSettings : EqualityComparerBase<DimensioningStatusPortfolioSettings>, ISerializable, ICloneable<DimensioningStatusPortfolioSettings>
{
    /// <summary>
    /// State according Technology and Solution ("Ok" means valid)
    /// </summary>
    public ValidationResult OkTechnology { get; }

    /// <summary>
    /// State according Selected Solution ("Ok" means valid)
    /// </summary>
    public ValidationResult OkSelectedSolutions { get; }

    /// <summary>
    /// State according Product Certificates ("Ok" means valid)
    /// </summary>
    public ValidationResult OkProductCertificates { get; }

    /// <summary>
    /// Recomputed on every read, so it always reflects the three stored results. SumStateCalculator
    /// decides how they combine.
    /// </summary>
    public ValidationResult SumState => SumStateCalculator.GetSumState(OkTechnology, OkSelectedSolutions, OkProductCertificates);

    /// <summary>
    /// Starting point before any check has run: all three results are Irrelevant.
    /// </summary>
    public DimensioningStatusPortfolioSettings()
    {
        OkTechnology = ValidationResult.Irrelevant;
        OkSelectedSolutions = ValidationResult.Irrelevant;
        OkProductCertificates = ValidationResult.Irrelevant;
    }

    public DimensioningStatusPortfolioSettings(ValidationResult okTechnology, ValidationResult okSelectedSolutions, ValidationResult okProductCertificates)
    {
        OkTechnology = okTechnology;
        OkSelectedSolutions = okSelectedSolutions;
        OkProductCertificates = okProductCertificates;
    }

    /// <summary>
    /// Reads each result by the key that GetObjectData writes. If a key is absent, GetValue throws
    /// a SerializationException, so renaming a key on only one side breaks reading of stored data.
    /// </summary>
    public DimensioningStatusPortfolioSettings(SerializationInfo info, StreamingContext context)
    {
        OkTechnology = (ValidationResult)info.GetValue("OkTechnology", OkTechnology.GetType());
        OkSelectedSolutions = (ValidationResult)info.GetValue("OkSelectedSolutions", OkSelectedSolutions.GetType());
        OkProductCertificates = (ValidationResult)info.GetValue("OkProductCertificates", OkProductCertificates.GetType());
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("OkTechnology", OkTechnology, OkTechnology.GetType());
        info.AddValue("OkSelectedSolutions", OkSelectedSolutions, OkSelectedSolutions.GetType());
        info.AddValue("OkProductCertificates", OkProductCertificates, OkProductCertificates.GetType());
    }

    public override bool Equals(object? obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not DimensioningStatusPortfolioSettings other) return false;

        // Only the three stored results take part, because SumState is derived from them and needs
        // no separate check. GetHashCode combines the same three values, which keeps it consistent
        // with this method.
        return OkTechnology == other.OkTechnology
               && OkSelectedSolutions == other.OkSelectedSolutions
               && OkProductCertificates == other.OkProductCertificates;
    }

    public override int GetHashCode() => HashCode.Combine(OkTechnology, OkSelectedSolutions, OkProductCertificates);

    public DimensioningStatusPortfolioSettings Clone()
    {
        return new DimensioningStatusPortfolioSettings(OkTechnology, OkSelectedSolutions, OkProductCertificates);
    }
}
