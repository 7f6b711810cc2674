/*
 * Holds the counts and unused endpoints gathered during topology validation, with value-based
 * copying and comparison. Clone, Equals and GetHashCode each cover the same seven properties, so
 * instances that compare equal also hash equal; a property added here belongs in all three.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.DomainModel;

public sealed class ValidationValues : ICloneable<ValidationValues>, IEquatable<ValidationValues>
{
  public int ExtendedOrAdvancedSafetyCount
  {
    get;
    set;
  }
  public int DriveObjectsCount
  {
    get;
    set;
  }
  public int DriveObjectsCountPerLine
  {
    get;
    set;
  }
  public int HubCount
  {
    get;
    set;
  }
  public int MaxHubCount
  {
    get;
    set;
  }
  public int MaxHighPerformanceTMCount
  {
    get;
    set;
  }
  /// <summary>
  /// Starts as an empty array rather than null, so a freshly built instance gives Equals,
  /// GetHashCode and Clone a sequence to work on.
  /// </summary>
  public IEnumerable<DriveCliqEndpoint> UnusedEndpoints
  {
    get;
    set;
  } = Array.Empty<DriveCliqEndpoint>();

  /// <summary>
  /// Copies the six counts directly and materializes the cloned endpoints into a new array,
  /// detaching the copy from the source sequence; if CloneEnumerable yields null, the copy's
  /// UnusedEndpoints is null.
  /// </summary>
  public ValidationValues Clone() => new ValidationValues() { UnusedEndpoints = UnusedEndpoints.CloneEnumerable()?.ToArray(), ExtendedOrAdvancedSafetyCount = this.ExtendedOrAdvancedSafetyCount, DriveObjectsCount = this.DriveObjectsCount, DriveObjectsCountPerLine = this.DriveObjectsCountPerLine, HubCount = this.HubCount, MaxHubCount = this.MaxHubCount, MaxHighPerformanceTMCount = this.MaxHighPerformanceTMCount };

  public override bool Equals(object? obj) => Equals(obj as ValidationValues);

  /// <summary>
  /// Returns true at once for the same reference and false for null; otherwise the endpoints must
  /// match under SequenceEqualSafe and every count must be equal.
  /// </summary>
  public bool Equals(ValidationValues? other) => (object) this == (object) other || other != null && UnusedEndpoints.SequenceEqualSafe<DriveCliqEndpoint>(other.UnusedEndpoints) && this.ExtendedOrAdvancedSafetyCount == other.ExtendedOrAdvancedSafetyCount && this.DriveObjectsCount == other.DriveObjectsCount && this.DriveObjectsCountPerLine == other.DriveObjectsCountPerLine && this.HubCount == other.HubCount && this.MaxHubCount == other.MaxHubCount && this.MaxHighPerformanceTMCount == other.MaxHighPerformanceTMCount;

  public override int GetHashCode() => HashCode.Combine<int, int, int, int, int, int, int>(UnusedEndpoints.GetEnumerableHashCode<DriveCliqEndpoint>(), this.ExtendedOrAdvancedSafetyCount, this.DriveObjectsCount, this.DriveObjectsCountPerLine, this.HubCount, this.MaxHubCount, this.MaxHighPerformanceTMCount);
}
