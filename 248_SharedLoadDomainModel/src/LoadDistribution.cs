/*
 * Bundles gantry and main/sub settings into one value: Clone copies each part through CloneSafe,
 * equality asks each part's own Equals, and the hash combines the parts' hash codes.
 */
using System;
using System.Collections.Generic;
using global::Shared.Common.DomainModel;

namespace Shared.Load.DomainModel;

public sealed class LoadDistribution : IEquatable<LoadDistribution>, global::Shared.Common.DomainModel.ICloneable<LoadDistribution>
{
    public required GantrySettings   GantrySettings   { get; init; }
    public required MainSubSettings  MainSubSettings  { get; init; }

    public LoadDistribution Clone()
    {
        return new LoadDistribution
        {
            GantrySettings  = GantrySettings.CloneSafe(),
            MainSubSettings = MainSubSettings.CloneSafe()
        };
    }
    
    public override bool Equals(object obj)
    {
        return Equals(obj as LoadDistribution);
    }
    
    public bool Equals(LoadDistribution other)
    {
        // EqualityComparer.Default treats two null parts as equal and otherwise calls the part's
        // IEquatable Equals, so each part's tolerant double comparison applies here too.
        return other != null && 
               EqualityComparer<GantrySettings>.Default.Equals(GantrySettings, other.GantrySettings) &&
               EqualityComparer<MainSubSettings>.Default.Equals(MainSubSettings, other.MainSubSettings);
    }
    
    public override int GetHashCode()
    {
        return HashCode.Combine(GantrySettings, MainSubSettings);
    }
}
