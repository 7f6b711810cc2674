/*
 * Holds the significance bytes for additional inertia, acceleration limit and speed limit, plus a
 * list of per-segment significances, and Newtonsoft.Json writes them in the declared Order. Equals
 * is overridden so the list is compared by its contents instead of by reference, and GetHashCode
 * hashes the same fields element by element so equal instances hash alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.LoadCycle
{
  public sealed record PersistedLoadCycleEditorSignificance
  {
    [JsonProperty(Order = 1)]
    public byte AdditionalInertiaSignificance { get; init; } = 3;

    [JsonProperty(Order = 2)]
    public byte AccelerationLimitSignificance { get; init; } = 3;

    [JsonProperty(Order = 3)]
    public byte SpeedLimitSignificance { get; init; } = 3;

    [JsonProperty(Order = 4)]
    public required List<PersistedLoadCycleEditorSegmentSignificance> SectionSignificance { get; init; } = new();

    public bool Equals(PersistedLoadCycleEditorSignificance? other)
    {
      if (other is null)
      {
        return false;
      }

      if (ReferenceEquals(this, other))
      {
        return true;
      }

      if (AdditionalInertiaSignificance != other.AdditionalInertiaSignificance
          || AccelerationLimitSignificance != other.AccelerationLimitSignificance
          || SpeedLimitSignificance != other.SpeedLimitSignificance)
      {
        return false;
      }

      // A null list equals only another null list. Otherwise the lists are compared in order, so
      // [a, b] and [b, a] are not equal.
      if (SectionSignificance == null)
      {
        return other.SectionSignificance == null;
      }

      return other.SectionSignificance != null && SectionSignificance.SequenceEqual(other.SectionSignificance);
    }

    public override int GetHashCode()
    {
      var hash = new HashCode();
      hash.Add(AdditionalInertiaSignificance);
      hash.Add(AccelerationLimitSignificance);
      hash.Add(SpeedLimitSignificance);
      // A null list adds nothing to the hash, which keeps two null-list instances hashing alike,
      // as Equals requires.
      if (SectionSignificance != null)
      {
        foreach (var segmentSignificance in SectionSignificance)
        {
          hash.Add(segmentSignificance);
        }
      }

      return hash.ToHashCode();
    }
  }
}
