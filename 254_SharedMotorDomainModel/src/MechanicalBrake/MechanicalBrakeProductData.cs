/*
 * Pairs the catalog data for one mechanical brake with the list of motors it can be matched to.
 * Equality compares the catalog data and then the matching lists through SequenceEqualSafe.
 * Cloning builds a new catalog object and a new list.
 */
using Shared.Common.DomainModel;
using System.Collections.Generic;
using System;
using System.Linq;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainModel.MechanicalBrake
{
    public sealed class MechanicalBrakeProductData :
        ICloneable<MechanicalBrakeProductData>,
        IEquatable<MechanicalBrakeProductData>
    {
        public MechanicalBrakeCatalogData CatalogData { get; }

        /// <summary>
        /// The list itself is exposed, so entries added or removed after construction change what
        /// Equals and GetHashCode return.
        /// </summary>
        public List<MechanicalBrakeMatchingData> MatchingData { get; }

        public MechanicalBrakeProductData(MechanicalBrakeCatalogData catalogData, List<MechanicalBrakeMatchingData> matchingData)
        {
            CatalogData = catalogData;
            MatchingData = matchingData;
        }

        public override bool Equals(object obj) => Equals(obj as MechanicalBrakeProductData);

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(CatalogData);
            // The list contributes through GetEnumerableHashCode; a null list adds null rather
            // than throwing.
            hashCode.Add(MatchingData?.GetEnumerableHashCode());

            return hashCode.ToHashCode();
        }

        public bool Equals(MechanicalBrakeProductData other)
        {
            if (other is null)
            {
                return false;
            }

            if (!Equals(CatalogData, other.CatalogData))
            {
                return false;
            }

            if (!MatchingData.SequenceEqualSafe(other.MatchingData))
            {
                return false;
            }

            return true;
        }

        public MechanicalBrakeProductData Clone()
        {
            var catalogData = CatalogData?.Clone();
            // A null list stays null. Otherwise the entries go through CloneEnumerable and are
            // collected into a new List, so adding to or removing from the copy's list leaves the
            // original untouched.
            var matchingData = MatchingData?.CloneEnumerable()?.ToList();

            return new MechanicalBrakeProductData(catalogData, matchingData);
        }
    }
}
