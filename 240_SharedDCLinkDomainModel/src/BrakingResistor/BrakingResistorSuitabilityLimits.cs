#nullable enable
#pragma warning disable CA1051 // Do not declare visible instance fields

using System;
using Shared.Common.DomainModel;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.DCLink.DomainModel.BrakingResistor;

/// <summary>
/// Represents the limits that should be satisfied by a resistor in order to be suitable for a braking module.
/// </summary>
[Serializable]
public sealed class BrakingResistorSuitabilityLimits : IEquatable<BrakingResistorSuitabilityLimits>, ICloneable<BrakingResistorSuitabilityLimits>, System.Runtime.Serialization.ISerializable
{
  /// <summary>
  /// If not `null`. The maximum peak power limit of the resistor.
  /// A value of `null` means that it this limit should not be considered during the calculations.
  /// </summary>
  public double? MaximumBrakingPowerLimit { get; set; }

  /// <summary>
  /// If not `null`. The maximum mean power limit of the resistor.
  /// A value of `null` means that it this limit should not be considered during the calculations.
  /// </summary>
  public double? MeanBrakingPowerLimit { get; set; }

  /// <summary>
  /// If not `null`. The maximum utilization of the resistor.
  /// A value of `null` means that it this limit should not be considered during the calculations.
  /// </summary>
  public double? UtilizationLimit { get; set; }

  /// <inheritdoc/>
  public BrakingResistorSuitabilityLimits()
  {
  }

  /// <inheritdoc/>
  public BrakingResistorSuitabilityLimits(double? maximumBrakingPowerLimit, double? meanBrakingPowerLimit, double? utilizationLimit)
  {
    // Any limit may be null, which leaves that limit out of the suitability check. Null is also
    // what the parameterless constructor leaves in all three.
    MaximumBrakingPowerLimit = maximumBrakingPowerLimit;
    MeanBrakingPowerLimit = meanBrakingPowerLimit;
    UtilizationLimit = utilizationLimit;
  }

  /// <summary>
  /// Keys must match those written in GetObjectData. Each value is read as double?, so a null limit
  /// survives the round trip and still means the limit is skipped.
  /// </summary>
  public BrakingResistorSuitabilityLimits(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
  {
    MaximumBrakingPowerLimit = (double?)info.GetValue("MaximumBrakingPowerLimit", typeof(double?));
    MeanBrakingPowerLimit = (double?)info.GetValue("MeanBrakingPowerLimit", typeof(double?));
    UtilizationLimit = (double?)info.GetValue("UtilizationLimit", typeof(double?));
  }

  /// <inheritdoc />
  public bool Equals(BrakingResistorSuitabilityLimits? other)
    => other is not null && Double.IsEqual(MaximumBrakingPowerLimit, other.MaximumBrakingPowerLimit) && Double.IsEqual(MeanBrakingPowerLimit, other.MeanBrakingPowerLimit) && Double.IsEqual(UtilizationLimit, other.UtilizationLimit);

  /// <inheritdoc/>
  public BrakingResistorSuitabilityLimits Clone()
    => new(MaximumBrakingPowerLimit, MeanBrakingPowerLimit, UtilizationLimit);

  /// <summary>
  /// Only another BrakingResistorSuitabilityLimits can compare equal. The typed Equals then
  /// compares the three limits through Double.IsEqual rather than ==.
  /// </summary>
  public override bool Equals(object? obj)
  {
    if (obj == null) return false;
    if (ReferenceEquals(this, obj)) return true;
    if (obj.GetType() != GetType()) return false;
    return Equals((BrakingResistorSuitabilityLimits)obj);
  }

  /// <inheritdoc />
  public override int GetHashCode()
    => HashCode.Combine(MaximumBrakingPowerLimit, MeanBrakingPowerLimit, UtilizationLimit);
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
    // Each limit is written with type double?, so null is stored as null rather than as zero.
    info.AddValue("MaximumBrakingPowerLimit", MaximumBrakingPowerLimit, typeof(double?));
    info.AddValue("MeanBrakingPowerLimit", MeanBrakingPowerLimit, typeof(double?));
    info.AddValue("UtilizationLimit", UtilizationLimit, typeof(double?));
  }
}
