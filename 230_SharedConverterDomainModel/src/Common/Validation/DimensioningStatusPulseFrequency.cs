/*
 * Records four pulse-frequency checks against converter catalog data and combines them into one
 * applicability state. Values are fixed at construction. The parameterless constructor marks all
 * four Irrelevant, and the full constructor takes them in min, max, catalog data, limit-exists
 * order. The serialization pair writes and reads the values by name.
 */
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.Common.Validation;

[Serializable]
public class DimensioningStatusPulseFrequency : EqualityComparerBase<DimensioningStatusPulseFrequency>, ISerializable, ICloneable<DimensioningStatusPulseFrequency>
{
    /// <summary>
    /// Information about the pulse frequency catalog data validation
    /// </summary>
    public ValidationResult Ok_Converter_PulseFrequencyCatalogData { get; }       //Data -> the set intervals are in order and do not overlap

    /// <summary>
    /// Set by our converter accordingly to converter catalog data. The given pulse frequency is less than the minimum converter frequency.
    /// </summary>
    public ValidationResult Ok_Converter_MinPulseFrequency { get; }

    /// <summary>
    /// Set by our converter accordingly to converter catalog data. The given pulse frequency is greater than the maximum converter frequency.
    /// </summary>
    public ValidationResult Ok_Converter_MaxPulseFrequency { get; }

    /// <summary>
    /// Set by our converter accordingly to converter catalog data. Information about whether a pulse frequency limit exists.
    /// </summary>
    public ValidationResult Ok_Converter_PulseFrequencyLimitExists { get; }

    public DimensioningStatusPulseFrequency()
    {
        Ok_Converter_PulseFrequencyCatalogData = ValidationResult.Irrelevant;
        Ok_Converter_MinPulseFrequency = ValidationResult.Irrelevant;
        Ok_Converter_MaxPulseFrequency = ValidationResult.Irrelevant;
        Ok_Converter_PulseFrequencyLimitExists = ValidationResult.Irrelevant;
    }

    /// <summary>
    /// Parameter order differs from property declaration order: min, max, catalog data, then limit
    /// exists. All four share one type, so a swapped argument still compiles and silently stores a
    /// result in the wrong property. Callers and Clone must keep this order.
    /// </summary>
    public DimensioningStatusPulseFrequency(ValidationResult okMinPulseFrequency, ValidationResult okMaxPulseFrequency, ValidationResult okPulseFrequencyCatalogData, ValidationResult okPulseFrequencyLimitExists)
    {
        Ok_Converter_PulseFrequencyCatalogData = okPulseFrequencyCatalogData;
        Ok_Converter_MinPulseFrequency = okMinPulseFrequency;
        Ok_Converter_MaxPulseFrequency = okMaxPulseFrequency;
        Ok_Converter_PulseFrequencyLimitExists = okPulseFrequencyLimitExists;
    }

    /// <summary>
    /// Walks only the entries actually stored and assigns the matching property, so unknown names
    /// are skipped. A missing name leaves its property at its default value rather than Irrelevant,
    /// because this constructor does not chain to the parameterless one.
    /// </summary>
    public DimensioningStatusPulseFrequency(SerializationInfo info, StreamingContext context)
    {
        var enumerator = info.GetEnumerator();
        while (enumerator.MoveNext())
        {
            var entry = enumerator.Current;
            switch (entry.Name)
            {
                case "Ok_Converter_PulseFrequencyCatalogData":
                    Ok_Converter_PulseFrequencyCatalogData = (ValidationResult)info.GetValue("Ok_Converter_PulseFrequencyCatalogData", Ok_Converter_PulseFrequencyCatalogData.GetType());
                    break;

                case "Ok_Converter_MinPulseFrequency":
                    Ok_Converter_MinPulseFrequency = (ValidationResult)info.GetValue("Ok_Converter_MinPulseFrequency", Ok_Converter_MinPulseFrequency.GetType());
                    break;

                case "Ok_Converter_MaxPulseFrequency":
                    Ok_Converter_MaxPulseFrequency = (ValidationResult)info.GetValue("Ok_Converter_MaxPulseFrequency", Ok_Converter_MaxPulseFrequency.GetType());
                    break;

                case "Ok_Converter_PulseFrequencyLimitExists":
                    Ok_Converter_PulseFrequencyLimitExists = (ValidationResult)info.GetValue("Ok_Converter_PulseFrequencyLimitExists", Ok_Converter_PulseFrequencyLimitExists.GetType());
                    break;
            }
        }
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Guard before any AddValue call. The key strings written below must stay identical to the
        // case labels in the serialization constructor, or a value is silently dropped when
        // reading.
        if (info == null)
            throw new ArgumentNullException(nameof(info), "serialization info is null");

        info.AddValue("Ok_Converter_MinPulseFrequency", Ok_Converter_MinPulseFrequency, Ok_Converter_MinPulseFrequency.GetType());
        info.AddValue("Ok_Converter_MaxPulseFrequency", Ok_Converter_MaxPulseFrequency, Ok_Converter_MaxPulseFrequency.GetType());
        info.AddValue("Ok_Converter_PulseFrequencyCatalogData", Ok_Converter_PulseFrequencyCatalogData, Ok_Converter_PulseFrequencyCatalogData.GetType()); 
        info.AddValue("Ok_Converter_PulseFrequencyLimitExists", Ok_Converter_PulseFrequencyLimitExists, Ok_Converter_PulseFrequencyLimitExists.GetType());
    }

    /// <summary>
    /// Builds a fresh list of all four results on each read and hands it to SumStateCalculator, so
    /// the value always matches the current properties and nothing is cached.
    /// </summary>
    public ValidationResult Ok_Applicability => SumStateCalculator.GetSumState(new List<ValidationResult> {
                                                Ok_Converter_MinPulseFrequency,
                                                Ok_Converter_MaxPulseFrequency,
                                                Ok_Converter_PulseFrequencyCatalogData,
                                                Ok_Converter_PulseFrequencyLimitExists });

    /// <summary>
    /// Compares the four results one by one and returns false at the first difference.
    /// Ok_Applicability is derived from them, so it is not compared.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        if (obj is not DimensioningStatusPulseFrequency statusPulseFrequency)
            return false;
        if (Ok_Converter_MinPulseFrequency != statusPulseFrequency.Ok_Converter_MinPulseFrequency) 
            return false;
        if (Ok_Converter_MaxPulseFrequency != statusPulseFrequency.Ok_Converter_MaxPulseFrequency)
            return false;
        if (Ok_Converter_PulseFrequencyCatalogData != statusPulseFrequency.Ok_Converter_PulseFrequencyCatalogData)
            return false;
        if (Ok_Converter_PulseFrequencyLimitExists != statusPulseFrequency.Ok_Converter_PulseFrequencyLimitExists)
            return false;
        return true;
    }

    /// <summary>
    /// Hashes the same four values that Equals compares. Its argument order differs from the
    /// constructor's but only has to stay fixed.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(Ok_Converter_PulseFrequencyCatalogData, Ok_Converter_MinPulseFrequency, Ok_Converter_MaxPulseFrequency, Ok_Converter_PulseFrequencyLimitExists);

    /// <summary>
    /// Passes the values in the constructor's parameter order, so each result lands in its own
    /// property again.
    /// </summary>
    public DimensioningStatusPulseFrequency Clone()
    {
        return new DimensioningStatusPulseFrequency(Ok_Converter_MinPulseFrequency, Ok_Converter_MaxPulseFrequency, Ok_Converter_PulseFrequencyCatalogData, Ok_Converter_PulseFrequencyLimitExists);
    }
}
