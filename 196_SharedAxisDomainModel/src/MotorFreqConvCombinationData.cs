/*
 * Immutable value that pairs a motor (series id, rated power, shaft height) with a frequency
 * converter (series id, rated power, frame size), compared by value so equal combinations can be
 * matched or deduplicated. Equals and GetHashCode use the same six properties, which keeps equal
 * instances on equal hashes.
 */
namespace Shared.Axis.DomainModel;

using Siemens.Sizer.Significance;

public sealed class MotorFreqConvCombinationData(
    int motorSeriesId,
    SZDouble? motorRatedPower,
    SZDouble? motorShaftHeight,
    int freqConvSeriesId,
    SZDouble? freqConvRatedPower,
    string freqConvFrameSize) : IEquatable<MotorFreqConvCombinationData>
{
    public int MotorSeriesId { get; } = motorSeriesId;

    public SZDouble? MotorRatedPower { get; } = motorRatedPower;

    public SZDouble? MotorShaftHeight { get; } = motorShaftHeight;

    public int FreqConvSeriesId { get; } = freqConvSeriesId;

    public SZDouble? FreqConvRatedPower { get; } = freqConvRatedPower;

    public string FreqConvFrameSize { get; } = freqConvFrameSize;

    public override bool Equals(object? obj) => this.Equals(obj as MotorFreqConvCombinationData);

    /// <summary>
    /// Returns false for null. The nullable SZDouble values are compared through their own Equals,
    /// and the frame size uses ordinal string equality, so case matters.
    /// </summary>
    public bool Equals(MotorFreqConvCombinationData? other) =>
        other != null &&
        this.MotorSeriesId == other.MotorSeriesId &&
        this.MotorRatedPower.Equals(other.MotorRatedPower) &&
        this.MotorShaftHeight.Equals(other.MotorShaftHeight) &&
        this.FreqConvSeriesId == other.FreqConvSeriesId &&
        this.FreqConvRatedPower.Equals(other.FreqConvRatedPower) &&
        this.FreqConvFrameSize == other.FreqConvFrameSize;

    public override int GetHashCode() =>
        HashCode.Combine(
            this.MotorSeriesId,
            this.MotorRatedPower,
            this.MotorShaftHeight,
            this.FreqConvSeriesId,
            this.FreqConvRatedPower,
            this.FreqConvFrameSize);
}
