using System;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;

namespace Shared.Common.DomainModel.Commons;

/// <summary>
/// An immutable pairing of a motor series with a frequency converter series. Two instances are
/// equal only when both names and both ids match.
/// </summary>
[Serializable]
public sealed class MotorFreqConvSeriesCombination(string motorSeriesName, int motorSeriesId, string freqConvSeriesName, int freqConvSeriesId) : IEquatable<MotorFreqConvSeriesCombination>, ICloneable<MotorFreqConvSeriesCombination>, ISerializable
{
    public string MotorSeriesName { get; } = motorSeriesName;
    public int MotorSeriesId { get; } = motorSeriesId;
    public string FreqConvSeriesName { get; } = freqConvSeriesName;
    public int FreqConvSeriesId { get; } = freqConvSeriesId;

    /// <summary>
    /// Returns a fresh instance on each call, with empty names and ids -8 and -9. All such
    /// instances compare equal to one another.
    /// </summary>
    public static MotorFreqConvSeriesCombination GetDefaultCombinations() => new(string.Empty, -8, string.Empty, -9);

    /// <summary>
    /// The keys must match those written in GetObjectData.
    /// </summary>
    private MotorFreqConvSeriesCombination(SerializationInfo info, StreamingContext context) : this(info.GetString("MotorSeriesName"), info.GetInt32("MotorSeriesId"), info.GetString("FreqConvSeriesName"), info.GetInt32("FreqConvSeriesId"))
    {
    }

    public MotorFreqConvSeriesCombination Clone()
        => new(MotorSeriesName, MotorSeriesId, FreqConvSeriesName, FreqConvSeriesId);

    /// <summary>
    /// The type is taken from each name at runtime, so both names must be non-null to serialize.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("MotorSeriesName", MotorSeriesName, MotorSeriesName.GetType());
        info.AddValue("MotorSeriesId", MotorSeriesId, MotorSeriesId.GetType());
        info.AddValue("FreqConvSeriesName", FreqConvSeriesName, FreqConvSeriesName.GetType());
        info.AddValue("FreqConvSeriesId", FreqConvSeriesId, FreqConvSeriesId.GetType());
    }

    public bool Equals(MotorFreqConvSeriesCombination other) => other is not null && MotorSeriesName == other.MotorSeriesName && MotorSeriesId == other.MotorSeriesId && FreqConvSeriesName == other.FreqConvSeriesName && FreqConvSeriesId == other.FreqConvSeriesId;

    public override bool Equals(object obj) => Equals(obj as MotorFreqConvSeriesCombination);

    public override int GetHashCode()
    {
        unchecked
        {
            // Uses unchecked wrap-around arithmetic. String hash codes are randomized per process
            // in .NET, so never persist this value. Both names must be non-null.
            var hashCode = 1351330774;
            hashCode = hashCode * -1521134295 + MotorSeriesName.GetHashCode();
            hashCode = hashCode * -1521134295 + MotorSeriesId.GetHashCode();
            hashCode = hashCode * -1521134295 + FreqConvSeriesName.GetHashCode();
            hashCode = hashCode * -1521134295 + FreqConvSeriesId.GetHashCode();
            return hashCode;
        }
    }
}

//
// Summary:
//     This class allows to uniquely fetch or uniquely store values associated with some
//     specific combination of a motor series and a frequency converter series in a
//     dictionary.
public class MotorFreqConvSeriesIdCombination(int motorSeriesId, int freqConvSeriesId) : IEquatable<MotorFreqConvSeriesIdCombination>
{
    //
    // Summary:
    //     The item id of the motor series.
    public int MotorSeriesId { get; } = motorSeriesId;

    //
    // Summary:
    //     The series id of the freq conv series.
    public int FreqConvSeriesId { get; } = freqConvSeriesId;

    //
    // Summary:
    //     Determines whether the specified object is equal to the current object.
    //
    // Parameters:
    //   other:
    //     The object to compare with the current object.
    //
    // Returns:
    //     true if the specified object is equal to the current object; otherwise, false.
    public bool Equals(MotorFreqConvSeriesIdCombination other)
    {
        // The class does not overload ==, so this and the next check compare references and cannot
        // recurse into Equals.
        if (other == null)
        {
            return false;
        }

        if (this == other)
        {
            return true;
        }

        // Equal ids always give equal hashes. For example, ids (1, 2) hash to 1 * 397 ^ 2 = 399.
        return MotorSeriesId == other.MotorSeriesId && FreqConvSeriesId == other.FreqConvSeriesId;
    }

    //
    // Summary:
    //     Determines whether the specified object is equal to the current object.
    //
    // Parameters:
    //   obj:
    //     The object to compare with the current object.
    //
    // Returns:
    //     true if the specified object is equal to the current object; otherwise, false.
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (this == obj)
        {
            return true;
        }

        // Requires the exact runtime type, so an instance of a derived class never equals a base
        // instance.
        if (obj.GetType() != GetType())
        {
            return false;
        }

        return Equals((MotorFreqConvSeriesIdCombination)obj);
    }

    //
    // Summary:
    //     Serves as a hash function for a particular type.
    //
    // Returns:
    //     A hash code for the current object.
    public override int GetHashCode() => MotorSeriesId * 397 ^ FreqConvSeriesId;
}
