/*
 * Bundles six data blocks describing one gearbox product and gives the bundle value equality.
 * Equals checks the blocks in a fixed order and stops at the first mismatch. It treats the
 * matching-data list as a multiset, so order is ignored but duplicates count. GetHashCode adds up
 * the hashes of the non-null blocks and list entries. Because addition does not depend on order,
 * two lists that differ only in order get the same hash, which fits that multiset rule.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ThermalParameterData;

namespace Shared.Motor.DomainModel.ProductData;

[System.Diagnostics.DebuggerDisplay("{GeneralData.OrderNumber}, {GeneralData.ShortOptions}")]
public class GearBoxProductData : EqualityComparerBase<GearBoxProductData>
{
    public GearBoxGeneralData GeneralData { get; }
    public GearBoxMechanicalData MechanicalData { get; }
    public List<GearBoxMatchingData> MatchingData { get; }
    public GearBoxWormEtaData WormEtaData { get; }
    public PlanetaryGearboxCatalogValues PlanetaryCatalogData { get; }
    public GearboxThermalParameterData ThermalParameterData { get; }

    /// <summary>
    /// The given references are stored as they are, and nothing is checked for null. Any block, or
    /// the list, may be null, and Equals and GetHashCode accept null blocks.
    /// </summary>
    public GearBoxProductData(GearBoxGeneralData generalData, GearBoxMechanicalData mechanicalData, List<GearBoxMatchingData> matchingData,
        GearBoxWormEtaData wormEtaData, PlanetaryGearboxCatalogValues planetaryCatalogData, GearboxThermalParameterData thermalParameterData)
    {
        GeneralData = generalData;
        MechanicalData = mechanicalData;
        MatchingData = matchingData;
        WormEtaData = wormEtaData;
        PlanetaryCatalogData = planetaryCatalogData;
        ThermalParameterData = thermalParameterData;
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not GearBoxProductData other)
        {
            return false;
        }

        if (!EqualityComparer<GearBoxGeneralData>.Default.Equals(GeneralData, other.GeneralData))
        {
            return false;
        }

        if (!EqualityComparer<GearBoxMechanicalData>.Default.Equals(MechanicalData, other.MechanicalData))
        {
            return false;
        }

        // A null list equals only another null list. A non-null list needs the other list to exist
        // and to have the same length before any entries are counted.
        if (MatchingData is not null)
        {
            if (other.MatchingData is null)
            {
                return false;
            }

            if (MatchingData.Count != other.MatchingData.Count)
            {
                return false;
            }

            // Each entry's occurrences are counted in both lists, and the counts must agree. For
            // example, [a, a, b] against [a, b, b] has length 3 on both sides, but a occurs twice
            // against once, so the result is false; [a, b] against [b, a] passes. Counting only
            // this list's entries is enough, because with equal lengths there is no room for extra
            // entries on the other side. The cost grows with the square of the list length.
            foreach (var entry in MatchingData)
            {
                if (MatchingData.Count(m => m.Equals(entry)) != other.MatchingData.Count(m => m.Equals(entry)))
                {
                    return false;
                }
            }
        }
        else
        {
            if (other.MatchingData is not null)
            {
                return false;
            }
        }

        if (!EqualityComparer<GearBoxWormEtaData>.Default.Equals(WormEtaData, other.WormEtaData))
        {
            return false;
        }
        
        if (!EqualityComparer<PlanetaryGearboxCatalogValues?>.Default.Equals(PlanetaryCatalogData, other.PlanetaryCatalogData))
        {
            return false;
        }

        return EqualityComparer<GearboxThermalParameterData>.Default.Equals(ThermalParameterData, other.ThermalParameterData);
    }

    /// <summary>
    /// Starts at zero and adds the hash of every non-null block and non-null list entry. Null adds
    /// nothing, so an instance whose blocks are all null hashes to 0.
    /// </summary>
    public override int GetHashCode()
    {
        int hashCode = 0;
        if (GeneralData is not null)
        {
            hashCode += GeneralData.GetHashCode();
        }

        if (MechanicalData is not null)
        {
            hashCode += MechanicalData.GetHashCode();
        }

        if (MatchingData is not null)
        {
            foreach (var entry in MatchingData)
            {
                if (entry is not null)
                {
                    hashCode += entry.GetHashCode();
                }
            }
        }

        if (WormEtaData is not null)
        {
            hashCode += WormEtaData.GetHashCode();
        }
        
        if (PlanetaryCatalogData is not null)
        {
            hashCode += PlanetaryCatalogData.GetHashCode();
        }

        if (ThermalParameterData is not null)
        {
            hashCode += ThermalParameterData.GetHashCode();
        }

        return hashCode;
    }
}
