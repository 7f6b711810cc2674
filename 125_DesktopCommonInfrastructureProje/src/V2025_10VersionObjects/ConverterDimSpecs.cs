/*
 * Holds two IGBT dimensioning flags and gives them value equality and copying. Equals and
 * GetHashCode both use exactly these two flags, so equal instances hash alike, and Clone builds a
 * new instance from the same flags.
 */
using System;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_10VersionObjects;

[Serializable]
public class ConverterDimSpecs : EqualityComparerBase<ConverterDimSpecs>, ICloneable<ConverterDimSpecs>
{
    /// <summary>
    /// Indicates whether low output frequency is considered when deciding the IGBT
    /// </summary>
    public bool ConsiderIGBTLowOutputFrequency { get; set; }

    /// <summary>
    /// Indicates whether IGBT service life of the service loading should be considered
    /// </summary>
    public bool ConsiderIGBTServiceLife { get; set; }

    /// <summary>
    /// The default instance has both flags false, so it equals new ConverterDimSpecs(false, false).
    /// </summary>
    public ConverterDimSpecs()
    {
        ConsiderIGBTLowOutputFrequency = false;
        ConsiderIGBTServiceLife = false;
    }

    public ConverterDimSpecs(Boolean considerIgbtLowOutputFrequency, Boolean considerIgbtServiceLife)
    {
        ConsiderIGBTLowOutputFrequency = considerIgbtLowOutputFrequency;
        ConsiderIGBTServiceLife = considerIgbtServiceLife;
    }

    /// <summary>
    /// Null is unequal, and the same reference is equal. Any other ConverterDimSpecs is equal when
    /// both flags match, for example (true, false) against (true, false). Objects of any other type
    /// are unequal.
    /// </summary>
    public override Boolean Equals(Object? obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;

        if (obj is ConverterDimSpecs converterDimSpecs)
        {
            return ConsiderIGBTLowOutputFrequency.Equals(converterDimSpecs.ConsiderIGBTLowOutputFrequency) &&
                   ConsiderIGBTServiceLife.Equals(converterDimSpecs.ConsiderIGBTServiceLife);
        }

        return false;
    }

    /// <summary>
    /// Built from the same two flags that Equals compares, which keeps hash-based collections
    /// consistent with Equals.
    /// </summary>
    public override Int32 GetHashCode() => HashCode.Combine(ConsiderIGBTLowOutputFrequency, ConsiderIGBTServiceLife);

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        SerializationInfoEnumerator enumeratorInfo = info.GetEnumerator();
        while (enumeratorInfo.MoveNext())
        {
            SerializationEntry obj = enumeratorInfo.Current;
            switch (obj.Name)
            {
                case "ConsiderIGBTLowOutputFrequency":
                    ConsiderIGBTLowOutputFrequency = (Boolean)info.GetValue("ConsiderIGBTLowOutputFrequency", typeof(Boolean))!;
                    break;
                case "ConsiderIGBTServiceLife":
                    ConsiderIGBTServiceLife = (Boolean)info.GetValue("ConsiderIGBTServiceLife", typeof(Boolean))!;
                    break;
            }
        }
    }

    /// <summary>
    /// Returns a new object with the same flags, so the result Equals the original but is a
    /// separate instance; changing one afterwards leaves the other unchanged.
    /// </summary>
    public ConverterDimSpecs Clone() => new(ConsiderIGBTLowOutputFrequency, ConsiderIGBTServiceLife);
}
