using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.DCLink.DomainModel.BrakingResistor;

/// <summary>
/// DC-link data for braking module suitability calculations.
/// </summary>
public sealed record DCLinkDataForBrakingModule : ICloneable<DCLinkDataForBrakingModule>
{
  /// <summary>
  /// Returns or sets the list of order numbers for motor modules in the configuration.
  /// </summary>
  public IEnumerable<string> MotorModuleOrderNumbers { get; init; }

  /// <summary>
  /// Returns or sets the list of order numbers for line modules in the configuration.
  /// </summary>
  public IEnumerable<string> LineModuleOrderNumbers { get; init; }

  /// <summary>
  /// Returns or sets the DC-link line voltage. If <c>null</c>, it won't be considered in the calculations.
  /// </summary>
  public double? DcLinkLineVoltage { get; init; }

  /// <summary>
  /// Initializes a new instance of the <see cref="DCLinkDataForBrakingModule"/> class.
  /// </summary>
  /// <param name="motorModuleOrderNumbers">The list of order numbers for motor modules in the configuration.</param>
  /// <param name="lineModuleOrderNumbers">The list of order numbers for line modules in the configuration.</param>
  /// <param name="dcLinkLineVoltage">The DC-link line voltage. If <c>null</c>, it won't be considered in the calculations.</param>
  public DCLinkDataForBrakingModule(IEnumerable<string> motorModuleOrderNumbers, IEnumerable<string> lineModuleOrderNumbers, double? dcLinkLineVoltage)
  {
    // The sequences are kept as passed, without being enumerated or copied, so a lazy sequence is
    // evaluated again whenever it is read.
    MotorModuleOrderNumbers = motorModuleOrderNumbers;
    LineModuleOrderNumbers = lineModuleOrderNumbers;
    DcLinkLineVoltage = dcLinkLineVoltage;
  }

  /// <inheritdoc />
  public DCLinkDataForBrakingModule()
  {
    // Empty sequences rather than null, so GetHashCode and Equals always have something to
    // enumerate on a default instance.
    MotorModuleOrderNumbers = Enumerable.Empty<string>();
    LineModuleOrderNumbers = Enumerable.Empty<string>();
    // Defaults to 0.0, not null, so a default instance carries a voltage value, unlike an instance
    // built with a null voltage.
    DcLinkLineVoltage = 0.0;
  }

  /// <inheritdoc />
  DCLinkDataForBrakingModule ICloneable<DCLinkDataForBrakingModule>.Clone() => this with { };

  /// <inheritdoc />
  public override int GetHashCode()
    => HashCode.Combine(MotorModuleOrderNumbers.GetEnumerableHashCode(), LineModuleOrderNumbers.GetEnumerableHashCode(), DcLinkLineVoltage.HasValue);

  /// <inheritdoc />
  bool IEquatable<DCLinkDataForBrakingModule>.Equals(DCLinkDataForBrakingModule? other)
    => other is not null && this.MotorModuleOrderNumbers.SequenceEqualSafe(other.MotorModuleOrderNumbers) &&
       this.LineModuleOrderNumbers.SequenceEqualSafe(other.LineModuleOrderNumbers) && Double.IsEqual(this.DcLinkLineVoltage, other.DcLinkLineVoltage);
}
