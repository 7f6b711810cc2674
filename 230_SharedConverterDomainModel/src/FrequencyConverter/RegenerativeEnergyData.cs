/*
 * Wraps one flag telling whether regenerative energy is dissipated, and bases equality, hashing
 * and cloning on that flag alone.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.DomainModel.FrequencyConverter
{
    public class RegenerativeEnergyData : EqualityComparerBase<RegenerativeEnergyData>, ICloneable<RegenerativeEnergyData>
    {
        public readonly bool IsEnergyDissipation;

        public RegenerativeEnergyData(bool isEnergyDissipation)
        {
            IsEnergyDissipation = isEnergyDissipation;
        }

        public RegenerativeEnergyData Clone()
        {
            return new (IsEnergyDissipation);
        }

        public override bool Equals(object? obj)
        {
            // The pattern test returns false for null and for any other type before the flag is
            // read.
            return obj is RegenerativeEnergyData x &&
                   IsEnergyDissipation == x.IsEnergyDissipation;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(IsEnergyDissipation);
        }
    }
}
