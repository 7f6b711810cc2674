#nullable enable
#pragma warning disable CA1051 // Do not declare visible instance fields

using System;
using Shared.Common.DomainModel;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.DCLink.DomainModel.BrakingResistor;

/// <summary>
/// Represents the values that determine the suitability of a braking resistor for a given load profile.
/// </summary>
[Serializable]
public sealed class BrakingResistorSuitabilityValues : IEquatable<BrakingResistorSuitabilityValues>, ICloneable<BrakingResistorSuitabilityValues>, System.Runtime.Serialization.ISerializable
{
  /// <summary>
  /// True if <see cref="LoadCycleDuration" />, <see cref="LoadRegenerativeDutyCycle" />, and <see cref="LoadMeanRegenerativePower" /> could be calculated for the load.
  /// </summary>
  public bool IsLoadCalculable { get; set; }

  /// <summary>
  /// If it could not be calculated, the value is `null`.
  /// The duration of the load cycle in seconds.
  /// </summary>
  public double? LoadCycleDuration { get; set; }

  /// <summary>
  /// If it could not be calculated, the value is `null`.
  /// The regenerative duty cycle of the load.
  /// </summary>
  public double? LoadRegenerativeDutyCycle { get; set; }

  /// <summary>
  /// If it could not be calculated, the value is `null`.
  /// The mean regenerative power of the load.
  /// </summary>
  public double? LoadMeanRegenerativePower { get; set; }

  /// <summary>
  /// If it could not be calculated, the value is `null`.
  /// The mean braking power in the braking module.
  /// </summary>
  public double? MeanBrakingPower { get; set; }

  /// <summary>
  /// If it could not be calculated, the value is `null`.
  /// The maximum braking power in the braking module.
  /// </summary>
  public double? MaximumBrakingPower { get; set; }

  /// <summary>
  /// If it could not be calculated, the value is `null`.
  /// The utilization of the braking module.
  /// </summary>
  public double? Utilization { get; set; }

  /// <inheritdoc/>
  public BrakingResistorSuitabilityValues()
  {
  }

  /// <inheritdoc/>
  public BrakingResistorSuitabilityValues(bool isLoadCalculable, double? loadCycleDuration, double? loadRegenerativeDutyCycle, double? loadMeanRegenerativePower, double? meanBrakingPower, double? maximumBrakingPower, double? utilization)
  {
    // This constructor does not check that IsLoadCalculable agrees with which load values are
    // null. The flag and the three load values are stored independently.
    IsLoadCalculable = isLoadCalculable;
    LoadCycleDuration = loadCycleDuration;
    LoadRegenerativeDutyCycle = loadRegenerativeDutyCycle;
    LoadMeanRegenerativePower = loadMeanRegenerativePower;
    MeanBrakingPower = meanBrakingPower;
    MaximumBrakingPower = maximumBrakingPower;
    Utilization = utilization;
  }

  /// <summary>
  /// Reads the keys written by GetObjectData, and each name must match exactly there. A key absent
  /// from the stored data makes GetValue throw rather than fall back.
  /// </summary>
  public BrakingResistorSuitabilityValues(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
  {
    // The flag is written as a plain bool. A stored null reads back as false, which marks the load
    // as not calculable.
    IsLoadCalculable = (bool?)info.GetValue("IsLoadCalculable", typeof(bool)) ?? false;
    // Null stays null, keeping the meaning that the value could not be calculated.
    LoadCycleDuration = (double?)info.GetValue("LoadCycleDuration", typeof(double?));
    LoadRegenerativeDutyCycle = (double?)info.GetValue("LoadRegenerativeDutyCycle", typeof(double?));
    LoadMeanRegenerativePower = (double?)info.GetValue("LoadMeanRegenerativePower", typeof(double?));
    // The three module values are nullable apart from IsLoadCalculable, so any of them can be null
    // even when the load was calculable.
    MeanBrakingPower = (double?)info.GetValue("MeanBrakingPower", typeof(double?));
    MaximumBrakingPower = (double?)info.GetValue("MaximumBrakingPower", typeof(double?));
    Utilization = (double?)info.GetValue("Utilization", typeof(double?));
  }

  /// <inheritdoc/>
  public BrakingResistorSuitabilityValues Clone()
    => new(IsLoadCalculable, LoadCycleDuration, LoadRegenerativeDutyCycle, LoadMeanRegenerativePower, MeanBrakingPower, MaximumBrakingPower, Utilization);

  /// <inheritdoc cref="object.Equals(object)" />
  public bool Equals(BrakingResistorSuitabilityValues? other)
    => other is not null &&
       IsLoadCalculable == other.IsLoadCalculable &&
       Double.IsEqual(LoadCycleDuration, other.LoadCycleDuration) &&
       Double.IsEqual(LoadRegenerativeDutyCycle, other.LoadRegenerativeDutyCycle) &&
       Double.IsEqual(LoadMeanRegenerativePower, other.LoadMeanRegenerativePower) &&
       Double.IsEqual(MeanBrakingPower, other.MeanBrakingPower) &&
       Double.IsEqual(MaximumBrakingPower, other.MaximumBrakingPower) &&
       Double.IsEqual(Utilization, other.Utilization);

  /// <summary>
  /// Equality requires the exact same type. The typed overload then compares the flag with == and
  /// every double? through Double.IsEqual.
  /// </summary>
  public override bool Equals(object? obj)
  {
    if (obj == null) return false;
    if (ReferenceEquals(this, obj)) return true;
    if (obj.GetType() != GetType()) return false;
    return Equals((BrakingResistorSuitabilityValues)obj);
  }

  /// <inheritdoc />
  public override int GetHashCode()
    => HashCode.Combine(IsLoadCalculable, LoadCycleDuration, LoadRegenerativeDutyCycle, LoadMeanRegenerativePower, MeanBrakingPower, MaximumBrakingPower, Utilization);
  /// <summary>
  /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo" /> with the data needed to serialize the target object.
  /// </summary>
  /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> to populate with data.</param>
  /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext" />) for this serialization.</param>
  public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
  {
    if (info == null) {
        throw new ArgumentNullException("info");
    }
    // Key names and types here set the stored format that the deserialization constructor reads
    // back. Rename or retype both together.
    info.AddValue("IsLoadCalculable", IsLoadCalculable, typeof(bool));
    info.AddValue("LoadCycleDuration", LoadCycleDuration, typeof(double?));
    info.AddValue("LoadRegenerativeDutyCycle", LoadRegenerativeDutyCycle, typeof(double?));
    info.AddValue("LoadMeanRegenerativePower", LoadMeanRegenerativePower, typeof(double?));
    info.AddValue("MeanBrakingPower", MeanBrakingPower, typeof(double?));
    info.AddValue("MaximumBrakingPower", MaximumBrakingPower, typeof(double?));
    info.AddValue("Utilization", Utilization, typeof(double?));
  }
}
