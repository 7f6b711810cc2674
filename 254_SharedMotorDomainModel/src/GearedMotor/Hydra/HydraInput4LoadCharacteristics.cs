/*
 * Bundles one HydraLoadData4LoadCharacteristics with the list of HydraGearBoxData entries that
 * goes with it, and rejects null for either argument at construction. Equality requires equal load
 * data and matching gear box sequences. The hash combines the load data with an enumerable hash of
 * the list.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Enums;

// ReSharper disable once CheckNamespace
namespace Shared.Motor.DomainModel.GearedMotor.Hydra
{
    public sealed class HydraInput4LoadCharacteristics : EqualityComparerBase<HydraInput4LoadCharacteristics>
    {
        public HydraLoadData4LoadCharacteristics LoadData4LoadCharacteristics { get; }
        public IReadOnlyList<HydraGearBoxData> GearBoxData { get; }
        public HydraInput4LoadCharacteristics(HydraLoadData4LoadCharacteristics loadData4LoadCharacteristics, List<HydraGearBoxData> gearBoxData)
        {
            // Either null raises ArgumentException, not ArgumentNullException, carrying the
            // parameter name. An empty list is accepted.
            LoadData4LoadCharacteristics = loadData4LoadCharacteristics ?? throw new ArgumentException("Invalid null parameter: ", nameof(loadData4LoadCharacteristics));
            // The caller's List is stored as given, not copied. Later changes to that list show
            // through GearBoxData and alter both equality and hash.
            GearBoxData = gearBoxData ?? throw new ArgumentException("Invalid null parameter: ", nameof(gearBoxData));
        }

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not HydraInput4LoadCharacteristics other)
            {
                return false;
            }

            if (!LoadData4LoadCharacteristics.Equals(other.LoadData4LoadCharacteristics))
            {
                return false;
            }

            if (!GearBoxData.SequenceEqualSafe(other.GearBoxData))
            {
                return false;
            }
            
            return true;
        }

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(LoadData4LoadCharacteristics);
            hashCode.Add(GearBoxData.GetEnumerableHashCode());

            return hashCode.ToHashCode();
        }
    }
}
